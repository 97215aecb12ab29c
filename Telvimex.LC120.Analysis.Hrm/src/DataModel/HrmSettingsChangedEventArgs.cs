/*
 * Event arguments that pair the base settings change type with an HRM-specific change kind and an
 * optional payload. The general type goes to the base constructor, and this class keeps the HRM
 * kind and the data. The three-argument constructor chains to the two-argument one and then
 * requires non-null data. EventData is therefore null only when the shorter constructor was used.
 */
using System;
using Telvimex.LC120.Infrastructure.Common.AnalysisModel;
using Telvimex.LC120.Infrastructure.Interface;


namespace Telvimex.LC120.Analysis.Hrm.DataModel
{
    /// <summary>
    /// Extends the settings changed event arguments with an HRM specific
    /// change type and optional event data.
    /// </summary>
    public class HrmSettingsChangedEventArgs : AnalysisSettings<GeneSettings, SampleSettings>.SettingsChangedEventArgs
    {
        #region Fields

        private HrmSettingsChangeType hrmSettingsChangeType;
        private object eventData;

        #endregion

        #region Properties
        public HrmSettingsChangeType HrmSettingsChangeType
        {
            get
            {
                return this.hrmSettingsChangeType;
            }
        }

        /// <summary>
        /// Typed as object, so handlers must cast it to the type that fits the HRM change kind.
        /// </summary>
        public object EventData
        {
            get
            {
                return this.eventData;
            }
        }

        #endregion

        #region ctr

        public HrmSettingsChangedEventArgs(AnalysisSettingsChangeType settingsChangeType,
                                           HrmSettingsChangeType hrmSettingsChangeType)
            : base(settingsChangeType)
        {
            this.hrmSettingsChangeType = hrmSettingsChangeType;
        }

        public HrmSettingsChangedEventArgs(AnalysisSettingsChangeType settingsChangeType,
                                           HrmSettingsChangeType hrmSettingsChangeType,
                                           object eventData)
            : this(settingsChangeType, hrmSettingsChangeType)
        {
            // This check runs after the chained constructor has already stored the change kinds; a
            // null payload still throws, so no instance is returned.
            if(eventData == null)
            {
                throw new ArgumentNullException("eventData");
            }
            this.eventData = eventData;
        }

        #endregion
    }
}
