namespace Telvimex.LC120.Infrastructure.Common.Analysis
{
    using System;
    using System.Data.Objects.DataClasses;
    using System.Globalization;
    using System.Linq;
    using System.Xml.Serialization;
    using log4net;

    using Microsoft.Practices.CompositeUI;

    using Telvimex.LC120.ControlKit;
    using Telvimex.LC120.Infrastructure.Common.Controls.LayoutView.Settings;
    using Telvimex.LC120.Infrastructure.Common.DataModel;
    using Telvimex.LC120.Infrastructure.Interface;
    using Telvimex.LC120.Infrastructure.Interface.BusinessEntities;
    using Telvimex.LC120.Infrastructure.Interface.DomainModel;

    using DimAnalysis = Telvimex.LC120.Infrastructure.Interface.DomainModel.DimAnalysis;
    using DimExperiment = Telvimex.LC120.Infrastructure.Interface.DomainModel.DimExperiment;

    /// <summary>
    /// The abstract analysis presenter.
    /// </summary>
    /// <typeparam name="TDataModel">The type of data model.</typeparam>
    /// <typeparam name="TDataSource">The type of the data source.</typeparam>
    /// <typeparam name="TAnalysisSettings">The type of the analysis settings.</typeparam>
    /// <typeparam name="TGeneSettings">The type of the gene settings.</typeparam>
    /// <typeparam name="TSampleSettings">The type of the sample settings.</typeparam>
    /// <typeparam name="TDataContainer">The type of the data container.</typeparam>
    /// <typeparam name="TCalculationManager">The type of the calculation manager.</typeparam>
    /// <typeparam name="TAnalysisView">The type of the analysis view.</typeparam>
    public abstract class AnalysisPresenter<TDataModel, TDataSource, TAnalysisSettings, TGeneSettings, TSampleSettings, TDataContainer, TCalculationManager, TAnalysisView> :
        Presenter<TAnalysisView>
        where TDataModel : AnalysisModel.AnalysisDataModel<TDataSource, TAnalysisSettings, TGeneSettings, TSampleSettings>
        where TDataSource : Common.AnalysisModel.AnalysisDataSource<TGeneSettings, TSampleSettings>
        where TAnalysisSettings : AnalysisModel.AnalysisSettings<TGeneSettings, TSampleSettings>
        where TGeneSettings : AnalysisModel.GeneSettings, new()
        where TSampleSettings : AnalysisModel.SampleSettings, new()
        where TDataContainer : AnalysisModel.AnalysisDataContainer<TDataSource>
          where TCalculationManager : DataModelCalculationManager<TDataModel, TDataSource, TAnalysisSettings, TGeneSettings, TSampleSettings>
        where TAnalysisView : Views.IAnalysisView
    {
        /// <summary>
        /// One logger is shared by all closed generic forms of this presenter, since the type
        /// argument is the full generic type.
        /// </summary>
        private static readonly ILog log = LogManager.GetLogger(typeof(AnalysisPresenter<TDataModel, TDataSource, TAnalysisSettings, TGeneSettings, TSampleSettings, TDataContainer, TCalculationManager, TAnalysisView>));

        private TDataModel dataModel;

        private AnalysisDataModelBuilder<TDataModel, TDataSource, TAnalysisSettings, TGeneSettings, TSampleSettings, TDataContainer, TCalculationManager>
            dataModelBuilder;

        private DimExperiment experiment;

        private ControlledWorkItem<ExperimentWorkItemController> experimentWorkItem;

        /// <summary>
        /// Fixed for the presenter's lifetime so the same key registered as loading in OnViewReady
        /// is the one removed when the model reports initialization.
        /// </summary>
        private Guid loadingId = Guid.NewGuid();

        #region Properties

        /// <summary>
        /// Gets the name of the analysis.
        /// </summary>
        /// <value>The name of the analysis.</value>
        public string AnalysisName
        {
            // Returns an empty string before OnViewReady sets the experiment, after OnCloseView
            // clears it, or when no analysis in the project has this work item's ID.
            get
            {
                var analysisName = string.Empty;

                if (this.experiment != null)
                {
                    // The work item ID must parse as a Guid; Guid.Parse throws FormatException
                    // otherwise, and it is parsed again for every analysis compared.
                    DimAnalysis dimAnalysis =
                        this.experiment.DimProject.DimAnalysis.FirstOrDefault(_ => _.ID == Guid.Parse(this.WorkItem.ID));

                    if (dimAnalysis != null)
                    {
                        analysisName = dimAnalysis.Name;
                    }
                }

                return analysisName;
            }
        }

        /// <summary>
        /// Gets the data model.
        /// </summary>
        /// <value>The data model.</value>
        public TDataModel DataModel
        {
            get
            {
                return this.dataModel;
            }
        }

        /// <summary>
        /// Gets or sets the module instance data.
        /// </summary>
        /// <value>The module instance data.</value>
        public ModuleData ModuleInstanceData { get; set; }

        /// <summary>
        /// Gets the experiment.
        /// </summary>
        /// <value>The experiment.</value>
        protected DimExperiment Experiment
        {
            get
            {
                return this.experiment;
            }
        }

        /// <summary>
        /// Gets the experiment work item.
        /// </summary>
        /// <value>The experiment work item.</value>
        protected ControlledWorkItem<ExperimentWorkItemController> ExperimentWorkItem
        {
            get
            {
                return this.experimentWorkItem;
            }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is a new analysis instance.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is new analysis instance; otherwise, <c>false</c>.
        /// </value>
        protected bool IsNewAnalysisInstance
        {
            get
            {
                // A null or empty ModuleInstanceData means nothing was saved for this module, so
                // it is treated as a new analysis.
                return this.ModuleInstanceData == null || this.ModuleInstanceData.IsEmpty;
            }
        }

        #endregion

        #region Methods

        #region Public methods

        /// <summary>
        /// Called when [close view].
        /// </summary>
        public override void OnCloseView()
        {
            // The view is closed before the handlers are detached and the fields nulled, so
            // anything the view does while closing can still reach the data model.
            this.CloseView();

            if (this.dataModel != null)
            {
                // Clear other event handlers
                this.dataModel.Initialized -= this.DataModelInitialized;
            }

            if (this.dataModelBuilder != null)
            {
                // The builder is disposed before its error handler is removed, so an error raised
                // during disposal still reaches the view.
                this.dataModelBuilder.Dispose();
                this.dataModelBuilder.DataBuildingError -= this.DataModelBuilder_DataBuildingError;
            }

            // Nulling the fields drops the references to the experiment, model, builder and work
            // item; the presenter is not meant to be used again until OnViewReady runs.
            this.experiment = null;
            this.dataModel = null;
            this.dataModelBuilder = null;
            this.experimentWorkItem = null;
        }

        /// <summary>
        /// Called when [view ready].
        /// </summary>
        /// <exception cref="System.InvalidOperationException">Unable to retrieve experiment work item.</exception>
        public override void OnViewReady()
        {
            // The experiment work item is expected two levels above this module's work item; any
            // other hierarchy fails here.
            this.experimentWorkItem = this.WorkItem.Parent.Parent
                as ControlledWorkItem<ExperimentWorkItemController>;

            if (this.experimentWorkItem == null)
            {
                throw new InvalidOperationException("Unable to retrieve experiment work item.");
            }

            // Takes the first project and its first experiment; First throws if either collection
            // is empty.
            this.experiment = this.experimentWorkItem.Controller.GetDomainModel().DimProject.First().DimExperiment.First();

            // The error handler is attached before building starts so that a failure during the
            // asynchronous build is reported to the view.
            this.dataModelBuilder = this.CreateDataModelBuilder();
            this.dataModelBuilder.DataBuildingError += this.DataModelBuilder_DataBuildingError;

            // The model instance comes from the builder and is handed to InitializeDataModel
            // before its contents are built.
            this.dataModel = this.dataModelBuilder.DataModel;
            this.InitializeDataModel();

            // Subscribed before BuildDataModelAsync starts, so a completed build cannot raise
            // Initialized before a handler is attached.
            this.dataModel.Initialized += this.DataModelInitialized;

            // The module is marked as loading before the build starts; DataModelInitialized clears
            // the mark for every initialization type.
            this.experimentWorkItem.Controller.AddElementBeingLoaded(this.loadingId.ToString());
            // The build runs in the background, so InitializeView and the base call run before the
            // model holds data.
            this.dataModelBuilder.BuildDataModelAsync(this.ModuleInstanceData);
            this.InitializeView();

            base.OnViewReady();
        }

        /// <summary>
        /// Updates the user settings.
        /// </summary>
        /// <param name="userSettings">The user settings.</param>
        public void UpdateUserSettings(UserConfigurationContainer userSettings)
        {
            // Throws NullReferenceException if called before OnViewReady or after OnCloseView,
            // because the data model is null then.
            this.DataModel.LayoutManagerUserSettings = userSettings;
        }

        #endregion

        #region Private methods

        private void DataModelBuilder_DataBuildingError(object sender, Telvimex.LC120.Infrastructure.Interface.EventArgs<Exception> e)
        {
            // Build errors are forwarded to the view, which is responsible for presenting them on
            // the UI thread.
            this.View.HandleExceptionOnUi(e.Data);
        }

        /// <summary>
        /// Handles the data model initialization.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The <see cref="DataModelBase{TDataSource}.InitializationEventArgs"/> instance containing the event data.
        /// </param>
        protected virtual void DataModelInitialized(object sender, DataModelBase<TDataSource>.InitializationEventArgs e)
        {
            // On Load, the saved layout is used when the loaded file supplied user settings;
            // otherwise the default views are shown and a warning is logged.
            if (e.InitializationType == DataModelInitializationType.Load)
            {
                this.experimentWorkItem.Controller.RemoveElementBeingLoaded(this.loadingId.ToString());
                if (this.dataModel.LayoutManagerUserSettings != null)
                {
                    this.ShowViewsFromSettings();
                }
                else
                {
                    log.WarnFormat(CultureInfo.CurrentCulture, "{0} - user settings were not retrieved from loaded file.", this.AnalysisName);
                    this.ShowDefaultViews();
                }
            }
            else
            {
                // For any type other than Load, the loading mark is still cleared, but views are
                // only shown for New.
                this.experimentWorkItem.Controller.RemoveElementBeingLoaded(this.loadingId.ToString());
                if (e.InitializationType == DataModelInitializationType.New)
                {
                    this.ShowDefaultViews();
                }
            }
        }
        #endregion

        /// <summary>
        /// Creates the data model builder.
        /// </summary>
        /// <returns>An instance of an <see cref="AnalysisDataModelBuilder"/> used
        /// to build the data model.</returns>
        protected abstract AnalysisDataModelBuilder<TDataModel, TDataSource, TAnalysisSettings, TGeneSettings, TSampleSettings, TDataContainer, TCalculationManager>
            CreateDataModelBuilder();

        /// <summary>
        /// Initializes the data model after it has been built by the builder.
        /// </summary>
        protected abstract void InitializeDataModel();

        /// <summary>
        /// Initializes the view.
        /// </summary>
        protected abstract void InitializeView();

        /// <summary>
        /// Shows the default views.
        /// </summary>
        protected abstract void ShowDefaultViews();

        /// <summary>
        /// Loads the views from settings.
        /// </summary>
        protected abstract void ShowViewsFromSettings();
        #endregion
    }
}
