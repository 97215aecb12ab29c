using System;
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

        // The heat maps of the analysis reports (the values of all wells of a dye).
        [Description("Epf")]
        AllFluorescenceValues = Epf,

        [Description("Epf")]
        AllPeakHeights = Epf,

        [Description("Cq")]
        AllCqValues = Cq,

        [Description("Concentration")]
        AllQuantResults = Concentration,

        [Description("Concentration")]
        AllNaturalDecimalLogarithms = Concentration,

        // The heat maps of the other analysis modules, on the values their data sources provide,
        // and the names their serializers store them under.
        // Endpoint Genotyping: genotype groups, endpoint fluorescence.
        [Description("Group")]
        GenotypingCall = Group,

        [Description("Epf")]
        Value = Epf,

        // Qual Detection.
        [Description("Cq")]
        AmpBase = Cq,

        [Description("Call")]
        AmpMelt = Call,

        [Description("Epf")]
        MeltBase = Epf,

        [Description("Failure")]
        SNR = Failure,

        [Description("Combined Call")]
        Cp = CombinedCall,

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
        DyeValue = TmCount
    }
}
