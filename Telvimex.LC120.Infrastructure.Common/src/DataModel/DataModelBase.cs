using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Xml.Serialization;
using Telvimex.LC120.Core;
using Telvimex.LC120.Infrastructure.Common.Controls.LayoutView.Settings;

namespace Telvimex.LC120.Infrastructure.Common.DataModel
{
    /// <summary>
    /// Base class for data models holding a bindable list of data sources.
    /// </summary>
    public class DataModelBase<T> : NotificationObject
        where T : DataSourceBase
    {
        #region fields

        /// <summary>
        /// Remembered by StartInitialization so that FinishInitialization reports the same
        /// initialization type in the Initialized event.
        /// </summary>
        private DataModelInitializationType currentInitializationType;

        private BindingList<T> dataSource;

        private IEnumerable<string> dyeOrderDefinition;

        private bool initialized;

        private UserConfigurationContainer layoutManagerUserSettings;

        private Size plateSize;

        #endregion fields

        #region events

        /// <summary>
        /// Raised when the initialization of the data model starts.
        /// </summary>
        public event EventHandler<InitializationEventArgs> Initialize;

        /// <summary>
        /// Raised when the initialization of the data model is finished.
        /// </summary>
        public event EventHandler<InitializationEventArgs> Initialized;

        #endregion events

        #region properties

        /// <summary>
        /// List of data sources of the model.
        /// </summary>
        public BindingList<T> DataSource
        {
            get
            {
                return dataSource;
            }
            set
            {
                // Reference comparison: assigning the same list again raises no change
                // notification, and item changes inside the list are reported by the BindingList
                // itself, not here.
                if (dataSource != value)
                {
                    dataSource = value;
                    RaisePropertyChanged("DataSource");
                }
            }
        }

        /// <summary>
        /// Order in which dyes are sorted.
        /// </summary>
        [XmlIgnore]
        public IEnumerable<string> DyeOrderDefinition
        {
            get
            {
                return dyeOrderDefinition;
            }
            set
            {
                // Plain field assignment without notification; it is marked XmlIgnore and is not
                // persisted with the model.
                dyeOrderDefinition = value;
            }
        }

        /// <summary>
        /// Flag that indicates whether the initialization is finished.
        /// </summary>
        [XmlIgnore]
        public bool IsInitialized
        {
            get
            {
                return initialized;
            }
            // Only StartInitialization and FinishInitialization change this flag, so views see it
            // flip exactly once per start and once per finish.
            private set
            {
                if (initialized != value)
                {
                    initialized = value;
                    RaisePropertyChanged("IsInitialized");
                }
            }
        }

        /// <summary>
        /// User settings of the layout manager.
        /// </summary>
        public UserConfigurationContainer LayoutManagerUserSettings
        {
            get
            {
                return layoutManagerUserSettings;
            }
            set
            {
                if (layoutManagerUserSettings != value)
                {
                    layoutManagerUserSettings = value;
                    RaisePropertyChanged("LayoutManagerUserSettings");
                }
            }
        }

        /// <summary>
        /// Size of the plate.
        /// </summary>
        [XmlIgnore]
        public Size PlateSize
        {
            get
            {
                return plateSize;
            }
            set
            {
                // Stored without a change notification, so a bound view does not see a new plate
                // size until it reads the value again.
                plateSize = value;
            }
        }

        #endregion properties

        #region methods

        protected void OnInitialize(InitializationEventArgs eventArgs)
        {
            // The handler list is checked for null because raising an event with no subscribers
            // would throw a NullReferenceException.
            if (Initialize != null)
            {
                Initialize(this, eventArgs);
            }
        }

        protected void OnInitialized(InitializationEventArgs eventArgs)
        {
            if (Initialized != null)
            {
                Initialized(this, eventArgs);
            }
        }

        /// <summary>
        /// Marks the model as initialized and raises the Initialized event.
        /// </summary>
        public void FinishInitialization()
        {
            // The flag is set before the event is raised, so Initialized handlers already see
            // IsInitialized as true.
            IsInitialized = true;
            // If FinishInitialization is called without a preceding StartInitialization, the event
            // carries the default value of DataModelInitializationType.
            OnInitialized(new InitializationEventArgs(currentInitializationType));
        }

        /// <summary>
        /// Marks the model as not initialized and raises the Initialize event.
        /// </summary>
        public void StartInitialization(DataModelInitializationType initializationType)
        {
            // The flag is cleared before the Initialize event is raised, so handlers see the model
            // as not initialized while they react to the start.
            IsInitialized = false;
            // Kept so the matching Initialized event carries the same type as this Initialize
            // event.
            currentInitializationType = initializationType;
            OnInitialize(new InitializationEventArgs(initializationType));
        }

        #endregion methods

        /// <summary>
        /// Arguments of the initialization events.
        /// </summary>
        public class InitializationEventArgs : EventArgs
        {
            private DataModelInitializationType initializationType;

            public DataModelInitializationType InitializationType
            {
                get
                {
                    return initializationType;
                }
            }

            public InitializationEventArgs(DataModelInitializationType initializationType)
            {
                this.initializationType = initializationType;
            }
        }
    }
}
