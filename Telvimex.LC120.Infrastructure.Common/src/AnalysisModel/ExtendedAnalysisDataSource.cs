using System;
using System.Linq;
using Telvimex.LC120.Core;
using Telvimex.LC120.Infrastructure.Common.Controls.Plate;
using Telvimex.LC120.Infrastructure.Common.DataModel;
using Telvimex.LC120.Infrastructure.Interface.Constants;
using Telvimex.LC120.Infrastructure.Interface.DomainModel;

namespace Telvimex.LC120.Infrastructure.Common.AnalysisModel
{
    /// <summary>
    /// Container class for analysis data for ExtendedAnalysisView.
    /// </summary>
    public class ExtendedAnalysisDataSource<TGeneSettings, TSampleSettings>
        : AnalysisDataSource<TGeneSettings, TSampleSettings>,
        ICqProvider, IEPFProvider, ICallProvider, IReplicateProvider
        where TGeneSettings : ThresholdGeneSettings
        where TSampleSettings: SampleSettings
    {
        #region fields

        /// <summary>
        /// Starts as NotAvailable rather than null; null here is a separate state that callers can
        /// set explicitly.
        /// </summary>
        private CallValues? call = CallValues.NotAvailable;

        /// <summary>
        /// Not nullable, unlike Call: the calculated value always holds a CallValues member and
        /// starts as NotAvailable.
        /// </summary>
        private CallValues callCalculated = CallValues.NotAvailable;

        private double? cq;

        private double? cqCalculated;

        /// <summary>
        /// Set independently of Call; assigning Call does not change this flag by itself.
        /// </summary>
        private bool editedCall;

        private double? epf;

        private double? epfCalculated;

        private double? cqError;

        private double? cqMean;

        private double? slope;

        private double? slopeCalculated;

        private double? standard;

        private double? standardOriginal;

        private string replicate;

        #endregion Members

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the ExtendedAnalysisDataSource class.
        /// </summary>
        public ExtendedAnalysisDataSource()
        {
        }

        /// <summary>
        /// Initializes a new instance of the ExtendedAnalysisDataSource class.
        /// </summary>
        /// <param name="factGraph">Value for FactGraph.</param>
        /// <param name="lastAmplificationCycle">Last cycle to which the
        /// amplification data is available.</param>
        public ExtendedAnalysisDataSource(
            FactGraph factGraph, int? lastAmplificationCycle)
            : base(factGraph, lastAmplificationCycle)
        {
        }

        /// <summary>
        /// Initializes a new instance of the ExtendedAnalysisDataSource class.
        /// </summary>
        /// <param name="factGraph">Value for FactGraph.</param>
        /// <param name="meltingStepId">Value of the melting step to which this
        /// object belongs to, or null if it is an amplification operation
        /// (AmplificationSeries).</param>
        /// <param name="lastAmplificationCycle">Last cycle to which the
        /// amplification data is available.</param>
        public ExtendedAnalysisDataSource(
            FactGraph factGraph, Guid? meltingStepId, int? lastAmplificationCycle)
            : base(factGraph, meltingStepId, lastAmplificationCycle)
        {
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// Gets or sets the result call.
        /// </summary>
        public CallValues? Call
        {
            get
            {
                return call;
            }
            set
            {
                // None of these setters compare old and new values, so every assignment raises
                // PropertyChanged, even when the value is unchanged.
                call = value;
                RaisePropertyChanged("Call");
            }
        }

        /// <summary>
        /// Gets or sets result call calculated by CUI PCR analysis.
        /// </summary>
        public CallValues CallCalculated
        {
            get
            {
                return callCalculated;
            }
            set
            {
                callCalculated = value;
                RaisePropertyChanged("CallCalculated");
            }
        }

        /// <summary>
        /// Gets or sets the result Cq (quantification cycle).
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage(
            "Microsoft.Naming", 
            "CA1704:IdentifiersShouldBeSpelledCorrectly",
            Justification = "Domain specific name.",
            MessageId = "Cq")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage(
            "Microsoft.Naming", 
            "CA1709:IdentifiersShouldBeCasedCorrectly", 
            MessageId = "Cq", 
            Justification = "Domain specific name.")]
        public double? Cq
        {
            get
            {
                return cq;
            }
            set
            {
                cq = value;
                RaisePropertyChanged("Cq");
            }
        }

        /// <summary>
        /// Gets or sets result Cq (quantification cycle) calculated by CUI PCR analysis.
        /// </summary>
        public double? CqCalculated
        {
            get
            {
                return cqCalculated;
            }
            set
            {
                cqCalculated = value;
                RaisePropertyChanged("CqCalculated");
            }
        }

        /// <summary>
        /// Gets the number of cycles - the quantity of points amplification data for this gene/dye have.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public int NumberOfCycles
        {
            get
            {
                // Counted on every read, and no change notification is raised when the underlying
                // series changes.
                return AmplificationSeriesPointsData.Count();
            }
        }

        /// <summary>
        /// Gets or sets result EPF (efficient proportion of the reaction mixture).
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage(
            "Microsoft.Naming", 
            "CA1709:IdentifiersShouldBeCasedCorrectly", 
            MessageId = "EPF",
            Justification = "Domain specific name.")]
        public double? EPF
        {
            get
            {
                return epf;
            }
            set
            {
                epf = value;
                RaisePropertyChanged("EPF");
            }
        }

