using System;
using System.ComponentModel;
using Microsoft.Practices.CompositeUI;
using Telvimex.LC120.Analysis.Hrm.DataModel;
using Telvimex.LC120.Analysis.Hrm.Services;
using Telvimex.LC120.Infrastructure.Common.AnalysisModel;
using Telvimex.LC120.Infrastructure.Interface;
using Telvimex.LC120.Infrastructure.Interface.BusinessEntities;
using Telvimex.LC120.Infrastructure.Interface.Services;

namespace Telvimex.LC120.Analysis.Hrm
{
    /// <summary>
    /// <para>Controls interaction with the melting fluorescence view.
    /// This includes updating the data model with changes from the view, synchronizing the view with the data model, etc.</para>
    /// </summary>
    public class MeltingFluorescencePresenter : Presenter<IMeltingFluorescence>
    {
        #region Constants

        /// <summary>The value used to mark the current threshold as automatically determined.</summary>
        private const double AutoThresholdValue = 0;

        #endregion

        /// <summary>The data model used by this presenter.</summary>
        private HrmDataModel dataModel;

        #region Properties

        /// <summary>The class which implements the analytical views controller</summary>
        public AnalyticalViewsControllerBase AnalyticalViewsControllerBase
        {
            // The view owns the controller reference; this presenter only forwards it, so View
            // must already be assigned before either accessor is used.
            get { return View.AnalyticalViewsControllerBase; }
            set { View.AnalyticalViewsControllerBase = value; }
        }

        /// <summary>
        /// Gets or sets the service used to run long running processes.
        /// </summary>
        [ServiceDependency]
        public IWindowsProviderService WindowsProviderService { get; set; }

        /// <summary>
        /// Gets or sets the service to validate some user settings.
        /// </summary>
        [ServiceDependency]
        public IHrmValidationService ValidationService { get; set; }     
        #endregion

        #region IPresenterLifecycle members

        /// <summary>
        /// Runs once the view is ready; the data model must already be stored in the work item
        /// state under "AnalysisInstanceState", otherwise the view cannot be shown.
        /// </summary>
        public override void OnViewReady()
        {
            base.OnViewReady();

            dataModel = WorkItem.State["AnalysisInstanceState"] as HrmDataModel;

            if (dataModel == null)
            {
                throw new InvalidOperationException("Data model not available");
            }

            // Chart data is set before the controls are synchronized so the regions and threshold
            // are drawn over existing series.
            View.SetChartData(dataModel);

            // Each Synchronize call suppresses the view's change handling, so this initial load
            // never writes back into the settings or raises a settings change notification.
            SynchronizeMeltingRegions();

            SynchronizePositiveThreshold();

            SynchronizeNormalizationMode();

            //Synchronize view with upcoming changes in the data model.
            dataModel.Settings.PropertyChanged += SettingsPropertyChanged;
        }

        public override void OnCloseView()
        {
            base.OnCloseView();
            // The data model is null if the view closes before OnViewReady assigned it.
            if (dataModel != null)
            {
                dataModel.Settings.PropertyChanged -= SettingsPropertyChanged;
            }
        }

        #endregion

        #region View and DataModel synchronization

        /// <summary>
        /// Paired guard flags break the feedback loop: the first of each pair stops view edits made
        /// by Synchronize from being written back, the second stops settings writes made by Update
        /// from being pushed back to the view.
        /// </summary>
        private bool handleMeltingRegionsChange = true;
        private bool handleMeltingRegionsSettingsChange = true;

        private bool handlePositiveThresholdChange = true;
        private bool handlePositiveThresholdSettingsChange = true;

        private bool handleNormalizationModeChange = true;
        private bool handleNormalizationModeSettingsChange = true;

        /// <summary>
        /// Updates the melting regions in the view from the data model settings.
        /// </summary>
        private void SynchronizeMeltingRegions()
        {
            //Disable the listener on the view, so updates won't cause unwanted changes in the settings.
            handleMeltingRegionsChange = false;
            try
            {
                // Setting these view properties can raise the view's change callbacks; with the
                // flag cleared, UpdateMeltingRegions ignores them.
                View.PreMeltingRegionStart = dataModel.Settings.PreMeltingRegionStart;
                View.ActiveMeltingRegionStart = dataModel.Settings.ActiveMeltingRegionStart;
                View.ActiveMeltingRegionEnd = dataModel.Settings.ActiveMeltingRegionEnd;
                View.PostMeltingRegionEnd = dataModel.Settings.PostMeltingRegionEnd;
            }
            finally
            {
                //Enable the listener on the view again.
                handleMeltingRegionsChange = true;
            }
        }

