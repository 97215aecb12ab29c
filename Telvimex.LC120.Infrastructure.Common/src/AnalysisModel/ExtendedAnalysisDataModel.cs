/*
 * Adds failure-abort thresholds to the analysis data model and limits it to extended data sources
 * with threshold-based gene settings. FailureSettings follows the same write-once rule as Settings
 * in the base model: null throws, a second assignment throws, and only the first accepted value
 * raises a change notification. Because it is marked XmlIgnore, XmlSerializer skips it, so after
 * deserializing it must be assigned again.
 */
using System;
using Telvimex.LC120.Core;
using Telvimex.LC120.Infrastructure.Common.DataModel;
using System.Xml.Serialization;

namespace Telvimex.LC120.Infrastructure.Common.AnalysisModel
{
    /// <summary>
    /// Extended analysis data mode with additional specific parameters.
    /// </summary>
    public class ExtendedAnalysisDataModel<TDataSource, TAnalysisSettings, TGeneSettings, TSampleSettings>
        : AnalysisDataModel<TDataSource, TAnalysisSettings, TGeneSettings, TSampleSettings>
        where TDataSource : ExtendedAnalysisDataSource<TGeneSettings, TSampleSettings>
        where TAnalysisSettings : AnalysisSettings<TGeneSettings, TSampleSettings>
        where TGeneSettings : ThresholdGeneSettings
        where TSampleSettings : SampleSettings
    {
        #region fields

        /// <summary>
        /// Null until the first assignment; after that it can't be replaced or reset to null.
        /// </summary>
        private FailureSettings failureSettings;

        #endregion fields

        #region properties

        /// <summary>
        /// Settings for initiating abortions of analysis on certain kind of events.
        /// </summary>
        [XmlIgnore]
        public FailureSettings FailureSettings
        {
            get
            {
                return failureSettings;
            }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value");
                }
                // Checks the stored reference only, so even reassigning the same FailureSettings
                // object throws.
                if (failureSettings != null)
                {
                    throw new InvalidOperationException(
                        "Failure settings can not be changed, once set.");
                }
                failureSettings = value;
                RaisePropertyChanged("FailureSettings");
            }
        }

        #endregion properties
    }
}