        /// <summary>
        /// Gets or sets result EPF (efficient proportion of the reaction mixture) calculated by CUI LightCycler 
        /// qPCR analysis.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage(
            "Microsoft.Naming",
            "CA1709:IdentifiersShouldBeCasedCorrectly", 
            MessageId = "EPF", 
            Justification = "Domain specific name.")]
        public double? EPFCalculated
        {
            get
            {
                return epfCalculated;
            }
            set
            {
                epfCalculated = value;
                RaisePropertyChanged("EPFCalculated");
            }
        }

        /// <summary>
        /// Gets or sets value indicating whether the Call has been edited.
        /// </summary>
        public bool EditedCall
        {
            get
            {
                return editedCall;
            }
            set
            {
                editedCall = value;
                RaisePropertyChanged("EditedCall");
            }
        }

        /// <summary>
        /// Gets or sets error of Cq value calculation for the replicate group this data source belongs to.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        [System.Diagnostics.CodeAnalysis.SuppressMessage(
            "Microsoft.Naming",
            "CA1704:IdentifiersShouldBeSpelledCorrectly",
            MessageId = "Cq",
            Justification = "Domain specific name.")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage(
            "Microsoft.Naming",
            "CA1709:IdentifiersShouldBeCasedCorrectly",
            Justification = "Domain specific name.",
            MessageId = "Cq")]
        public double? CqError
        {
            get
            {
                return cqError;
            }
            set
            {
                // Shares the same group value as the statistical row's CqError; this setter does
                // not update that row.
                cqError = value;
                RaisePropertyChanged("CqError");
            }
        }

        /// <summary>
        /// Gets or sets mean Cq value calculated for the replicate group this data source belongs to.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        [System.Diagnostics.CodeAnalysis.SuppressMessage(
            "Microsoft.Naming",
            "CA1709:IdentifiersShouldBeCasedCorrectly",
            Justification = "Domain specific name.",
            MessageId = "Cq")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage(
            "Microsoft.Naming",
            "CA1704:IdentifiersShouldBeSpelledCorrectly",
            MessageId = "Cq",
            Justification = "Domain specific name.")]
        public double? CqMean
        {
            get
            {
                return cqMean;
            }
            set
            {
                cqMean = value;
                RaisePropertyChanged("CqMean");
            }
        }

        /// <summary>
        /// Gets or sets the result Slope.
        /// </summary>
        public double? Slope
        {
            get
            {
                return slope;
            }
            set
            {
                slope = value;
                RaisePropertyChanged("Slope");
            }
        }

        /// <summary>
        /// Gets or sets result Slope calculated.
        /// </summary>
        public double? SlopeCalculated
        {
            get
            {
                return slopeCalculated;
            }
            set
            {
                slopeCalculated = value;
                RaisePropertyChanged("SlopeCalculated");
            }
        }

        /// <summary>
        /// Gets or sets the result Standard.
        /// </summary>
        public double? Standard
        {
            get
            {
                return standard;
            }
            set
            {
                standard = value;
                RaisePropertyChanged("Standard");
            }
        }

        /// <summary>
        /// Gets or sets the result StandardOriginal.
        /// </summary>
        public double? StandardOriginal
        {
            get
            {
                return standardOriginal;
            }
            set
            {
                standardOriginal = value;
                RaisePropertyChanged("StandardOriginal");
            }
        }

        /// <summary>
        /// Resultant replicate.
        /// </summary>
        public string Replicate
        {
            get
            {
                return replicate;
            }
            set
            {
                replicate = value;
                RaisePropertyChanged("Replicate");
            }
        }

        #endregion Properties
    }
}
