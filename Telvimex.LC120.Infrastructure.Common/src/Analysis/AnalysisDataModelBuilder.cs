/*
 * Builds an analysis data model once, either from serialized module data or from new data pulled
 * from the domain model, without blocking the calling thread. Each build method sets up a chain of
 * three tasks that share one cancellation token. The first task runs the extraction on a pool
 * thread and stores the resulting container in a captured local. A continuation on the caller's
 * synchronization context merges that container into DataModel and initializes the calculation
 * manager. A final guard continuation reports any failure of that merge. Failures at either stage
 * are logged and raised through DataBuildingError, and Dispose cancels, waits for and releases the
 * whole chain.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Telvimex.LC120.Infrastructure.Common.AnalysisModel;
using Telvimex.LC120.Infrastructure.Common.Data;
using Telvimex.LC120.Infrastructure.Common.DataModel;
using Telvimex.LC120.Infrastructure.Interface;
using Telvimex.LC120.Infrastructure.Interface.BusinessEntities;
using Telvimex.LC120.Infrastructure.Interface.DomainModel;
using Telvimex.LC120.Infrastructure.Interface.Services;
using log4net;

namespace Telvimex.LC120.Infrastructure.Common.Analysis
{
    /// <summary>
    /// Abstract base class for various <see cref="AnalysisDataModel"/> implementations.
    /// Every analysis data model builder implementation should inherit from this class.
    /// Handles asynchronous analysis data model creation and serialization.
    /// </summary>
    /// <typeparam name="TDataModel">Type of the data model to build.</typeparam>
    /// <typeparam name="TDataSource">Type of the data model data source.</typeparam>
    /// <typeparam name="TAnalysisSettings">Type of the data model settings.</typeparam>
    /// <typeparam name="TGeneSettings">Type of the data model gene settings.</typeparam>
    /// <typeparam name="TSampleSettings">Type of the data model sample settings.</typeparam>
    /// <typeparam name="TDataContainer">Type of the analysis data model data container.</typeparam>
    /// <typeparam name="TCalculationManager">Type of the analysis data model calculation manager.</typeparam>
    public abstract class
        AnalysisDataModelBuilder<TDataModel, TDataSource, TAnalysisSettings, TGeneSettings, TSampleSettings, TDataContainer, TCalculationManager>
        : DataModelBuilder<TDataModel, TDataSource>
        where TDataModel :
            AnalysisDataModel<TDataSource, TAnalysisSettings, TGeneSettings, TSampleSettings>
        where TDataSource : AnalysisDataSource<TGeneSettings, TSampleSettings>
        where TAnalysisSettings : AnalysisSettings<TGeneSettings, TSampleSettings>
        where TGeneSettings : GeneSettings, new()
        where TSampleSettings : SampleSettings, new()
        where TDataContainer : AnalysisDataContainer<TDataSource>
        where TCalculationManager :        DataModelCalculationManager<TDataModel, TDataSource, TAnalysisSettings, TGeneSettings, TSampleSettings>
    {
        #region Fields

        /// <summary>
        /// The field is static inside a generic class, so each closed constructed builder type gets
        /// its own logger, named after that full generic type.
        /// </summary>
        private static readonly ILog log = LogManager.GetLogger(typeof(AnalysisDataModelBuilder<TDataModel, TDataSource, TAnalysisSettings, TGeneSettings, TSampleSettings, TDataContainer, TCalculationManager>));

        /// <summary>
        /// Used only as the prefix of the log messages, so concurrent analyses can be told apart in
        /// the log.
        /// </summary>
        private readonly string analysisName;
        /// <summary>
        /// Builder, updater and guard tasks are created together by one of the Build methods and
        /// are only non-null as a set. Dispose relies on that when it checks all three before
        /// waiting on them.
        /// </summary>
        private Task builderTask;
        /// <summary>
        /// The same token is passed to all three tasks, so one Cancel in Dispose reaches every
        /// stage that has not started yet.
        /// </summary>
        private CancellationTokenSource cancelationTokenSource;
        /// <summary>
        /// Assigned only after the build tasks are already queued, so it can still be null when the
        /// updater continuation runs.
        /// </summary>
        private TCalculationManager dataModelCalculationManager;
        private Task exceptionGuardTask;
        private Task updaterTask;
        /// <summary>
        /// Set once and never reset, which makes each builder instance single-use.
        /// </summary>
        private bool wasDataModelBuilt;

        #endregion

        #region Abstract members

        /// <summary>
        /// Deserializes analysis data container from the loaded experiment file data.
        /// </summary>
        /// <param name="serializedModuleData">Loaded analysis module data.</param>
        /// <returns>Analysis data container.</returns>
        public abstract TDataContainer ExtractSerializedData(ModuleData serializedModuleData);

        /// <summary>
        /// Creates the data model calculation manager based on the current data model.
        /// </summary>
        /// <returns>Data model calculation manager instance.</returns>
        protected abstract TCalculationManager CreateCalculationManager();

        /// <summary>
        /// Extracts the analysis data needed for the data model creation from the domain model.
        /// </summary>
        /// <returns>Analysis data container.</returns>
        protected abstract TDataContainer ExtractData();

        /// <summary>
        /// Extracts the analysis data needed for the data model update from the domain model.
        /// </summary>
        /// <param name="meltingStepNumber">Melting step number.</param>
        /// <returns>Analysis data container.</returns>
        protected abstract TDataContainer ExtractDomainModelData(int? meltingStepNumber);

        #endregion

        #region Properties and Indexers

        /// <summary>
        /// Gets the name of the analysis.
        /// </summary>
        protected string AnalysisName
        {
            get
            {
                return analysisName;
            }
        }

        /// <summary>
        /// Gets the calculation manager.
        /// </summary>
        protected TCalculationManager DataModelCalculationManager
        {
            get
            {
                // Null until BuildDataModelAsync has created it, and null again after Dispose.
                return dataModelCalculationManager;
            }
        }

        /// <summary>
        /// Gets value indicating whether a data model was built using this builder.
        /// </summary>
        protected bool WasDataModelBuilt
        {
            get
            {
                return wasDataModelBuilt;
            }
        }

        #endregion

        #region Events

        /// <summary>
        /// Occurs when building or updating the data model fails.
        /// </summary>
        public event EventHandler<EventArgs<Exception>> DataBuildingError;

        #endregion

        #region C'tor

        /// <summary>
        /// Initializes a new instance of the <see cref="AnalysisDataModelBuilder{TDataModel,TDataSource,TAnalysisSettings,TGeneSettings,TSampleSettings,TDataContainer,TCalculationManager}"/> class.
        /// </summary>
        /// <param name="domainModelContainer">The domain model container.</param>
        /// <param name="analyticalViewsControllerBase">Analytical views controller base</param>
        /// <param name="dirtyStateManager">The dirty state manager.</param>
        /// <param name="globalConfigurationService">The global configuration service.</param>
        /// <param name="analysisName">Name of the analysis (used for the logging purposes)</param>
        protected AnalysisDataModelBuilder(DomainModelContainer domainModelContainer,
                                           AnalyticalViewsControllerBase analyticalViewsControllerBase,
                                           IDirtyStateManager dirtyStateManager,
                                           IGlobalConfigurationService globalConfigurationService,
                                           string analysisName)
            : base(domainModelContainer,
                   analyticalViewsControllerBase,
                   dirtyStateManager,
                   globalConfigurationService)
        {
            // PlateSize comes from the base constructor, so this check runs before analysisName is
            // validated. A call with no plate size and a null name therefore throws
            // InvalidOperationException, not ArgumentNullException.
            if (PlateSize == null)
            {
                throw new InvalidOperationException("For analysis, plate size has to be specified.");
            }

            if (analysisName == null)
            {
                throw new ArgumentNullException("analysisName");
            }

            this.analysisName = analysisName;
        }

        #endregion

        #region Virtual methods

        /// <summary>
        /// Builds the <see cref="AnalysisDataModel"/> asynchronously.
        /// </summary>
        /// <param name="serializedModuleData">Serialized module data from the loaded experiment file.</param>
        public virtual void BuildDataModelAsync(ModuleData serializedModuleData)
        {
            // The flag is set before either build path runs, so even a build that throws still
            // blocks a second call.
            if (wasDataModelBuilt)
            {
                throw new InvalidOperationException("DataModelBuilder can be used only once to create DataModel using the BuildDataModelAsync.");
            }

            wasDataModelBuilt = true;

            // A null or empty module data object is treated as a new analysis rather than as an
            // error.
            if (serializedModuleData != null && serializedModuleData.IsEmpty == false)
            {
                //load serialized analysis
                BuildLoadedDataModelAsync(serializedModuleData);
            }
            else
            {
                //create new analysis
                BuildNewDataModelAsync();
            }

            // The manager is created after the tasks are scheduled. This is why both updater
            // continuations check DataModelCalculationManager for null before initializing it.
            dataModelCalculationManager = CreateCalculationManager();
            dataModelCalculationManager.IsExperimentThirdParty = DomainModelContainer.IsThirdParty;
        }

        /// <summary>
        /// Updates the analysis data model with the new data.
        /// </summary>
        /// <param name="dataContainer">Container with the new data.</param>
        public virtual void UpdateDataModel(TDataContainer dataContainer)
        {
            // Change notifications are switched off during the bulk add, so listeners see the new
            // rows as one change instead of one event per item.
            DataModel.DataSource.RaiseListChangedEvents = false;
            // Entries are appended; rows already in the data source are not cleared or replaced.
            foreach (TDataSource source in dataContainer.DataSource)
            {
                DataModel.DataSource.Add(source);
            }
            DataModel.DataSource.RaiseListChangedEvents = true;

            DataModel.HasMeasuredData = dataContainer.HasMeasuredData;

            // Computed after the rows are added, from the melting step number already held by the
            // model.
            DataModel.MeltingPointsToLeaveOutCount = Experiment.GetMeltingPointsToLeaveOut(DataModel.MeltingStepNumber);
        }

        /// <summary>
        /// Builds the new analysis data model asynchronously.
        /// </summary>
        protected virtual void BuildNewDataModelAsync()
        {
            log.DebugFormat(CultureInfo.CurrentCulture,
                            "{0} - Starting building new analysis data model.",
                            new object[] { analysisName });

            // A fresh token source is made for each build; Dispose is the only place that cancels
            // and disposes it.
            cancelationTokenSource = new CancellationTokenSource();
            // TaskScheduler.FromCurrentSynchronizationContext throws InvalidOperationException
            // when the calling thread has no synchronization context. This method must therefore
            // be called from a thread that has one, typically the UI thread, and the continuations
            // are marshalled back to it.
            TaskScheduler uiScheduler = TaskScheduler.FromCurrentSynchronizationContext();
            // Captured here and reapplied inside the task, so ExtractData formats and parses with
            // the caller's culture instead of whatever culture the pool thread carries.
            CultureInfo callingThreadCulture = Thread.CurrentThread.CurrentCulture;

            // Marks the model as initializing before any background work starts, so the new state
            // is visible while extraction is in progress.
            DataModel.StartInitialization(DataModelInitializationType.New);

            // Written by the builder task and read by the updater continuation. The continuation
            // only starts after the builder has finished, so it never sees the value before the
            // assignment.
            TDataContainer extractedDataContainer = default(TDataContainer);
            // Created cold rather than started, so both continuations are attached before any work
            // can run.
            builderTask = new Task(() =>
                                       {
                                           log.DebugFormat(CultureInfo.CurrentCulture,
                                                           "{0} - Analysis data model building task running.",
                                                           new object[] { analysisName });

                                           Thread.CurrentThread.CurrentCulture = callingThreadCulture;
                                           extractedDataContainer = ExtractData();
                                       }, cancelationTokenSource.Token);

            // Runs on the captured UI scheduler. If the token is cancelled first, the continuation
            // is cancelled and neither branch executes. A cancelled builder also matches neither
            // branch.
            updaterTask = builderTask.ContinueWith(task =>
                {
                    if (task.Status == TaskStatus.Faulted)
                    {
                        // The builder runs a single delegate, so a faulted builder carries exactly
                        // one inner exception.
                        Exception exception = task.Exception.InnerExceptions.Single();
                        log.Error(string.Format(CultureInfo.CurrentCulture, "{0} - Analysis data model building task ended in faulted state.", new object[] { analysisName }), exception);
                        OnDataBuildingError(new EventArgs<Exception>(exception));
                    }
                    else if (task.Status == TaskStatus.RanToCompletion)
                    {
                        log.DebugFormat(CultureInfo.CurrentCulture,
                                        "{0} - Analysis building task completed.",
                                        new object[] { analysisName });

                        // Runs on the UI scheduler, so the data source is changed on the thread
                        // that owns the bound views.
                        UpdateDataModel(extractedDataContainer);
                        if (DataModelCalculationManager != null)
                        {
                            DataModelCalculationManager.Initialize();
                        }
                    }
                }, cancelationTokenSource.Token, TaskContinuationOptions.None, uiScheduler);

            // Catches exceptions thrown by UpdateDataModel or Initialize inside the updater.
            // Without it those exceptions would stay unobserved on the updater task and never
            // reach DataBuildingError.
            exceptionGuardTask = updaterTask.ContinueWith(task =>
                {
                    if (task.Status == TaskStatus.Faulted)
                    {
                        Exception exception = task.Exception.InnerExceptions.Single();
                        log.Error(string.Format(CultureInfo.CurrentCulture, "{0} - Analysis data model updater task ended in faulted state.", new object[] { analysisName }), exception);
                        OnDataBuildingError(new EventArgs<Exception>(exception));
                    }
                }, cancelationTokenSource.Token, TaskContinuationOptions.None, uiScheduler);

            // Started only after the full continuation chain exists, so a fast extraction cannot
            // finish before its continuation is registered.
            builderTask.Start();
        }

        /// <summary>
        /// Builds the loaded analysis data model.
        /// </summary>
        protected virtual void BuildLoadedDataModelAsync(ModuleData serializedModuleData)
        {
            // BuildDataModelAsync already filters out null, so this only guards direct calls from
            // derived classes.
            if (serializedModuleData == null)
            {
                throw new ArgumentNullException("serializedModuleData");
            }

            log.DebugFormat(CultureInfo.CurrentCulture,
                            "{0} - Starting building analysis data model from serialized data.",
                            new object[] { analysisName });

            cancelationTokenSource = new CancellationTokenSource();
            TaskScheduler uiScheduler = TaskScheduler.FromCurrentSynchronizationContext();
            CultureInfo callingThreadCulture = Thread.CurrentThread.CurrentCulture;

            // Same sequence as BuildNewDataModelAsync, except that the model is marked as loading
            // and the container comes from ExtractSerializedData.
            DataModel.StartInitialization(DataModelInitializationType.Load);

            TDataContainer extractedDataContainer = default(TDataContainer);
            builderTask = new Task(() =>
                                       {
                                           log.DebugFormat(CultureInfo.CurrentCulture,
                                                           "{0} - Analysis data model building task running.",
                                                           new object[] { analysisName });

                                           Thread.CurrentThread.CurrentCulture = callingThreadCulture;
                                           // Deserialization runs on the pool thread under the
                                           // caller's culture, as in the new-model path.
                                           extractedDataContainer = ExtractSerializedData(serializedModuleData);
                                       }, cancelationTokenSource.Token);

            updaterTask = builderTask.ContinueWith(task =>
                {
                    if (task.Status == TaskStatus.Faulted)
                    {
                        Exception exception = task.Exception.InnerExceptions.Single();
                        log.Error(string.Format(CultureInfo.CurrentCulture, "{0} - Analysis data model building task ended in faulted state.", new object[] { analysisName }), exception);
                        OnDataBuildingError(new EventArgs<Exception>(exception));
                    }
                    else if (task.Status == TaskStatus.RanToCompletion)
                    {
                        log.DebugFormat(CultureInfo.CurrentCulture,
                                        "{0} - Analysis building task completed.",
                                        new object[] { analysisName });

                        UpdateDataModel(extractedDataContainer);
                        if (DataModelCalculationManager != null)
                        {
                            // When the domain model has new calculated values, the full Initialize
                            // runs. Otherwise InitializeLoaded runs, presumably to keep the values
                            // loaded with the file.
                            if (DomainModelContainer.HasNewCalculatedValues)
                            {
                                DataModelCalculationManager.Initialize();
                            }
                            else
                            {
                                DataModelCalculationManager.InitializeLoaded();
                            }
                        }
                    }
                }, cancelationTokenSource.Token, TaskContinuationOptions.None, uiScheduler);

            exceptionGuardTask = updaterTask.ContinueWith(task =>
                {
                    if (task.Status == TaskStatus.Faulted)
                    {
                        Exception exception = task.Exception.InnerExceptions.Single();
                        log.Error(string.Format(CultureInfo.CurrentCulture, "{0} - Analysis data model updater task ended in faulted state.", new object[] { analysisName }), exception);
                        OnDataBuildingError(new EventArgs<Exception>(exception));
                    }
                }, cancelationTokenSource.Token, TaskContinuationOptions.None, uiScheduler);

            // Starts the builder only after both continuations are attached.
            builderTask.Start();
        }

        /// <summary>
        /// Releases unmanaged and - optionally - managed resources
        /// </summary>
        /// <param name="disposing">
        /// <c>true</c> to release both managed and unmanaged resources; <c>false</c> to release only unmanaged resources.
        /// </param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // All three tasks exist only if a build was started, so an unused builder skips
                // straight to disposing the calculation manager.
                if (builderTask != null && updaterTask != null && exceptionGuardTask != null)
                {
                    // Cancelling first moves pending continuations to Canceled instead of letting
                    // them run. A running extraction does not check the token, so the wait below
                    // still blocks until it returns.
                    cancelationTokenSource.Cancel();

                    try
                    {
                        // Waiting on cancelled tasks throws an AggregateException containing
                        // TaskCanceledException. Those are expected here, and only other
                        // exceptions are logged.
                        Task.WaitAll(builderTask, updaterTask);
                    }
                    catch (AggregateException e)
                    {
                        foreach (Exception ex in e.Flatten().InnerExceptions)
                        {
                            if (!(ex is TaskCanceledException))
                            {
                                log.Warn(string.Format(CultureInfo.CurrentCulture,
                                                       "{0} - Exception found in data builder/updater task during disposal.",
                                                       new object[] {analysisName}), ex);
                            }
                        }
                    }

                    try
                    {
                        // The guard is waited on separately. A cancelled guard is the normal
                        // outcome once the token has been cancelled.
                        exceptionGuardTask.Wait();
                    }
                    catch (AggregateException e)
                    {
                        foreach (Exception ex in e.Flatten().InnerExceptions)
                        {
                            if (!(ex is TaskCanceledException))
                            {
                                // we should never get here
                                throw ex;
                            }
                        }
                    }

                    // Task.Dispose throws on a task that has not completed, so the tasks can only
                    // be released after the waits above. They are then nulled so a second Dispose
                    // skips this block.
                    cancelationTokenSource.Dispose();
                    cancelationTokenSource = null;

                    builderTask.Dispose();
                    builderTask = null;

                    updaterTask.Dispose();
                    updaterTask = null;

                    exceptionGuardTask.Dispose();
                    exceptionGuardTask = null;
                }

                // Disposed even when no tasks were created, for example when a derived build path
                // created the manager itself.
                if (dataModelCalculationManager != null)
                {
                    dataModelCalculationManager.Dispose();
                    dataModelCalculationManager = null;
                }
            }

            // The base class releases its own resources after this class has stopped all
            // background work.
            base.Dispose(disposing);
        }

        #endregion

        #region Event raising

        /// <summary>
        /// Raises the <see cref="DataBuildingError"/> event.
        /// </summary>
        protected void OnDataBuildingError(EventArgs<Exception> eventArgs)
        {
            // With no subscribers, the error has already been logged by the caller and is not
            // raised anywhere else.
            if (DataBuildingError != null)
            {
                DataBuildingError(this, eventArgs);
            }
        }

        #endregion        
    }
}
