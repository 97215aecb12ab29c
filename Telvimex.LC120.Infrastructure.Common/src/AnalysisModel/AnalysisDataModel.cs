/*
 * Holds per-analysis state on top of the generic data model: a measured-data flag, a count of
 * melting points to drop from the curve's right edge, an optional melting step to plot, and the
 * analysis settings. The count and step setters notify only when the value really changes, so
 * assigning the same value again is silent. Settings can be written once only, so callers must
 * assign it a single time after construction.
 */
using System;
using System.Xml.Serialization;
using Telvimex.LC120.Core;
using Telvimex.LC120.Infrastructure.Common.DataModel;
using Telvimex.LC120.Infrastructure.Interface.Constants;
using Telvimex.LC120.Infrastructure.Interface.DomainModel;

namespace Telvimex.LC120.Infrastructure.Common.AnalysisModel
{
    /// <summary>
    /// Analysis data model.
    /// </summary>
    public class AnalysisDataModel<TDataSource, TAnalysisSettings, TGeneSettings, TSampleSettings>
        : DataModelBase<TDataSource>
        where TDataSource : AnalysisDataSource<TGeneSettings, TSampleSettings>
        where TAnalysisSettings : AnalysisSettings<TGeneSettings, TSampleSettings>
        where TGeneSettings : GeneSettings
        where TSampleSettings : SampleSettings
    {
        #region fields

        /// <summary>
        /// Starts as true, so a new model reports measured data until a caller clears it; the
        /// setter raises no change notification, so bound views are not told when it changes.
        /// </summary>
        private bool hasMeasuredData = true;

        private int meltingPointsToLeaveOutCount;

        /// <summary>
        /// Null means no step is chosen; the != check on int? treats null and any number as
        /// different, so switching between them notifies.
        /// </summary>
        private int? meltingStepNumber;

        private TAnalysisSettings settings;

        #endregion fields

        #region properties

        /// <summary>
        /// Flag that indicates whether there are any measured data.
        /// </summary>
        [XmlIgnore]
        public bool HasMeasuredData
        {
            get
            {
                return hasMeasuredData;
            }
            set
            {
                hasMeasuredData = value;
            }
        }

        /// <summary>
        /// Number of points to leave out in melting curve right edge.
        /// </summary>
        [XmlIgnore]
        public int MeltingPointsToLeaveOutCount
        {
            get
            {
                return meltingPointsToLeaveOutCount;
            }
            set
            {
                // Skipping equal values keeps repeated assignments from raising PropertyChanged
                // and refreshing bound views.
                if (value != meltingPointsToLeaveOutCount)
                {
                    meltingPointsToLeaveOutCount = value;
                    RaisePropertyChanged("MeltingPointsToLeaveOutCount");
                }
            }
        }


        /// <summary>
        /// Number of melting step to display in melting curve plot.
        /// </summary>
        public int? MeltingStepNumber
        {
            get
            {
                return meltingStepNumber;
            }
            set
            {
                if (value != meltingStepNumber)
                {
                    meltingStepNumber = value;
                    RaisePropertyChanged("MeltingStepNumber");
                }
            }
        }

        /// <summary>
        /// Comlete settings of the analysis.
        /// </summary>
        public TAnalysisSettings Settings
        {
            get
            {
                return settings;
            }
            set
            {
                // Null is rejected outright, so once set the settings can never be cleared.
                if (value == null)
                {
                    throw new ArgumentNullException("value");
                }
                // Any second assignment throws, even with the same instance, because only the
                // stored reference is checked.
                if (settings != null)
                {
                    throw new InvalidOperationException(
                        "Analysis settings can not be changed, once set.");
                }
                // Stored only after both checks pass, so a rejected value leaves the earlier state
                // and listeners untouched.
                settings = value;
                RaisePropertyChanged("Settings");
            }
        }

        #endregion properties
    }
}