        /// <summary>
        /// Updates the positive threshold in the view from the data model settings.
        /// </summary>
        private void SynchronizePositiveThreshold()
        {
            //Disable the listener on the view, so updates won't cause unwanted changes in the settings.
            handlePositiveThresholdChange = false;
            try
            {
                //PositiveThreshold will be null if the threshold hasn't been determined yet (but should not go back to null).
                if (dataModel.Settings.PositiveThreshold != null)
                {
                    // A known threshold enables the slider and lets its maximum follow the value.
                    View.PositiveThreshold = dataModel.Settings.PositiveThreshold.Value;
                    View.UpdatePositiveNegativeSlider(true); //Update maximum based on value.
                }
                else
                {
                    // With no determined threshold the slider is disabled, so the placeholder
                    // value is never used as a real threshold.
                    View.PositiveThreshold = AutoThresholdValue; //The exact value doesn't really matter.
                    View.UpdatePositiveNegativeSlider(false);
                }
            }
            finally
            {
                //Enable the listener on the view again.
                handlePositiveThresholdChange = true;
            }
        }

        /// <summary>
        /// Updates the selected normalization mode in the view from the data model settings.
        /// </summary>
        private void SynchronizeNormalizationMode()
        {
            //Disable the listener on the view, so updates won't cause unwanted changes in the settings.
            handleNormalizationModeChange = false;
            try
            {
                View.NormalizationMode = dataModel.Settings.NormalizationMode;
            }
            finally
            {
                //Enable the listener on the view again.
                handleNormalizationModeChange = true;
            }
        }

