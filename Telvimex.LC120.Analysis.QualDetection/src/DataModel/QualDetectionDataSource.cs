/*
 * Holds one analysed sample row for qualitative detection: its gene type, combined result and
 * failure flags. Each setter raises change notifications for the property and for every property
 * derived from it, so bound views refresh. Failure and FailureFull are rebuilt from the failure
 * flags through FailureHelper and are not written to XML. FailureState classifies the row, and
 * removal or exclusion takes precedence over any failure.
 */
using System;
using System.Xml.Serialization;
using Telvimex.LC120.Infrastructure.Common.AnalysisModel;
using Telvimex.LC120.Infrastructure.Common.Controls.HeatMap;
using Telvimex.LC120.Infrastructure.Common.DataModel;
using Telvimex.LC120.Infrastructure.Interface.Constants;
using Telvimex.LC120.Infrastructure.Interface.DomainModel;
using Telvimex.LC120.Infrastructure.Interface;

namespace Telvimex.LC120.Analysis.QualDetection.DataModel
{
    /// <summary>
    /// QualDetection analysis data source with special properties for analysis.
    /// </summary>
    public class QualDetectionDataSource : ExtendedAnalysisDataSource<QualDetectionGeneSettings, QualDetectionSampleSettings> 
        ,ICombinedCallProvider
        ,IRemovableItem
        ,IFailureProvider
        ,IHeatMapItem
    {
        #region data sources

        /// <summary>
        /// Stays null until a gene type is assigned, and GeneTypeDescription depends on that.
        /// </summary>
        private GeneType? geneType = null;
        /// <summary>
        /// Gets or sets the <see cref="GeneType"/> of DataSource.
        /// </summary>
        /// <value></value>
        public GeneType? GeneType
        {
            get { return geneType; }
            set
            {
                geneType = value;
                RaisePropertyChanged("GeneType");
                // GeneTypeDescription has no setter and is computed from geneType, so the gene
                // type setter must raise this notification or bound description text goes stale.
                RaisePropertyChanged("GeneTypeDescription");
            }
        }

        /// <summary>
        /// Returns null when no gene type is set; otherwise it returns the text from the
        /// GetDescription extension for that value.
        /// </summary>
        public string GeneTypeDescription
        {
            get
            {
                string desc = null;
                if (this.geneType.HasValue)
                    desc = this.geneType.Value.GetDescription();
                return desc;
            }
        }

        private CombinedResult? combinedResult = null;
        /// <summary>
        /// Gets or sets the CombinedResult of DataSource.
        /// </summary>
        /// <value></value>
        public CombinedResult? CombinedResult
        {
            get { return combinedResult; }
            set
            {
                combinedResult = value;
                RaisePropertyChanged("CombinedResult");
            }
        }
        
        /// <summary>
        /// Gets the abbreviated failure description.
        /// </summary>
        [XmlIgnore]
        public string Failure
        {
            // Abbreviated form: the messages for the set flags joined with a comma and space.
            get { return FailureHelper.TranslateFailures(failureType, true); }
        }

        /// <summary>
        /// Full form of the failure text, one message per line. Like Failure, it is recomputed on
        /// each read and skipped by XML serialization.
        /// </summary>
        [XmlIgnore]
        public string FailureFull
        {
            get { return FailureHelper.TranslateFailures(failureType, false); }
        }

        private FailureTypes? failureType;
        /// <summary>
        /// Gets or sets the FailureType of DataSource.
        /// </summary>
        /// <value></value>
        public FailureTypes? FailureType
        {
            get { return failureType; }
            set
            {
                // Failure, FailureFull and FailureState are all derived from failureType, so all
                // four notifications are needed after each assignment.
                failureType = value;
                RaisePropertyChanged("FailureType");
                RaisePropertyChanged("FailureFull");
                RaisePropertyChanged("FailureState");
                RaisePropertyChanged("Failure");
            }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Default constructor for serialization purpose.
        /// </summary>
        public QualDetectionDataSource() {}
        /// <summary>
        /// Both constructors only pass their arguments to the base data source; the parameterless
        /// one exists for XML deserialization.
        /// </summary>
        public QualDetectionDataSource(FactGraph factGraph, Guid? meltingStepId, int? lastAmplificationCycle) : base(factGraph, meltingStepId, lastAmplificationCycle) { }
        public QualDetectionDataSource(FactGraph factGraph, int? lastAmplificationCycle) : base(factGraph,lastAmplificationCycle) { }
        
        #endregion
        
        /// <summary>
        /// Gets the FailureState of a data source according to its <see cref="QualDetectionDataSource.FailureType"/> value
        /// </summary>
        public FailureStates FailureState
        {
            get
            {
                FailureStates state = FailureStates.NoFailure;
                // Removal is checked first. An excluded row with PosIsNegative set reports
                // Removed, not Failure. A null or zero FailureType on a row that is not removed
                // reports NoFailure.
                if (this.RemovedBySettings || this.Excluded)
                    state = FailureStates.Removed;
                else if (this.FailureType.HasValue && (int)this.FailureType.Value != 0)
                    state = FailureStates.Failure;
               
                return state;
            }
        }
    }


}
