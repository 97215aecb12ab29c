using Telvimex.LC120.Infrastructure.Common.DataModel;
using Telvimex.LC120.Infrastructure.Interface.DomainModel;
using System;
using System.Xml.Serialization;

namespace Telvimex.LC120.Infrastructure.Common.AnalysisModel
{
    /// <summary>
    /// represents generic data source with analyze settings
    /// </summary>
    /// <typeparam name="TGeneSettings">type of gene settings</typeparam>
    /// <typeparam name="TSampleSettings">type of sample settings</typeparam>
    public class AnalysisDataSource<TGeneSettings, TSampleSettings> : DataSourceBase
        where TGeneSettings : GeneSettings
        where TSampleSettings : SampleSettings
    {
        #region Private fields

        /// <summary>
        /// gene's analyze settings
        /// </summary>
        TGeneSettings geneSettings;
        /// <summary>
        /// sample's analyze settings
        /// </summary>
        TSampleSettings sampleSettings;

        #endregion

        #region Constructor

        /// <summary>
        /// creates new instance of AnalysisDataSource class
        /// </summary>
        public AnalysisDataSource()
            : base()
        {
        }

        /// <summary>
        /// overloaded constructor
        /// </summary>
        /// <param name="factGraph">measurement source</param>
        /// <param name="lastAmplificationCycle">take into account only cycles less or equal to this parameter for amplification series</param>
        public AnalysisDataSource(
            FactGraph factGraph,
            int? lastAmplificationCycle)
            : base(factGraph, false, lastAmplificationCycle)
        {
        }

        /// <summary>
        /// overloaded constructor
        /// </summary>
        /// <param name="factGraph">measurement source</param>
        /// <param name="meltingStepId">step's guid for filtering melting data by step</param>
        /// <param name="lastAmplificationCycle">take into account only cycles less or equal to this parameter for amplification series</param>
        public AnalysisDataSource(
            FactGraph factGraph,
            Guid? meltingStepId,
            int? lastAmplificationCycle)
            : base(factGraph, false, meltingStepId, lastAmplificationCycle)
        {
        }

        #endregion

        #region Public properties

        /// <summary>
        /// gets or sets gene settings
        /// </summary>
        [XmlIgnore]
        public TGeneSettings GeneSettings
        {
            get { return geneSettings; }
            set 
            {
                // This is a reference comparison, so assigning the same settings object raises
                // nothing.
                if (geneSettings != value)
                {
                    geneSettings = value;
                    RaisePropertyChanged("GeneSettings");
                }
            }
        }

        /// <summary>
        /// Removed by either gene or sample settings; unset settings never remove the row. It
        /// raises no change notice when the Removed flag of either settings object changes.
        /// </summary>
        public override bool RemovedBySettings
        {
            get
            {
                if (geneSettings != null && geneSettings.Removed)
                    return true;
                if (sampleSettings != null && sampleSettings.Removed)
                    return true;
                return false;
            }
        }

        /// <summary>
        /// gets or sets sample settings
        /// </summary>
        [XmlIgnore]
        public TSampleSettings SampleSettings
        {
            get { return sampleSettings; }
            set 
            {
                // Same reference check as GeneSettings.
                if (sampleSettings != value)
                {
                    sampleSettings = value;
                    RaisePropertyChanged("SampleSettings");
                }
            }
        }

        #endregion
    }
}
