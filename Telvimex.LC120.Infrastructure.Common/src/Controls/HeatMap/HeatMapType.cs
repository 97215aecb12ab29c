using System;
using System.Collections.Generic;
using System.ComponentModel;
namespace Telvimex.LC120.Infrastructure.Common.Controls.HeatMap
{
    /// <summary>
    /// Heat map data provider types.
    /// </summary>
    [Flags]
    public enum HeatMapType
    {
        /// <summary>
        /// Data provider for Cq type.
        /// </summary>
        [Description("Cq")]
        Cq = 1,

        /// <summary>
        /// Data provider for Call type.
        /// </summary>
        [Description("Call")]
        Call = 2,

        /// <summary>
        /// Data provider for concentration type.
        /// </summary>
        [Description("Concentration")]
        Concentration = 4,

        /// <summary>
        /// Data provider for EPF type.
        /// </summary>
        [Description("Epf")]
        Epf = 8,

        /// <summary>
        /// Data provider for Group type.
        /// </summary>
        [Description("Group")]
        Group = 16,

        /// <summary>
        /// Data provider for TmCount type.
        /// </summary>
        [Description("Tm Count")]
        TmCount = 32,

        /// <summary>
        /// Data provider for Failure type.
        /// </summary>
        [Description("Failure")]
        Failure = 64,

        /// <summary>
        /// Data provider for combined call type.
        /// </summary>
        [Description("Combined Call")]
        CombinedCall = 128,

        /// <summary>
        /// Data provider for Custom type.
        /// </summary>
        [Description("Custom")]
        Custom = 256,

        // Other names the callers use for the same heat maps.
        [Description("Epf")]
        EPF = Epf,

        [Description("Combined Call")]
        CombinedCallInternal = CombinedCall,

        // The heat maps of the analysis reports (the values of all wells of a dye). Names whose
        // text the callers show (a report picture's caption) have values of their own; each
        // stands for the built-in heat map it draws (HeatMapTypeKinds).
        [Description("Epf")]
        AllFluorescenceValues = 1 << 9,

        [Description("Epf")]
        AllPeakHeights = 1 << 10,

        [Description("Cq")]
        AllCqValues = 1 << 11,

        [Description("Concentration")]
        AllQuantResults = 1 << 12,

        [Description("Concentration")]
        AllNaturalDecimalLogarithms = 1 << 13,

        // The heat maps of the other analysis modules, on the values their data sources provide
        // (report captions: values of their own, as above), and the names their serializers
        // store them under (the same values).
        // Endpoint Genotyping: genotype groups, endpoint fluorescence.
        [Description("Group")]
        GenotypingCall = 1 << 14,

        [Description("Epf")]
        Value = 1 << 15,

        // Qual Detection.
        [Description("Cq")]
        AmpBase = 1 << 16,

        [Description("Call")]
        AmpMelt = 1 << 17,

        [Description("Epf")]
        MeltBase = 1 << 18,

        [Description("Failure")]
        SNR = 1 << 19,

        [Description("Combined Call")]
        Cp = 1 << 20,

        [Description("Combined Call")]
        CombinedCallQualityResult = CombinedCall,

        [Description("Group")]
        ClusterGroup = Group,

        // Rel Quant.
        [Description("Cq")]
        Ratio = Cq,

        [Description("Call")]
        TargetReplicates = Call,

        [Description("Epf")]
        Efficiency = Epf,

        [Description("Failure")]
        MeltingPeakTemperature = Failure,

        [Description("Tm Count")]
        RltqGroupCount = TmCount,

        [Description("Custom")]
        Custom1 = Custom,

        // Tm Calling.
        [Description("Tm Count")]
        DyeValue = TmCount,

        // HRM: the heat maps of the analysis and of its reference samples dialog, coloured by
        // sample group through the analysis's own (custom) data provider.
        [Description("Custom")]
        RotatedCoordinates = 1 << 21,

        [Description("Custom")]
        WellsOnly = 1 << 22
    }

    /// <summary>
    /// The built-in heat maps the callers' own names for them stand for.
    /// </summary>
    internal static class HeatMapTypeKinds
    {
        private static readonly Dictionary<HeatMapType, HeatMapType> Kinds = new Dictionary<HeatMapType, HeatMapType>
        {
            { HeatMapType.AllFluorescenceValues, HeatMapType.Epf },
            { HeatMapType.AllPeakHeights, HeatMapType.Epf },
            { HeatMapType.AllCqValues, HeatMapType.Cq },
            { HeatMapType.AllQuantResults, HeatMapType.Concentration },
            { HeatMapType.AllNaturalDecimalLogarithms, HeatMapType.Concentration },
            { HeatMapType.GenotypingCall, HeatMapType.Group },
            { HeatMapType.Value, HeatMapType.Epf },
            { HeatMapType.AmpBase, HeatMapType.Cq },
            { HeatMapType.AmpMelt, HeatMapType.Call },
            { HeatMapType.MeltBase, HeatMapType.Epf },
            { HeatMapType.SNR, HeatMapType.Failure },
            { HeatMapType.Cp, HeatMapType.CombinedCall },
            { HeatMapType.RotatedCoordinates, HeatMapType.Custom },
            { HeatMapType.WellsOnly, HeatMapType.Custom },
        };

        internal static HeatMapType Kind(this HeatMapType type)
        {
            HeatMapType kind = type & (HeatMapType.Cq | HeatMapType.Call | HeatMapType.Concentration | HeatMapType.Epf | HeatMapType.Group
                | HeatMapType.TmCount | HeatMapType.Failure | HeatMapType.CombinedCall | HeatMapType.Custom);
            foreach (KeyValuePair<HeatMapType, HeatMapType> name in Kinds)
            {
                if ((type & name.Key) == name.Key)
                {
                    kind |= name.Value;
                }
            }

            return kind;
        }
    }
}
