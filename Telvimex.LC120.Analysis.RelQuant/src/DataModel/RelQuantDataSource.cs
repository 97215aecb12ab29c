/*
 * Models one relative quantification result row. It extends the shared quant row with condition
 * settings and three ratio pairs: normalized, relative and scaled, each with an error. The ratio
 * setters raise property-change notifications so that bound views refresh. The calibrator,
 * reference and study calibrator flags come from the attached sample, gene and condition settings,
 * and each reads false when its settings object is null. The caption properties turn those flags
 * into text taken from Settings.Default. Views bind to the Display* properties, which can adjust a
 * stored value before it is shown.
 */
using System;
using System.Xml.Serialization;
using System.Diagnostics.CodeAnalysis;
using Telvimex.LC120.Analysis.RelQuant.Properties;
using Telvimex.LC120.Infrastructure.Common.AnalysisModel.Quant;
using Telvimex.LC120.Infrastructure.Common.Controls.HeatMap;
using Telvimex.LC120.Infrastructure.Interface;
using Telvimex.LC120.Infrastructure.Interface.Constants;
using Telvimex.LC120.Infrastructure.Interface.DomainModel;

namespace Telvimex.LC120.Analysis.RelQuant.DataModel
{
    public class RelQuantDataSource : QuantDataSource<RelQuantGeneSettings, RelQuantSampleSettings>, IHeatMapItem
    {
        /// <summary>
        /// The ratio fields stay null until a value is assigned. Null means no ratio, not zero.
        /// </summary>
        private RelQuantConditionSettings conditionSettings;
        private double? normalizedRatio;
        private double? normalizedRatioError;
        private double? relativeRatio;
        private double? relativeRatioError;
        private double? scaledRatio;
        private double? scaledRatioError;

        /// <summary>
        /// Not serialized with the row. IsStudyCalibrator, ConditionType and RemovedBySettings all
        /// read it.
        /// </summary>
        [XmlIgnore]
        public RelQuantConditionSettings ConditionSettings
        {
            get { return conditionSettings; }
            set
            {
                conditionSettings = value;
                RaisePropertyChanged("ConditionSettings");
            }
        }

        [XmlIgnore]
        public string ConditionType { get { return IsStudyCalibrator ? Settings.Default.StudyCalibratorCaption : Settings.Default.NotStudyCalibratorCaption; } }

        [XmlIgnore]
        public double? DisplayNormalizedRatio
        {
            get { return NormalizedRatio; }
        }

        [XmlIgnore]
        public double? DisplayRelativeRatio
        {
            get
            {
                // Standard and non-template-control rows of a non-reference gene whose call is
                // Invalid show 0. For example, such a row with RelativeRatio 2.5 displays 0, while
                // the same row on a reference gene still displays 2.5. Rows of any other sample
                // type always show RelativeRatio unchanged.
                double? result = RelativeRatio;

                if (Infrastructure.Interface.Constants.SampleType.Standard == this.GetSampleType() || Infrastructure.Interface.Constants.SampleType.NonTemplateControl == this.GetSampleType())
                {
                    if (!IsReference && CallValues.Invalid == Call)
                    {
                        result = 0;
                    }
                }
                return result;
            }
        }

        [XmlIgnore]
        public double? DisplayScaledRatio
        {
            get { return ScaledRatio; }
        }

        public string GeneType { get { return IsReference ? Settings.Default.ReferenceGeneCaption : Settings.Default.NotReferenceGeneCaption; } }

        /// <summary>
        /// True only when sample settings exist and mark the sample as the run calibrator.
        /// </summary>
        [XmlIgnore]
        public bool IsCalibrator { get { return null != SampleSettings && SampleSettings.IsRunCalibrator; } }

        public bool IsReference { get { return null != GeneSettings && GeneSettings.IsReference; } }

        [XmlIgnore]
        public bool IsStudyCalibrator { get { return null != ConditionSettings && ConditionSettings.IsStudyCalibrator; } }

        public double? NormalizedRatio
        {
            get { return normalizedRatio; }
            set
            {
                normalizedRatio = value;
                RaisePropertyChanged("NormalizedRatio");
            }
        }

        public double? NormalizedRatioError
        {
            get { return normalizedRatioError; }
            set
            {
                normalizedRatioError = value;
                RaisePropertyChanged("NormalizedRatioError");
            }
        }

        public double? RelativeRatio
        {
            get { return relativeRatio; }
            set
            {
                relativeRatio = value;
                RaisePropertyChanged("RelativeRatio");
            }
        }

        public double? RelativeRatioError
        {
            get { return relativeRatioError; }
            set
            {
                relativeRatioError = value;
                RaisePropertyChanged("RelativeRatioError");
            }
        }

        /// <summary>
        /// A row counts as removed if the base rule removes it or its condition is marked Removed.
        /// With no condition settings, only the base rule decides.
        /// </summary>
        public override bool RemovedBySettings
        {
            get
            {
                var removedBySettings = base.RemovedBySettings;
                if (removedBySettings)
                {
                    return true;
                }
                if (null != conditionSettings && conditionSettings.Removed)
                {
                    return true;
                }
                return false;
            }
        }

        [XmlIgnore]
        public string SampleRole { get { return IsCalibrator ? Settings.Default.CalibratorSampleCaption : Settings.Default.NotCalibratorSampleCaption; } }

        public double? ScaledRatio
        {
            get { return scaledRatio; }
            set
            {
                scaledRatio = value;
                RaisePropertyChanged("ScaledRatio");
            }
        }

        public double? ScaledRatioError
        {
            get { return scaledRatioError; }
            set
            {
                scaledRatioError = value;
                RaisePropertyChanged("ScaledRatioError");
            }
        }

        /// <summary>
        /// Passes the fact graph and last amplification cycle straight to the shared row
        /// constructor.
        /// </summary>
        public RelQuantDataSource(FactGraph factGraph, int? lastAmplificationCycle)
            : base(factGraph, lastAmplificationCycle)
        { }

        /// <summary>
        /// This overload also passes the melting step id, for rows that carry melting data.
        /// </summary>
        public RelQuantDataSource(FactGraph factGraph, Guid? meltingStepId, int? lastAmplificationCycle)
            : base(factGraph, meltingStepId, lastAmplificationCycle)
        { }

        /// <summary>
        /// The public parameterless constructor lets XmlSerializer create rows during
        /// deserialization.
        /// </summary>
        public RelQuantDataSource()
        { }
    }
}
