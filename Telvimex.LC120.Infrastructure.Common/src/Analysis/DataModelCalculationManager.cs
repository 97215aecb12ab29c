namespace Telvimex.LC120.Infrastructure.Common.Analysis
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data.Objects.DataClasses;
    using System.Linq;
    using Microsoft.Practices.CompositeUI;
    using Telvimex.LC120.Infrastructure.Common.DataModel;
    using Common.AnalysisModel;

    /// <summary>
    /// A calculation manager encapsulating control of calculations within the data model.
    /// </summary>
    /// <typeparam name="TDataModel">The type of the data model.</typeparam>
    /// <typeparam name="TDataSource">The type of the data source.</typeparam>
    /// <typeparam name="TAnalysisSettings">The type of the analysis settings.</typeparam>
    /// <typeparam name="TGeneSettings">The type of the gene settings.</typeparam>
    /// <typeparam name="TSampleSettings">The type of the sample settings.</typeparam>
    public abstract class DataModelCalculationManager<TDataModel, TDataSource, TAnalysisSettings, TGeneSettings, TSampleSettings> : IDisposable
        where TDataModel : AnalysisDataModel<TDataSource, TAnalysisSettings, TGeneSettings, TSampleSettings>
        where TDataSource : AnalysisDataSource<TGeneSettings, TSampleSettings>
        where TAnalysisSettings : AnalysisSettings<TGeneSettings, TSampleSettings>
        where TGeneSettings : GeneSettings, new()
        where TSampleSettings : SampleSettings, new()
    {
        /// <summary>
        /// Starts true so list changes are handled from construction; InitializeLoaded turns it off
        /// only while it resets bindings.
        /// </summary>
        private bool handleDataSourceChange = true;

        private TDataModel dataModel;

        private bool isExperimentThirdParty;

        /// <summary>
        /// Initializes a new instance of the <see cref="DataModelCalculationManager{TDataModel,TDataSource,TAnalysisSettings,TGeneSettings,TSampleSettings}"/> class.
        /// </summary>
        /// <param name="dataModel">The data model.</param>
        /// <exception cref="ArgumentNullException"><paramref name="dataModel"/> is <see langword="null"/></exception>
        public DataModelCalculationManager(TDataModel dataModel)
        {
            if (dataModel == null)
            {
                throw new ArgumentNullException("dataModel");
            }

            // The handlers are attached to the data source and settings objects present now; if
            // the model later replaces either object, the new one is not watched.
            this.DataModel = dataModel;

            this.DataModel.DataSource.ListChanged += this.DataSource_ListChanged;
            this.DataModel.Settings.SettingsChanged += this.Settings_SettingsChanged;
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is experiment third party.
        /// </summary>
        /// <value><c>true</c> if this instance is experiment third party; otherwise, <c>false</c>.</value>
        public bool IsExperimentThirdParty
        {
            get { return this.isExperimentThirdParty; }
            set { this.isExperimentThirdParty = value; }
        }

        /// <summary>
        /// Gets the data model.
        /// </summary>
        /// <value>The data model.</value>
        protected TDataModel DataModel
        {
            get { return this.dataModel; }
            set { this.dataModel = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [handle data source change].
        /// </summary>
        /// <value><c>true</c> if [handle data source change]; otherwise, <c>false</c>.</value>
        protected bool HandleDataSourceChange
        {
            get { return this.handleDataSourceChange; }
            set { this.handleDataSourceChange = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [enforce STD curve validation].
        /// </summary>
        /// <value><c>true</c> if [enforce STD curve validation]; otherwise, <c>false</c>.</value>
        protected bool EnforceStdCurveValidation { get; set; }

        /// <summary>
        /// Disposes this instance.
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Initializes performs the initialization of the calculation manager.
        /// </summary>
        public virtual void Initialize()
        {
            // Samples and genes are synchronized before bindings are updated, because
            // UpdateSettingBindings looks up settings by the data's gene names and First throws if
            // a gene has no setting.
            this.SynchronizeSampleSettings();
            this.SynchronizeGeneSettings();
            this.UpdateSettingBindings();

            // We do need the initialization because we might have passed over the data reset event
            // when the data source/class was being initialized within the builder.
            this.ManageCalculation(true);
        }

        /// <summary>
        /// Initializes the loaded data.
        /// </summary>
        public virtual void InitializeLoaded()
        {
            // Turned off so the ListChanged resets raised below do not trigger recalculation of
            // data that was loaded already calculated; the finally block turns it back on even if
            // a step throws.
            this.HandleDataSourceChange = false;

            try
            {
                this.DataModel.FinishInitialization();
                this.DataModel.DataSource.ResetBindings();
                this.DataModel.Settings.GeneSettings.ResetBindings();
                this.DataModel.Settings.SampleSettings.ResetBindings();
            }
            finally
            {
                this.HandleDataSourceChange = true;
            }
        }

        /// <summary>
        /// Performs an update.
        /// </summary>
        public virtual void Update()
        {
            // An explicit update always turns on standard curve validation before the full
            // recalculation.
            this.EnforceStdCurveValidation = true;

            this.SynchronizeSampleSettings();
            this.SynchronizeGeneSettings();
            this.UpdateSettingBindings();

            // Full calc
            this.ManageCalculation(true);
        }

        /// <summary>
        /// Manages the calculation.
        /// </summary>
        /// <param name="finishInitialization">if set to <c>true</c> [finish initialization].</param>
        protected virtual void ManageCalculation(bool finishInitialization)
        {
            // Base calculation runs first, then the setting rows are refreshed, then advanced
            // calculation, which may depend on both.
            this.ManageBaseCalculation(finishInitialization);

            this.UpdateSampleSettings();
            this.UpdateGeneSettings();

            this.ManageAdvancedCalculation(finishInitialization);
        }

        #region Events

        /// <summary>
        /// Manages the base calculation.
        /// </summary>
        /// <param name="finishInitialization">If set to <c>true</c> finish initialization.</param>
        /// <remarks>
        /// Only call FinishInitialization in calc methods if absolutely required (i.e. if B0 is checked for ALL samples by default)
        /// Otherwise this needs to be pushed down to the appropriate calc manager.
        /// </remarks>
        protected abstract void ManageBaseCalculation(bool finishInitialization);

        /// <summary>
        /// Manages the advance calculation.
        /// </summary>
        /// <param name="finishInitialization">
        /// The finish initialization.
        /// </param>
        protected abstract void ManageAdvancedCalculation(bool finishInitialization);

        /// <summary>
        /// Handles the data source list changed.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.ComponentModel.ListChangedEventArgs"/> instance containing the event data.</param>
        protected virtual void DataSource_ListChanged(object sender, ListChangedEventArgs e)
        {
            // Change events are ignored while InitializeLoaded is resetting bindings.
            if (!this.HandleDataSourceChange)
            {
                return;
            }

            // When the listed changed event is received, the data source has been modified somehow.
            this.EnforceStdCurveValidation = true;

            // Only Reset and ItemChanged events that carry a property descriptor are acted on;
            // additions, removals and moves are ignored here.
            if (e.ListChangedType == ListChangedType.Reset)
            {
                this.HandleDataSourceReset();
            }
            else if (e.ListChangedType == ListChangedType.ItemChanged
                     && e.PropertyDescriptor != null)
            {
                // NewIndex is the index of the changed item in this data source list.
                var dataSource = this.DataModel.DataSource[e.NewIndex];
                this.HandleDataSourceItemChanged(e.PropertyDescriptor, dataSource);
            }
        }

        protected virtual void HandleDataSourceExcludedChange(TDataSource changedDataSource)
        {
            this.ManageCalculation(false);
        }

        /// <summary>
        /// Handles indication that an item within the data source has changed.
        /// </summary>
        /// <param name="propertyDescriptor">The property descriptor.</param>
        /// <param name="changedDataSource">The changed data source.</param>
        protected virtual void HandleDataSourceItemChanged(PropertyDescriptor propertyDescriptor, TDataSource changedDataSource)
        {
            // Only the property named Excluded triggers recalculation; other property changes are
            // ignored unless a subclass overrides this.
            if (propertyDescriptor.Name == "Excluded")
            {
                this.HandleDataSourceExcludedChange(changedDataSource);
            }
        }

        /// <summary>
        /// Handles the data source reset.
        /// </summary>
        protected virtual void HandleDataSourceReset()
        {
            // Recalc everything
            this.ManageCalculation(false);
        }

        /// <summary>
        /// Synchronizes the gene settings.
        /// </summary>
        protected virtual void SynchronizeGeneSettings()
        {
            // Turn off list changed events from within this context so we don't confuse
            // the View, we will refresh it at the end.
            this.DataModel.Settings.GeneSettings.RaiseListChangedEvents = false;

            // Insert
            // Determine the gene names not in the GeneSettings collection
            // And add them.
            var currentGeneNames = from x in this.DataModel.Settings.GeneSettings
                                   select x.GeneName;

            // Distinct gene names from the data that have no setting yet. Example: data genes A,
            // A, B with setting A adds only B.
            var newGeneNames = from x in
                                   (from x in this.DataModel.DataSource
                                    select x.GeneName).Distinct()
                               where
                                   !currentGeneNames.Contains(x)
                               select x;

            // If we don't do an enumeration here, we get an exception because the
            // "newGeneNames" IEnumerable, which gets enumerated by the gene settings,
            // is still looking at the collection that gets changed when we do Add() below.
            foreach (var geneName in newGeneNames.ToArray())
            {
                // New settings are created with default values apart from the gene name.
                var geneSetting = new TGeneSettings { GeneName = geneName };
                this.DataModel.Settings.GeneSettings.Add(geneSetting);
            }

            // Remove
            // Determine the gene names that are currently not in the chart
            // Remove the ones that aren't, firing individual list changed events
            // to make sure views are properly updated (the view should just hide rows).
            var geneNamesToRemove = from x in this.DataModel.Settings.GeneSettings
                                    where
                                        !(from y in this.DataModel.DataSource
                                          select y.GeneName).Distinct().Contains(x.GeneName)
                                    select x;

            // Settings whose gene no longer occurs in the data are removed; the array is
            // materialized first because Remove changes the collection being queried.
            foreach (var geneName in geneNamesToRemove.ToArray())
            {
                this.DataModel.Settings.GeneSettings.Remove(geneName);
            }

            // Events are turned back on here with no reset, so views refresh when
            // UpdateGeneSettings calls ResetBindings.
            this.DataModel.Settings.GeneSettings.RaiseListChangedEvents = true;
        }

        /// <summary>
        /// Synchronizes the sample settings.
        /// </summary>
        protected virtual void SynchronizeSampleSettings()
        {
            // Turn off list changed events from within this context so we don't confuse
            // the View, we will refresh it at the end.
            this.DataModel.Settings.SampleSettings.RaiseListChangedEvents = false;

            // Insert

            // Determine the sample names not in the SampleSettings collection
            // And add them.
            // Sample Settings do not have blank or null names.
            var currentSampleNames = from x in this.DataModel.Settings.SampleSettings
                                     select x.SampleName;

            // Blank or whitespace sample names never get a setting of their own.
            var newSampleNames = from x in
                                     (from x in this.DataModel.DataSource
                                      where
                                          !string.IsNullOrWhiteSpace(x.SampleName)
                                      select x.SampleName).Distinct()
                                 where
                                     !currentSampleNames.Contains(x)
                                 select x;

            // If we don't do an enumeration here, we get an exception because the
            // "newSampleNames" IEnumerable, which gets enumerated by the sample settings,
            // is still looking at the collection that gets changed when we do Add() below.
            foreach (var sampleName in newSampleNames.ToArray())
            {
                var sampleSetting = new TSampleSettings { SampleName = sampleName };
                this.DataModel.Settings.SampleSettings.Add(sampleSetting);
            }

            // Remove
            // Determine the sample names that are currently not in the chart
            // Remove the ones that aren't, firing individual list changed events
            // to make sure views are properly updated (the view should just hide rows).
            var sampleNamesToRemove = from x in this.DataModel.Settings.SampleSettings
                                      where
                                          !(from y in this.DataModel.DataSource
                                            select y.SampleName).Distinct().Contains(x.SampleName)
                                      select x;

            // Settings whose sample name no longer occurs in the data are removed; the query is
            // materialized first so removal does not disturb its enumeration.
            foreach (var sampleName in sampleNamesToRemove.ToArray())
            {
                this.DataModel.Settings.SampleSettings.Remove(sampleName);
            }

            // Turn back on list changed events again for the receiving view.
            this.DataModel.Settings.SampleSettings.RaiseListChangedEvents = true;
        }

        /// <summary>
        /// Updates the gene settings.
        /// </summary>
        protected virtual void UpdateGeneSettings()
        {
            // We need to reset the bindings because things might have changed
            // since the last change which caused the UI rows not to reflect
            // true state of things.
            this.DataModel.Settings.GeneSettings.ResetBindings();
        }

        /// <summary>
        /// Updates the sample settings.
        /// </summary>
        protected virtual void UpdateSampleSettings()
        {
            // We need to reset the bindings because things might have changed
            // since the last change which caused the UI rows not to reflect
            // true state of things.
            this.DataModel.Settings.SampleSettings.ResetBindings();
        }

        /// <summary>
        /// Handles the settings changed.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">
        /// The <see cref="AnalysisSettings{TGeneSettings,TSampleSettings}.SettingsChangedEventArgs" />
        /// instance containing the event data.
        /// </param>
        protected virtual void Settings_SettingsChanged(object sender, AnalysisSettings<TGeneSettings, TSampleSettings>.SettingsChangedEventArgs e)
        {
            // Any settings change causes a recalculation without finishing initialization.
            this.ManageCalculation(false);
        }

        /// <summary>
        /// Updates the setting bindings.
        /// </summary>
        protected virtual void UpdateSettingBindings()
        {
            // Turn off, otherwise when resetting the binding is causes recursion back to the data source control.
            this.DataModel.DataSource.RaiseListChangedEvents = false;

            try
            {
                // Create bindings between each data point and the associated gene and sample settings.
                foreach (var dataSource in this.DataModel.DataSource)
                {
                    // First throws if a data point's gene has no setting, so gene settings must be
                    // synchronized before this runs.
                    dataSource.GeneSettings = this.DataModel.Settings.GeneSettings.First(s => s.GeneName == dataSource.GeneName);
                    // FirstOrDefault leaves SampleSettings null for data points with a blank
                    // sample name, since such names never get a setting.
                    dataSource.SampleSettings = this.DataModel.Settings.SampleSettings.FirstOrDefault(s => s.SampleName == dataSource.SampleName);
                }
            }
            finally
            {
                // Restored in finally so the data source keeps raising events even if a gene
                // lookup throws.
                this.DataModel.DataSource.RaiseListChangedEvents = true;
            }
        }

        #endregion

        /// <summary>
        /// Releases unmanaged and - optionally - managed resources.
        /// </summary>
        /// <param name="disposing">
        /// <c>true</c> to release both managed and unmanaged resources; <c>false</c> to release only unmanaged resources.
        /// </param>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The handlers are detached before the model reference is dropped, so the model no
                // longer keeps this manager alive or calls it.
                this.DataModel.DataSource.ListChanged -= this.DataSource_ListChanged;
                this.DataModel.Settings.SettingsChanged -= this.Settings_SettingsChanged;

                this.DataModel = null;
            }
        }
    }
}