        /// <summary>
        /// The settings changed listener.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="propertyChangedEventArgs">The <see cref="PropertyChangedEventArgs"/> instance containing the event data.</param>
        private void SettingsPropertyChanged(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
        {
            // Any of the four region boundaries resyncs all four, since the view always takes them
            // as one set.
            if ((propertyChangedEventArgs.PropertyName == "PreMeltingRegionStart")
                || (propertyChangedEventArgs.PropertyName == "ActiveMeltingRegionStart")
                || (propertyChangedEventArgs.PropertyName == "ActiveMeltingRegionEnd")
                || (propertyChangedEventArgs.PropertyName == "PostMeltingRegionEnd"))
            {
                // False while UpdateMeltingRegions is writing, so the view is not overwritten with
                // values it just supplied.
                if (handleMeltingRegionsSettingsChange)
                {
                    SynchronizeMeltingRegions();
                }
            }
            else if ((propertyChangedEventArgs.PropertyName == "PositiveThreshold")
                || (propertyChangedEventArgs.PropertyName == "AutoPositiveThreshold"))
            {
                if (handlePositiveThresholdSettingsChange)
                {
                    SynchronizePositiveThreshold();
                }
            }
            else if (propertyChangedEventArgs.PropertyName == "NormalizationMode" && handleNormalizationModeSettingsChange)
            {
                SynchronizeNormalizationMode();
            }
        }

        #endregion

        #region Update methods

        /// <summary>Updates the melting regions in the data model.</summary>
        public void UpdateMeltingRegions()
        {
            // False while SynchronizeMeltingRegions is filling the view, so programmatic updates
            // are not treated as user edits.
            if (handleMeltingRegionsChange)
            {
                handleMeltingRegionsSettingsChange = false;
                try
                {
                    // All four boundaries are copied even if only one changed; each assignment may
                    // raise PropertyChanged, which the cleared flag ignores.
                    dataModel.Settings.PreMeltingRegionStart = View.PreMeltingRegionStart;
                    dataModel.Settings.ActiveMeltingRegionStart = View.ActiveMeltingRegionStart;
                    dataModel.Settings.ActiveMeltingRegionEnd = View.ActiveMeltingRegionEnd;
                    dataModel.Settings.PostMeltingRegionEnd = View.PostMeltingRegionEnd;
                }
                finally
                {
                    handleMeltingRegionsSettingsChange = true;
                }

                // A single notification is raised after all four values are set, so the
                // change-driven work runs once under a wait cursor rather than once per boundary.
                WindowsProviderService.PerformWithWaitCursor(delegate
                                                                 {
                                                                     dataModel.Settings.NotifySettingsChanged(new HrmSettingsChangedEventArgs(AnalysisSettingsChangeType.DataBasedSettings,
                                     HrmSettingsChangeType.MeltingRegionsChanged));
                                                                 });
            }
        }

        /// <summary>Updates the positive threshold in the data model.</summary>
        public void UpdatePositiveThreshold()
        {
            if (handlePositiveThresholdChange)
            {
                handlePositiveThresholdSettingsChange = false;
                try
                {
                    // Assigning from the view always gives a concrete value, so once the user
                    // moves the slider the threshold is no longer null.
                    dataModel.Settings.PositiveThreshold = View.PositiveThreshold;
                }
                finally
                {
                    handlePositiveThresholdSettingsChange = true;
                }

                // Notification follows the write and the flag reset, so anything it triggers sees
                // the new threshold.
                WindowsProviderService.PerformWithWaitCursor(delegate
                {
                    dataModel.Settings.NotifySettingsChanged(new HrmSettingsChangedEventArgs(AnalysisSettingsChangeType.DataBasedSettings,
                                                                                            HrmSettingsChangeType.
                                                                                                PositiveThresholdChanged));
                });
            }
        }

        /// <summary>
        /// Updates the normalization mode in the data model.
        /// </summary>
        public void UpdateNormalizationMode()
        {
            if (handleNormalizationModeChange)
            {
                handleNormalizationModeSettingsChange = false;
                try
                {
                    // Same write-then-notify order as the other Update methods, with the settings
                    // listener paused only during the write.
                    dataModel.Settings.NormalizationMode = View.NormalizationMode;
                }
                finally
                {
                    handleNormalizationModeSettingsChange = true;
                }

                WindowsProviderService.PerformWithWaitCursor(delegate
                {
                    dataModel.Settings.NotifySettingsChanged(new HrmSettingsChangedEventArgs(AnalysisSettingsChangeType.DataBasedSettings,
                                                                                            HrmSettingsChangeType.
                                                                                                NormalizationModeChanged));
                });
            }
        }
        #endregion

        #region Validation methods

        #region Duplex

        /// <summary>Calculates a valid start value for the pre melting region closest to the given value.</summary>
        /// <param name="value">A value which may or may not be a valid start for the pre melting region.</param>
        /// <returns>The closest valid value the pre melting region start could have, or null if a valid value could not be found.</returns>
        public double? GetValidPreMeltingRegionStart(double value)
        {
            // Validation uses both the current settings and the data source, so the result depends
            // on the other region boundaries; null means no valid start exists.
            return ValidationService.GetClosestValidPreMeltingRegionStart(value, dataModel.Settings, dataModel.DataSource);
        }

        /// <summary>Calculates a valid start value for the active melting region closest to the given value.</summary>
        /// <param name="value">A value which may or may not be a valid start for the active melting region.</param>
        /// <returns>The closest valid value the active melting region start could have, or null if a valid value could not be found.</returns>
        public double? GetValidActiveMeltingRegionStart(double value)
        {
            return ValidationService.GetClosestValidActiveMeltingRegionStart(value, dataModel.Settings, dataModel.DataSource);
        }

        /// <summary>Calculates a valid end value for the active melting region closest to the given value.</summary>
        /// <param name="value">A value which may or may not be a valid end for the active melting region.</param>
        /// <returns>The closest valid value the active melting region end could have, or null if a valid value could not be found.</returns>
        public double? GetValidActiveMeltingRegionEnd(double value)
        {
            return ValidationService.GetClosestValidActiveMeltingRegionEnd(value, dataModel.Settings, dataModel.DataSource);
        }

        /// <summary>Calculates a valid end value for the post melting region closest to the given value.</summary>
        /// <param name="value">A value which may or may not be a valid end for the post melting region.</param>
        /// <returns>The closest valid value the post melting region end could have, or null if a valid value could not be found.</returns>
        public double? GetValidPostMeltingRegionEnd(double value)
        {
            return ValidationService.GetClosestValidPostMeltingRegionEnd(value, dataModel.Settings, dataModel.DataSource);
        }

        /// <summary>Calculates a valid value for the positive threshold closest to the given value.</summary>
        /// <param name="value">The positive threshold value to be adjusted.</param>
        /// <param name="minimum">The minimum value for the positive threshold.</param>
        /// <param name="maximum">The maximum value for the positive threshold.</param>
        /// <returns>The closest valid value the positive threshold could have, or null if a valid value could not be found.</returns>
        public double? GetValidPositiveThreshold(double value, double minimum, double maximum)
        {
            // Unlike the region checks, this depends only on the given bounds, not on the data
            // model.
            return ValidationService.GetClosestPositiveThresholdValue(value, minimum, maximum);
        }

        #endregion

        #endregion
    }
}
