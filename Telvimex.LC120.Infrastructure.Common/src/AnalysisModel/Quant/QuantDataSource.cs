using System;
using System.Linq;
using Telvimex.LC120.Infrastructure.Common.Analysis.Quant;
using Telvimex.LC120.Infrastructure.Common.AnalysisModel;
using Telvimex.LC120.Infrastructure.Common.DataModel;
using Telvimex.LC120.Infrastructure.Interface.Constants;
using Telvimex.LC120.Infrastructure.Interface.DomainModel;
using System.Xml.Serialization;

namespace Telvimex.LC120.Infrastructure.Common.AnalysisModel.Quant
{
    /// <summary>
    /// extend the IAnalysisDataSource for quant
    /// </summary>
    public class QuantDataSource<TGeneSettings, TSampleSettings> : ExtendedAnalysisDataSource<TGeneSettings, TSampleSettings>, IFailureProvider
        where TGeneSettings : QuantGeneSettings
        where TSampleSettings : SampleSettings
    {
        #region Fields (1) 

        /// <summary>
        /// holds the failuretype of the analysis source
        /// </summary>
        private FailureType? failureType;

        #endregion Fields 

        #region Constructors (3) 

        /// <summary>
        /// Default ctor for deserializing 
        /// </summary>
        public QuantDataSource()
        {
        }

        /// <summary>
        /// Create a new instance of QuantDataSource
        /// </summary>
        /// <param name="factGraph">the factGraph to create the gene setting from</param>
        /// <param name="lastAmplificationCycle">the last amplification cycle to use as melting step. (null for last melting step)</param>
        public QuantDataSource(FactGraph factGraph, int? lastAmplificationCycle)
            : base(factGraph, lastAmplificationCycle)
        {
        }

        /// <summary>
        /// Create a new instance of QuantDataSource
        /// </summary>
        /// <param name="factGraph">the factGraph to create the gene setting from</param>
        /// <param name="meltingStepId">Id of the melting step to be used for the creation of the respective data source</param>
        /// <param name="lastAmplificationCycle">the last amplification cycle to use as melting step. (null for last melting step)</param>
        public QuantDataSource(FactGraph factGraph, Guid? meltingStepId, int? lastAmplificationCycle)
            : base(factGraph, meltingStepId, lastAmplificationCycle)
        { }

        #endregion Constructors 

        #region Properties (4) 

        /// <summary>
        /// Resource content of the failure identifier of the gene settings
        /// </summary>
        [XmlIgnore]
        public string Failure
        {
            // Failure passes true and FailureFull passes false to the same translation. Both read
            // the backing field, so neither has its own setter or change event.
            get { return FailureHelper.TranslateFailures(failureType, true); }
        }
        /// <summary>
        /// returns all failure as string
        /// </summary>
        [XmlIgnore]
        public string FailureFull
        {
            get { return FailureHelper.TranslateFailures(failureType, false); }
        }

        /// <summary>
        /// Gets or sets the failure type of the analysis source
        /// </summary>
        public FailureType? FailureType
        {
            get
            {
                return failureType;
            }
            set
            {
                // The notifications are raised on every set, even when the value has not changed.
                // Failure, FailureFull and FailureState are derived from this field, so they are
                // announced here. Any new property derived from it must be added to this list, or
                // bound views keep stale text.
                failureType = value;
                // raise all changes
                RaisePropertyChanged("FailureType");
                RaisePropertyChanged("FailureFull");
                RaisePropertyChanged("FailureState");
                RaisePropertyChanged("Failure");
            }
        }

        /// <summary>
        /// extract current state of gene settings
        /// </summary>
        public FailureStates FailureState
        {
            get
            {
                // Stays None unless one of the branches below applies.
                FailureStates state = FailureStates.None;

                // Exclusion is checked first and takes priority. A source that is removed by
                // settings or excluded reports Excluded even when it also carries a failure type.
                if (RemovedBySettings || Excluded)
                {
                    state = FailureStates.Excluded;
                }
                else if (FailureType != null &&
                    FailureType.Value != default(FailureType))
                {
                    // A null failure type and the enum's default value both count as no failure.
                    state = FailureStates.Faulty;
                }
                return state;
            }
        }
        #endregion Properties 
    }
}
