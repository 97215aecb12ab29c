/*
 * Abstract base for analysis settings that keeps two change-observable lists, one of gene settings
 * and one of sample settings. Derived classes supply copying through Clone and Fill. There are two
 * notification paths. SettingsChanged carries an AnalysisSettingsChangeType and is raised only
 * when a caller invokes NotifySettingsChanged. PropertyChanged is raised by derived classes
 * through RaisePropertyChanged.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;

namespace Telvimex.LC120.Infrastructure.Common.AnalysisModel
{
    public abstract class AnalysisSettings<TGeneSettings, TSampleSettings> : ICloneable, INotifyPropertyChanged
        where TGeneSettings : GeneSettings
        where TSampleSettings : SampleSettings
        
    {
        #region Private fields

        /// <summary>
        /// List of gene settings
        /// </summary>
        private BindingList<TGeneSettings> geneSettings = new BindingList<TGeneSettings>();
        /// <summary>
        /// List of sample settings
        /// </summary>
        private BindingList<TSampleSettings> sampleSettings = new BindingList<TSampleSettings>();

        #endregion

        #region Public methods

        /// <summary>
        /// Derived classes return a copy typed as object, as ICloneable requires, so callers cast
        /// it back to the concrete settings type.
        /// </summary>
        public abstract object Clone();

        public abstract void Fill(AnalysisSettings<TGeneSettings, TSampleSettings> settings);
        #endregion

        #region Public properties

        /// <summary>
        /// List of gene settings
        /// </summary>
        public BindingList<TGeneSettings> GeneSettings
        {
            // Only a getter is exposed and the field is private, so the list instance cannot be
            // replaced from outside or by derived classes. Callers change its contents instead,
            // and handlers attached to the BindingList stay attached.
            get { return geneSettings; }
        }

        /// <summary>
        /// List of sample settings
        /// </summary>
        public BindingList<TSampleSettings> SampleSettings
        {
            get { return sampleSettings; }
        }

        #endregion

        #region Events
		
        /// <summary>
		/// Event argument's to settings change event
		/// </summary>
		public class SettingsChangedEventArgs : EventArgs
		{
			#region Private fields
		
			private AnalysisSettingsChangeType changeType;
			#endregion

			#region Public properties

			public AnalysisSettingsChangeType ChangeType
			{
				get { return changeType; }
			}
			#endregion

			public SettingsChangedEventArgs(AnalysisSettingsChangeType changeType)
			{
				this.changeType = changeType;
			}
		}

		public event EventHandler<SettingsChangedEventArgs> SettingsChanged;

        /// <summary>
        /// The sender passed to handlers is this settings object, and nothing happens when no
        /// handler is subscribed.
        /// </summary>
        public void NotifySettingsChanged(SettingsChangedEventArgs eventArgs)
        {
            if (SettingsChanged != null)
                SettingsChanged(this, eventArgs);
        }

        /// <summary>
        /// event raised when a property of the settings was changed
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        [SuppressMessage("Microsoft.Design", "CA1030:UseEventsWhereAppropriate", Justification = "Utility method.")]
        protected void RaisePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
        #endregion
    }
}
