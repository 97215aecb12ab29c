namespace Telvimex.LC120.Analysis.BatchExporter
{
	#region Namespace Declarations

	using System;
	using System.Collections.Generic;
	using System.Collections.ObjectModel;
	using System.Data;
	using System.Globalization;
	using System.IO;
	using System.Linq;
	using System.Security;
	using System.Text;
	using System.Threading;
	using System.Threading.Tasks;

	using log4net;

	using Microsoft.Practices.ObjectBuilder;

	using Telvimex.LC120.Analysis.BatchExporter.Helpers;
	using Telvimex.LC120.Analysis.BatchExporter.Interface;
	using Telvimex.LC120.Analysis.Interface.Services;
	using Telvimex.LC120.Core;
	using Telvimex.LC120.Infrastructure.Interface;
	using Telvimex.LC120.Infrastructure.Interface.BusinessEntities;
	using Telvimex.LC120.Infrastructure.Interface.DomainModel;
	using Telvimex.LC120.Infrastructure.Interface.Exceptions;
	using Telvimex.LC120.Infrastructure.Interface.FileConversion;
	using Telvimex.LC120.Infrastructure.Interface.Services;
	using Telvimex.LC120.Analysis.BatchExporter.Properties;
	using Microsoft.Practices.CompositeUI;
	
	using Telvimex.LC120.Analysis.Interface;
    using Telvimex.LC120.Analysis.BatchExporter.DataModel;
    using Telvimex.LC120.Analysis.BatchExporter.Views.BatchExportWizard;
    using Telvimex.LC120.Analysis.BatchExporter.LocalizedTexts;


	#endregion
	
	/// <summary>
	/// Presenter for the batch export Wizard.
	/// </summary>
	public class BatchExportWizardPresenter : Presenter<IBatchExportWizard>
	{
		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="BatchExportWizardPresenter"/> class.
		/// </summary>
		/// <param name="shellInformationProviderService">Shell information provider service.</param>
		/// <param name="fileHandlerService">File handler service.</param>
		/// <param name="windowsProviderService">Windows provider service.</param>
		/// <param name="globalConfigurationService">Global configuration service.</param>
		[InjectionConstructor]
		public BatchExportWizardPresenter([ServiceDependency] IShellInformationProviderService shellInformationProviderService, [ServiceDependency] IFileHandlerService fileHandlerService, [ServiceDependency] IWindowsProviderService windowsProviderService, [ServiceDependency] IGlobalConfigurationService globalConfigurationService)
		{
			if (shellInformationProviderService == null)
			{
				throw new ArgumentNullException("shellInformationProviderService");
			}

			if (fileHandlerService == null)
			{
				throw new ArgumentNullException("fileHandlerService");
			}

			if (windowsProviderService == null)
			{
				throw new ArgumentNullException("windowsProviderService");
			}

			if (globalConfigurationService == null)
			{
				throw new ArgumentNullException("globalConfigurationService");
			}

			this.shellInformationProviderService = shellInformationProviderService;
			this.fileHandlerService = fileHandlerService;
			this.windowsProviderService = windowsProviderService;
			this.globalConfigurationService = globalConfigurationService;
		}

		#endregion

		#region DomainModel interaction

		/// <summary>
		/// Mapping resolver that rejects dyes which are no longer available.
		/// </summary>
		internal class RdmlMappingResolver : IRdmlMappingResolver
		{
			#region Implementation of IRdmlMappingResolver

			/// <summary>
			/// Resolves the dye id that was stored in the DomainModel to the corresponding dye currently available.
			/// </summary>
			/// <param name="storedDyeId">The dye id that was stored in the DomainModel.</param>
			/// <param name="availableDyes">The list of all currently available dyes.</param>
			/// <returns>Never returns; a <see cref="DyeMappingResolverException"/> is always thrown.</returns>
			public DimCategory ResolveDyeId(string storedDyeId, ReadOnlyCollection<DimCategory> availableDyes)
			{
				// Any stored dye id makes loading fail with DyeMappingResolverException, so a file
				// whose data model references dyes is rejected rather than remapped; LoadFile
				// turns this into a dye mapping error entry.
				throw new DyeMappingResolverException();
			}

			#endregion
		}

		#endregion
		
		#region Non Public Methods

		#region Initializing Page

		/// <summary>
        /// Switches the export wizard to the initializing state.
		/// </summary>
		private void GoToInitialization()
		{
            // Entry to Initializing is allowed from ReadyToExport or repeated Initializing;
            // re-entering it during loading or exporting throws.
            if (this.state != State.ReadyToExport && this.state != State.Initializing)
            {
                throw new InvalidOperationException("Transition to Initializing state is not possible in current state.");
            }

            this.state = State.Initializing;
			
		}
			
		/// <summary>
        /// Retreives registered analysis modules and initializes their analysis result types.
		/// </summary>
		private void InitializeAnalysisResultTypes()
		{
			// Result types from all modules implementing IBatchExportable are merged in
			// registration order; modules without batch export are skipped.
			List<IBatchResultType> supportedResultTypes = new List<IBatchResultType>();
            
            IEnumerable<IAnalysisModule> analysisModules = this.registrationService.GetRegisteredAnalysisModules();

            foreach (IAnalysisModule analysisModule in analysisModules)
	        {
                IBatchExportable analysisExporter = analysisModule as IBatchExportable;

	            if(analysisExporter != null)
	            {
                    supportedResultTypes.AddRange(analysisExporter.GetSupportedBatchResultTypes());               
	            }
	        }

            log.Info(string.Format(CultureInfo.CurrentCulture, "{0} batch exportable result types retrieved from registered analysis modules: {1}.", supportedResultTypes.Count, string.Join(", ", supportedResultTypes.Select(b => b.Name))));
			
			this.View.SetAnalysisResultTypes(supportedResultTypes);
		}

		#endregion

		#region Analysis loading

		/// <summary>
        /// Loads complete experiment from specified file.
		/// </summary>
        /// <param name="experimentFile">The experiment file to be loaded.</param>
        /// <param name="errorsList">List of errors encountered during the loading.</param>
        /// <param name="loadOnlyDefinition">Set to true if only the experiment configuration is relevant and no rawdata is needed.</param>
        private DomainModelContainer LoadFile(FileInfo experimentFile, IList<string> errorsList, bool loadOnlyDefinition)
		{
           log.DebugFormat(CultureInfo.CurrentCulture, "Loading experiment file\"{0}\".", experimentFile.FullName);
            
			DomainModelContainer experimentContainer = null;
			
			try
			{
                if (loadOnlyDefinition)
                {
                    // Analysis listing needs only the experiment definition, so raw data is not
                    // loaded here; export loads the full file.
                    experimentContainer = this.fileHandlerService.LoadDefinitionFromFile(experimentFile.FullName, new RdmlMappingResolver());
                }
                else
                {
                    experimentContainer = this.fileHandlerService.LoadFile(experimentFile.FullName, new RdmlMappingResolver(), true);
                }
                
                // Returns the container on success. Every handled exception type adds one message
                // to errorsList and falls through to return null, so callers must check for null.
                // Unlisted exception types propagate to the caller.
                return experimentContainer;
			}
			catch (DyeMappingResolverException ex)
			{
                HandleFileLoadingException(ex, BatchExportWizardResources.AnalysisLoadingDyeMappingErrorMessage, experimentFile.FullName, errorsList);       
			}
			catch (Ionic.Zip.ZipException ex)
			{
				HandleFileLoadingException(ex, BatchExportWizardResources.AnalaysisLoadingExtractError, experimentFile.FullName, errorsList);
			}
			catch (IOException ex)
			{
				HandleFileLoadingException(ex, BatchExportWizardResources.AnalysisLoadingGeneralErrorMessage, experimentFile.FullName, errorsList);
			}
			catch (ArgumentException ex)
			{
				HandleFileLoadingException(ex, BatchExportWizardResources.AnalysisLoadingGeneralErrorMessage, experimentFile.FullName, errorsList);
			}
			catch (InvalidOperationException ex)
			{
				HandleFileLoadingException(ex, BatchExportWizardResources.AnalysisLoadingGeneralErrorMessage, experimentFile.FullName, errorsList);
			}
			catch (UnauthorizedAccessException ex)
			{
				HandleFileLoadingException(ex, BatchExportWizardResources.AnalysisLoadingGeneralErrorMessage, experimentFile.FullName, errorsList);
			}
			catch (SecurityException ex)
			{
				HandleFileLoadingException(ex, BatchExportWizardResources.AnalysisLoadingSecurityException, experimentFile.FullName, errorsList);  
			}
			catch (NotSupportedException ex)
			{
				HandleFileLoadingException(ex, BatchExportWizardResources.AnalysisLoadingVersionErrorMessage, experimentFile.FullName, errorsList);
			}
			catch (InvalidHashKeyException ex)
			{
				HandleFileLoadingException(ex, BatchExportWizardResources.AnalysisLoadingHashKeyErrorMessage, experimentFile.FullName, errorsList);
			}
			catch (FileConversionException ex)
			{
				HandleFileLoadingException(ex, BatchExportWizardResources.AnalysisLoadingConversionErrorMessage, experimentFile.FullName, errorsList);
			}
            
			return null;
		}			

		private void HandleFileLoadingException(Exception exception, string message, string filePath, IList<string> errorsList)
		{
			errorsList.Add(message);
			
			// The same log text is written for every exception type passed in, whatever the
			// message shown to the user says.
			log.Error(string.Format(CultureInfo.CurrentCulture, "Experiment file \"{0}\" contains unsupported dyes.", filePath), exception);
		}			

        /// <summary>
        /// Appends the analysis loading error to the aggregated loading error.
        /// </summary>
        /// <param name="aggregatedErrorBuilder">String builder to which the error will be appended.</param>
        /// <param name="experimentFilePath">Path of the file in which the loading errors occured.</param>
        /// <param name="errors">Encountered loading errors.</param>
        private void AppendAnalysisLoadingError(StringBuilder aggregatedErrorBuilder, string experimentFilePath, IEnumerable<string> errors)
        {
            // Files with no errors add nothing, so a run without errors leaves the builder empty
            // and callers use Length greater than zero to decide whether to show a warning.
            if(errors != null && errors.Count() > 0)
            {
                // The heading is written only once, before the first file's errors.
                if(aggregatedErrorBuilder.Length == 0)
                {
                    aggregatedErrorBuilder.AppendLine(BatchExportWizardResources.AnalysisLoadingErrorMessage);
                    aggregatedErrorBuilder.AppendLine();
                }

                aggregatedErrorBuilder.AppendFormat(CultureInfo.CurrentCulture, "{0}:{1}", experimentFilePath, Environment.NewLine);

                foreach (string error in errors)
                {
                    aggregatedErrorBuilder.AppendLine(error);
                }   

                aggregatedErrorBuilder.AppendLine();
            }
        }

        /// <summary>
        /// Finished the analysis loading.
        /// </summary>
        private void FinishLoadingAnalysis()
        {
            // Only a running load may finish; this also guards against the continuation running
            // twice.
            if(this.state != State.LoadingAnalysis)
            {
                throw new InvalidOperationException("Transition to ReadyToExport state is not possible in current state.");
            }

            this.View.FinishProgress();

            this.state = State.ReadyToExport;

            this.View.IsExportPageReadOnly = false;   
        }

        /// <summary>
        /// Gets the analysis of the given experiment.
        /// </summary>
        /// <param name="experimentFile">The experiment file of which the analysis will be loaded.</param>
        /// <param name="errorsList">List of errors encountered during the loading.</param>
        /// <param name="currentResultType">Result type which is used.</param>
        /// <returns>Sequence of analysis.</returns>
        private IEnumerable<AnalysisBatchInformation> GetExperimentAnalysis(FileInfo experimentFile, IList<string> errorsList, IBatchResultType currentResultType)
        {
            IEnumerable<AnalysisBatchInformation> analysis = null;
            
            log.InfoFormat(CultureInfo.CurrentCulture, "Getting analysis from experiment \"{0}\"...", experimentFile.FullName);

            log.DebugFormat(CultureInfo.CurrentCulture, "Loading experiment file\"{0}\".", experimentFile.FullName);

            DomainModelContainer experimentContainer = this.LoadFile(experimentFile, errorsList, true);

            if(experimentContainer != null)
            {
             
                // Only first experiment from each file is analyzed. Experiment file is supposed to contain only one experiment.
                string experimentId = experimentContainer.DimStudy.DimProject.SelectMany(p => p.DimExperiment).First().ExperimentId;

                log.DebugFormat(CultureInfo.CurrentCulture, "Getting analysis information from analysis extension in experiment \"{0}\" in file\"{1}\".", experimentId, experimentFile.FullName);

                IEnumerable<DimAnalysis> analysisInstances = this.analysisInformationProvider.GetAnalysisInstances(experimentContainer, experimentId, errorsList);

                if(analysisInstances != null)
                {
                    // Keeps only analyses belonging to the selected result type's module, marks
                    // them all included by default, and sorts by name within the file. ToArray
                    // materializes the result so later counts do not re-run the query.
                    analysis = analysisInstances
                               .Where(a => a.Type == currentResultType.ModuleId)
                               .Select(a => new AnalysisBatchInformation { Included = true, AnalysisModuleId = a.Type, AnalysisName = a.Name, AnalysisId = a.ID, ExperimentFileInfo = experimentFile })
                               .OrderBy(a => a.AnalysisName)
                               .ToArray();
                }

                log.DebugFormat(CultureInfo.CurrentCulture, "Getting analysis from experiment \"{0}\" finished with {1} results.", experimentFile.FullName, analysis == null ? 0 : analysis.Count());
            }

            // Null when the file failed to load or no analysis instances came back; callers treat
            // null as no analyses.
            return analysis;
        }

        /// <summary>
        /// Gets analysis in the given experiment files.
        /// </summary>
        /// <param name="experimentFiles">The experiment files of which the analysis will be loaded.</param>
        /// <param name="aggregatedError">Aggregated error throughout the loading process.</param>
        /// <param name="cancellationToken">Cancellation token of the task.</param>
        /// <param name="uiTaskScheduler">Task scheduler of the task.</param>
        /// <param name="currentResultType">The result type which is used.</param>
        /// <returns>Sequence of analysis.</returns>
        private IEnumerable<AnalysisBatchInformation> GetExperimentsAnalysis(IEnumerable<FileInfo> experimentFiles, StringBuilder aggregatedError, CancellationToken cancellationToken, TaskScheduler uiTaskScheduler, IBatchResultType currentResultType)
        {
            List<AnalysisBatchInformation> analysisInformation = new List<AnalysisBatchInformation>();

            for(int i = 0; i < experimentFiles.Count(); i++)
            {
                // Cancellation is checked once per file, so a file already being loaded finishes
                // before the task stops.
                cancellationToken.ThrowIfCancellationRequested();
                
                // Re-enumerates the file sequence on every pass, so a file list of n items costs
                // about n squared enumerations; the loop count on the line above is re-evaluated
                // the same way.
                FileInfo experimentFile = experimentFiles.Skip(i).First();

                List<string> loadingErrors = new List<string>();

                IEnumerable<AnalysisBatchInformation> analysisFromOneFile = this.GetExperimentAnalysis(experimentFile, loadingErrors, currentResultType);

                if(analysisFromOneFile != null)
                {
                    analysisInformation.AddRange(analysisFromOneFile);
                }
                
                this.AppendAnalysisLoadingError(aggregatedError, experimentFile.FullName, loadingErrors);

                // The lambda captures the loop variable i, so the progress value shown is whatever
                // i holds when the UI task runs, not necessarily the index at scheduling time. The
                // view's progress was initialized with the file count, so values stay between 0
                // and count.
                Task.Factory.StartNew(() => { this.View.UpdateProgress(i, BatchExportWizardResources.AnalysisLoadingProgressDescriptionFormat); }, this.analysisLoadingCancelationSource.Token, TaskCreationOptions.None, uiTaskScheduler);
            }

            return analysisInformation;
        }

        /// <summary>
        /// Starts loading analysis from selected experiment files.
        /// </summary>
        private void StartLoadingAnalysis()
        {
            log.Info("Starting loading analysis from selected experiments.");
            
            // Loading may start only from Initializing, so the initialization page must have been
            // shown first.
            if(this.state != State.Initializing)
            {
                throw new InvalidOperationException("Transition to LoadingAnalysis state is not possible in current state.");
            }

            this.state = State.LoadingAnalysis;

            IBatchResultType currentResultType = this.View.SelectedBatchResultType;

            IEnumerable<FileInfo> experimentFiles = this.View.FilesToExport;

            this.View.IsExportPageReadOnly = true;
            // The previous list is cleared before loading, so a failed or cancelled load never
            // shows analyses from an earlier file selection.
            this.View.AnalysisBatchInformationList = Enumerable.Empty<AnalysisBatchInformation>();
            this.View.InitializeProgress(experimentFiles.Count(), BatchExportWizardResources.AnalysisLoadingProgressDescriptionFormat);

            this.analysisLoadingCancelationSource = new CancellationTokenSource();

            CancellationToken cancellationToken = this.analysisLoadingCancelationSource.Token;

            StringBuilder aggregatedError = new StringBuilder();

            // Must be captured on the UI thread; it is later used to marshal progress and
            // completion back to that thread.
            TaskScheduler uiTaskScheduler = TaskScheduler.FromCurrentSynchronizationContext();

            CultureInfo currentCulture = Thread.CurrentThread.CurrentCulture;

            Task.Factory
                .StartNew(
                        () =>
                        {
                            log.Debug("Analysis loading task running.");
                            
                            // Pool threads do not inherit the UI thread's culture, so it is copied
                            // in to keep formatting in messages and the data table consistent with
                            // the UI.
                            Thread.CurrentThread.CurrentCulture = currentCulture;
                            
                            IEnumerable<AnalysisBatchInformation> analysisBatchInformation = this.GetExperimentsAnalysis(experimentFiles, aggregatedError, cancellationToken, uiTaskScheduler, currentResultType);
                            
                            log.DebugFormat(CultureInfo.CurrentCulture, "Analysis loading task finished and returning {0} analysis.", analysisBatchInformation == null ? 0 : analysisBatchInformation.Count());

                            return analysisBatchInformation;
                        }, 
                        this.analysisLoadingCancelationSource.Token)
                .ContinueWith(
                        analysisLoadingTask =>
                        {
                            // A cancelled task matches neither branch, so the state stays
                            // LoadingAnalysis and the view is not reset. Because the continuation
                            // is registered with the same token, cancelling may prevent it from
                            // running at all.
                            if(analysisLoadingTask.Status == TaskStatus.Faulted)
                            {
                               log.Debug("Analysis loading task finished in Faulted state.");
                                
                               // The state is reset before the error is shown so the page is
                               // usable again even if error handling throws.
                               this.FinishLoadingAnalysis();

                               this.View.HandleExceptionOnUI(analysisLoadingTask.Exception, BatchExportWizardResources.AnalysisLoadingExceptionMessage);
                            }
                            else if(analysisLoadingTask.Status == TaskStatus.RanToCompletion)
                            {
                                log.Debug("Analysis loading task finished in RanToCompletion state.");
                                
                                log.InfoFormat(CultureInfo.CurrentCulture, "Analysis loading finished, showing \"{0}\" analysis: {1}.", analysisLoadingTask.Result == null ? 0 : analysisLoadingTask.Result.Count(), analysisLoadingTask.Result == null ? string.Empty : string.Join(",", analysisLoadingTask.Result.Select(a => a.Description)));

                                this.View.AnalysisBatchInformationList = analysisLoadingTask.Result;

                                // Per-file loading errors are non-critical; the analyses that
                                // loaded are shown and the errors are reported as one warning.
                                if(aggregatedError.Length > 0)
                                {
                                    log.ErrorFormat(CultureInfo.CurrentCulture, "There was a non critical error during the analysis loading: \"{0}\".", aggregatedError.ToString());
                                    this.windowsProviderService.ShowWarning(aggregatedError.ToString(), BatchExportWizardResources.GenericWarningCaption);
                                }

                                this.FinishLoadingAnalysis();
                            }
                        },
                        this.analysisLoadingCancelationSource.Token,
                        TaskContinuationOptions.None,
                        uiTaskScheduler);          
        }

        #endregion

        #region Export Page

        /// <summary>
        /// Appends the analysis export error to the aggregated export error.
        /// </summary>
        /// <param name="aggregatedErrorBuilder">String builder to which the error will be appended.</param>
        /// <param name="experimentFilePath">Path of the file in which the export errors occured.</param>
        /// <param name="errors">Encountered export errors.</param>
        private void AppendAnalysisExportError(StringBuilder aggregatedErrorBuilder, string experimentFilePath, IEnumerable<string> errors)
        {
            if(errors != null && errors.Count() > 0)
            {
                aggregatedErrorBuilder.AppendFormat(CultureInfo.CurrentCulture, "{0}:{1}", experimentFilePath, Environment.NewLine);

                foreach (string error in errors)
                {
                    aggregatedErrorBuilder.AppendLine(error);
                }   

                aggregatedErrorBuilder.AppendLine();
            }
        }

        /// <summary>
        /// Creates the definition of the export data table for the given analysis module and analysis type.
        /// </summary>
        /// <param name="resultType">Type of the results to be exported.</param>
        /// <param name="analysisModule">The analysis module implementing batch export.</param>
        /// <returns>Definition of the export data table.</returns>
        private DataTable CreateExportDataTableDefinition(IBatchResultType resultType, IBatchExportable analysisModule)
        {
            DataTable createdDataTable = null;
 
            // The table is created inside the dispose helper and also copied to createdDataTable
            // so it can be returned to the caller once the action finishes.
            DisposeHelper.SafePerformAction<DataTable>(
                                            (out DataTable dataTable) =>
                                                    {
                                                        createdDataTable = dataTable = new DataTable { Locale = CultureInfo.CurrentCulture };

                                                        foreach (KeyValuePair<string, string> columnDef in basicColumnDefinition)
                                                        {
                                                            DisposeHelper.SafePerformAction<DataColumn>((out DataColumn column) => { column = new DataColumn { ColumnName = columnDef.Key, Caption = columnDef.Value, DataType = typeof(string) }; createdDataTable.Columns.Add(column); });
                                                        }

                                                        // The basic string columns are added first; the
                                                        // module then appends its own columns for the result
                                                        // type.
                                                        analysisModule.UpdateResultTableDefinition(resultType, dataTable);
                                                    });

            return createdDataTable;
        }

        /// <summary>
        /// Exports analysis of the given batch result type.
        /// </summary>
        /// <param name="resultType">Type of the results to be exported.</param>
        /// <param name="analysisToExport">Analysis to be exported.</param>
        /// <param name="outputFile">File to which the analysis will be exported.</param>
        /// <param name="cancellationToken">Cancellation token of the task.</param>
        /// <param name="aggregatedErrorBuilder">String builder which can keep the non critical errors occured during the export.</param>
        /// <param name="uiTaskScheluder">Task scheduler of the task.</param>
        private void ExportAnalysis(IBatchResultType resultType, IEnumerable<AnalysisBatchInformation> analysisToExport, string outputFile, CancellationToken cancellationToken, StringBuilder aggregatedErrorBuilder, TaskScheduler uiTaskScheluder)
        {
            // Load analysis module and crate appropriate export table
            IBatchExportable exportableAnalysisModule = this.GetExportableAnalysisModule(resultType.ModuleId);
            DataTable analysisDataTable = this.CreateExportDataTableDefinition(resultType, exportableAnalysisModule);

            // analysis information need to be grouped to minimize number of file reads
            foreach (IGrouping<FileInfo, AnalysisBatchInformation> analysisFromOneFile in analysisToExport.GroupBy(a => a.ExperimentFileInfo))
            {
                List<string> exportErrors = new List<string>();

                // load experiment from a file
                DomainModelContainer experimentContainer = this.LoadFile(analysisFromOneFile.Key, exportErrors, false);
                if (experimentContainer != null)
                {
                    // only first experiment in an experiment file is exported
                    DimExperiment experiment = experimentContainer.DimStudy.DimProject.SelectMany(p => p.DimExperiment).First();
                    // An experiment without a plate exports an empty plate id.
                    string plateName = experiment.DimPlate == null ? string.Empty : experiment.DimPlate.PlateId;

                    // get analysis data from loaded experiment
                    Dictionary<Guid, ModuleData> analysisData = this.analysisInformationProvider.GetAnalysisData(experimentContainer, experiment.ExperimentId, analysisFromOneFile.Select(a => a.AnalysisId));
                    if (analysisData != null)
                    {
                        foreach (AnalysisBatchInformation analysisInformation in analysisFromOneFile)
                        {
                            // Cancellation is checked per analysis, after the file has loaded.
                            cancellationToken.ThrowIfCancellationRequested();

                            log.InfoFormat(CultureInfo.CurrentCulture, "Batch exporting analysis \"{0}\"(\"{1}\")", analysisInformation.AnalysisName, analysisFromOneFile.Key.FullName);

                            if (analysisData.ContainsKey(analysisInformation.AnalysisId))
                            {
                                // delegate export data table building to analysis modbule
                                int exportedRowsCount = exportableAnalysisModule.Export(experimentContainer, analysisInformation.AnalysisName, analysisData[analysisInformation.AnalysisId], resultType, analysisDataTable, this.globalConfigurationService, exportErrors);
                                log.InfoFormat(CultureInfo.CurrentCulture, "{0} data rows exported from analysis \"{1}\"(\"{2}\")", exportedRowsCount, analysisInformation.AnalysisName, analysisFromOneFile.Key.FullName);

                                // fill basic columns
                                for (int rowIndex = analysisDataTable.Rows.Count - exportedRowsCount; rowIndex < analysisDataTable.Rows.Count; rowIndex++)
                                {
                                    analysisDataTable.Rows[rowIndex][BasicExportColumnDefinitions.FileNameColumnId] = analysisFromOneFile.Key.Name;
                                    analysisDataTable.Rows[rowIndex][BasicExportColumnDefinitions.PlateIdColumnId] = plateName;
                                    analysisDataTable.Rows[rowIndex][BasicExportColumnDefinitions.AnalysisNameColumnId] = analysisInformation.AnalysisName;
                                }
                            }
                            else
                            {
                                log.ErrorFormat(CultureInfo.CurrentCulture, "No analysis data for analysis \"{0}\" were read from experiment file\"{1}\".", analysisInformation.AnalysisName, analysisFromOneFile.Key.FullName);
                                exportErrors.Add(string.Format(CultureInfo.CurrentCulture, BatchExportWizardResources.AnalysisDataMissingErrorMessageFormat, analysisInformation.AnalysisName));
                            }

                            // Every analysis in the group advances progress by exactly one,
                            // whether it exported rows or was reported missing.
                            this.ReportExportProgress(1, uiTaskScheluder);
                        }
                    }
                    else
                    {
                        log.ErrorFormat(CultureInfo.CurrentCulture, "No analysis module data were read from experiment file\"{0}\".", analysisFromOneFile.Key.FullName);
                        exportErrors.Add(BatchExportWizardResources.AnalysisDataLoadingErrorMessage);
                        // When no analysis data could be read, all analyses of this file are still
                        // counted as done so the progress bar reaches the total set at start.
                        this.ReportExportProgress(analysisFromOneFile.Count(), uiTaskScheluder);
                    }
                }
                else
                {
                    // The file failed to load; its analyses are counted as processed so progress
                    // still adds up to the number of included analyses.
                    this.ReportExportProgress(analysisFromOneFile.Count(), uiTaskScheluder);
                }

                this.AppendAnalysisExportError(aggregatedErrorBuilder, analysisFromOneFile.Key.FullName, exportErrors);
            }

            // export data table to a file
            string exportError = null;

            // Errors from writing the output file go into the same aggregated text as the per-file
            // errors, so the user sees them in the completion warning and not as a failed task.
            if (!ExportToTabDelimitedFile(analysisDataTable, outputFile, ref exportError))
            {
                aggregatedErrorBuilder.AppendLine(exportError);
            }        
        }

        /// <summary>
        /// Exports the given data table to the file as tab deliminited text file.
        /// </summary>
        /// <param name="dataTable">Data table to be exported.</param>
        /// <param name="outputFile">File to which the table will be exported.</param>
        /// <param name="error">Error message if the export was not successfull.</param>
        /// <returns>True if the export was successfull.</returns>
        private bool ExportToTabDelimitedFile(DataTable dataTable, string outputFile, ref string error)
        {
            try
            {
                ExportHelpers.ExportToTabDelimitedFile(dataTable, outputFile);

                return true;
            }
            catch (UnauthorizedAccessException ex)
            {
                log.ErrorFormat(string.Format(CultureInfo.CurrentCulture, "Error writing to file \"{0}\".", outputFile), ex);
                error = string.Format(CultureInfo.CurrentCulture, BatchExportWizardResources.OuputFileAccessDeniedErrorMessageFormat, outputFile);
            }
            catch (SecurityException ex)
            {
                log.ErrorFormat(string.Format(CultureInfo.CurrentCulture, "Error writing to file \"{0}\".", outputFile), ex);
                error = string.Format(CultureInfo.CurrentCulture, BatchExportWizardResources.OutputFileWriteErrorMessageFormat, outputFile);
            }
            catch (IOException ex)
            {
                log.ErrorFormat(string.Format(CultureInfo.CurrentCulture, "Error writing to file \"{0}\".", outputFile), ex);
                error = string.Format(CultureInfo.CurrentCulture, BatchExportWizardResources.OutputFileWriteErrorMessageFormat, outputFile);
            }
            catch (ArgumentException ex)
            {
                log.ErrorFormat(string.Format(CultureInfo.CurrentCulture, "Error writing to file \"{0}\".", outputFile), ex);
                error = string.Format(CultureInfo.CurrentCulture, BatchExportWizardResources.OutputFileWriteErrorMessageFormat, outputFile);
            }

            return false;
        }

        /// <summary>
        /// Finishes analysis exporting.
        /// </summary>
        private void FinishExportingAnalysis()
        {
            // Only a running export may finish.
            if(this.state != State.Exporting)
            {
                throw new InvalidOperationException("Transition to ReadyToExport state is not possible in current state.");
            }

            this.View.FinishProgress();
            this.state = State.ReadyToExport;

            //Cleaning the settings
            this.View.OutputFilePath = null;
            this.View.IsExportPageReadOnly = false;
        }

        /// <summary>
        /// Gets the batch exportable analysis module of the given name type.
        /// </summary>
        /// <param name="moduleId">Name of the analysis module type to be found.</param>
        /// <returns>Reference to the analysis module of the given type.</returns>
        private IBatchExportable GetExportableAnalysisModule(string moduleId)
        {
            IEnumerable<IAnalysisModule> analysisModules = this.registrationService.GetRegisteredAnalysisModules();
            
            // Single throws when no module, or more than one module, has this id. The cast throws
            // when the module does not implement IBatchExportable. Both failures fault the export
            // task.
            return  (IBatchExportable)analysisModules.Single(a => a.Id == moduleId); 
        }

        /// <summary>
        /// Reports the export progress increment to the view.
        /// </summary>
        /// <param name="progressIncrement">Progress increment to be reported.</param>
        /// <param name="uiTaskScheduler">Task scheduler of the task.</param>
        private void ReportExportProgress(int progressIncrement, TaskScheduler uiTaskScheduler)
        {
            // Reads the view's current progress on the UI thread and adds the increment there, so
            // increments posted from the worker accumulate in the order the UI scheduler runs
            // them. The task is tied to the loading token, not the exporting one, so cancelling an
            // export does not stop pending progress updates.
            Task.Factory.StartNew(() => { this.View.UpdateProgress(this.View.CurrentProgress + progressIncrement, BatchExportWizardResources.AnalysisExportProgressDescriptionFormat); }, this.analysisLoadingCancelationSource.Token, TaskCreationOptions.None, uiTaskScheduler);            
        }

        /// <summary>
        /// Starts analysis exporting.
        /// </summary>
        private void StartExporting()
        {
            // Export requires the loading phase to be complete.
            if(this.state != State.ReadyToExport)
            {
                throw new InvalidOperationException("Transition to Exporting state is not possible in current state.");
            }

            // An empty output path shows a warning and leaves the state at ReadyToExport, so the
            // user can set the path and try again.
            if(string.IsNullOrEmpty(this.View.OutputFilePath))
            {
                this.windowsProviderService.ShowWarning(BatchExportWizardResources.MissingOuputFileWarningText, BatchExportWizardResources.GenericWarningCaption);
                return;
            }

            log.InfoFormat("Starting batch exporting selected analysis in file \"{0}\".", this.View.OutputFilePath);

            this.state = State.Exporting;

            IBatchResultType currentResultType = this.View.SelectedBatchResultType;

            // The filter is deferred: it is evaluated again for the progress total, by the worker,
            // and for the success message. The included flags must not change while exporting or
            // these counts will differ.
            IEnumerable<AnalysisBatchInformation> analysisToExport = this.View.AnalysisBatchInformationList.Where(a => a.Included);

            string outputFile = this.View.OutputFilePath;

            this.View.IsExportPageReadOnly = true;
            this.View.InitializeProgress(analysisToExport.Count(), BatchExportWizardResources.AnalysisExportProgressDescriptionFormat);

            this.analysisExportingCancelationSource = new CancellationTokenSource();

            CancellationToken cancellationToken = this.analysisExportingCancelationSource.Token;

            StringBuilder aggregatedError = new StringBuilder();

            TaskScheduler uiTaskScheduler = TaskScheduler.FromCurrentSynchronizationContext();

            CultureInfo currentCulture = Thread.CurrentThread.CurrentCulture;

            Task.Factory
                .StartNew(
                        () =>
                        {
                            log.Debug("Analysis exporting task running.");
                            
                            // Copies the UI culture into the worker thread for the same reason as
                            // loading, since the table locale and messages use CurrentCulture.
                            Thread.CurrentThread.CurrentCulture = currentCulture;
                            
                            this.ExportAnalysis(currentResultType, analysisToExport, outputFile, cancellationToken, aggregatedError, uiTaskScheduler);
                            
                            log.Debug("Analysis exporting task finished.");
                        }, 
                        this.analysisExportingCancelationSource.Token)
                .ContinueWith(
                        analysisExportingTask =>
                        {
                            // A cancelled export matches no branch; the state stays Exporting and
                            // no message is shown.
                            if (analysisExportingTask.Status == TaskStatus.Faulted)
                            {
                                log.Debug("Analysis exporting task finished in Faulted state.");
                                
                                this.FinishExportingAnalysis();
                                
                                this.View.HandleExceptionOnUI(analysisExportingTask.Exception, BatchExportWizardResources.ExperimentExportExceptionMessage);
                            }
                            else if (analysisExportingTask.Status == TaskStatus.RanToCompletion)
                            {
                                log.Debug("Analysis exporting task finished in RanToCompletion state.");

                                if (aggregatedError.Length > 0)
                                {
                                    log.ErrorFormat(CultureInfo.CurrentCulture, "There was a non critical error during the analysis batch export: \"{0}\".", aggregatedError.ToString());
                                    // The resource format receives only the output file path as
                                    // its argument; the aggregated error text is appended after
                                    // formatting, so any braces in it are shown as written.
                                    this.windowsProviderService.ShowWarning(string.Format(CultureInfo.CurrentCulture, BatchExportWizardResources.BatchExportErrorFinishedMessageFormat, outputFile) + Environment.NewLine + Environment.NewLine + aggregatedError.ToString(), BatchExportWizardResources.BatchExportFinishedCaption);
                                }
                                else
                                {
                                    log.Info("Analysis batch export successfully finished.");
                                    this.windowsProviderService.ShowInformation(string.Format(CultureInfo.CurrentCulture, BatchExportWizardResources.BatchExportSuccessfullyFinishedMessageFormat, analysisToExport.Count(), outputFile), BatchExportWizardResources.BatchExportFinishedCaption);
                                }

                                this.FinishExportingAnalysis();
                            }
                        }, 
                        this.analysisExportingCancelationSource.Token, TaskContinuationOptions.None, uiTaskScheduler);
        }

        #endregion

		#endregion
		
		#region Public Methods

		/// <summary>
		/// Closes the containing view.
		/// </summary>
		public override void OnCloseView()
		{
            this.CloseView();
		}
		
        /// <summary>
        /// Retreives and remembers analysis and shell information providers and initializes the analysis result types dropdown.
        /// </summary>
		public override void OnViewReady()
        {
			base.OnViewReady();
			
			// The dashboard work item is looked up as a sibling under this work item's parent, so
			// the presenter must sit in a work item whose parent holds the dashboard.
			WorkItem root = this.WorkItem.Parent;

			//0B5D4600-F075-42C3-9E50-AE3DA3196744 is the GUID of the default dashboard workitem.
			WorkItem dashboardWorkitem = root.WorkItems.Get("0B5D4600-F075-42C3-9E50-AE3DA3196744");

			this.registrationService = dashboardWorkitem.Services.Get<IAnalysisModuleRegistration>();
					
			// Both services are required; without them no result types or analyses can be listed,
			// so the view fails to open.
			if(this.registrationService == null) 
            {
				throw new InvalidOperationException("Analysis module registration service has to be available for the batch export.");
			}

            this.analysisInformationProvider = dashboardWorkitem.Services.Get<IAnalysisInformationProvider>();

			if(this.analysisInformationProvider == null)
			{
				throw new InvalidOperationException("Analysis information provider service has to be available for the batch export.");
			}
                        
            this.InitializeAnalysisResultTypes();

            this.View.SetDefaultExperimentsDirectory(this.shellInformationProviderService.GetDefaultExperimentsDirectory());
        }

		/// <summary>
		/// Cancels any ongoing task and closes the dialog view.
		/// </summary>
		public void CancelClicked()
		{
		    // Only the running phase's token source is cancelled; the dialog closes at once
		    // without waiting for the task to stop.
		    if(this.state == State.LoadingAnalysis)
		    {
                log.Debug("Canceling analysis loading.");
                this.analysisLoadingCancelationSource.Cancel();
		    }
            else if(this.state == State.Exporting)
            {
                log.Debug("Canceling analysis exporting.");
                this.analysisExportingCancelationSource.Cancel();
            }

            log.Info("Closing the batch exporting wizard.");    
			this.View.CloseDialog();
		}			

		/// <summary>
		/// Cancels any ongoing task and closes the dialog view.
		/// </summary>
		public void DialogClosing()
        {
            if (this.state == State.LoadingAnalysis)
            {
                log.Debug("Canceling analysis loading.");
                this.analysisLoadingCancelationSource.Cancel();
            }
            else if (this.state == State.Exporting)
            {
                log.Debug("Canceling analysis exporting.");
                this.analysisExportingCancelationSource.Cancel();
            }

            log.Info("Closing the batch exporting wizard.");    
			this.View.CloseDialog();			
		}

        /// <summary>
        /// Starts the exporting of the analysis from the given experiment files.
        /// </summary>
        public void ExportInvoked()
        {
            this.StartExporting();
        }			

		/// <summary>
		/// Starts loading analysis from the files selected for export.
		/// Invoked when the experiment files page is ready for display.
		/// </summary>
		public void ExportPageDisplayed()
		{
            this.StartLoadingAnalysis();
		}

        /// <summary>
        /// Moves files from the file system browser to the export files list.
        /// </summary>
        public void FilesAdditionPerformed()
        {
            this.View.AddFilesToExport(this.View.SelectedBrowserFiles);
        }

        /// <summary>
        /// Moves files from the export files list to the file system browser.
        /// </summary>
        public void FilesRemovalPerformed()
        {
            this.View.RemoveFilesToExport(this.View.SelectedFiles);
        }

        /// <summary>
        /// Takes inner exception out of aggregated exception and handles it.
        /// </summary>
        /// <param name="aggregatedException">Aggregated exception.</param>
        /// <param name="message">Message to be displayed with the inner exception.</param>
        public void HandleTaskException(AggregateException aggregatedException, string message)
        {
            // Only the first inner exception is logged and rethrown; the throw inside the loop
            // ends it, so later inner exceptions are ignored. Rethrowing this way resets the
            // exception's stack trace.
            if(aggregatedException != null)
            {
                foreach(Exception taskException in aggregatedException.InnerExceptions)
                {
                    log.Error(message, taskException);
                    
                    //This is a try to centralize the exception handling - it is not a must from the architecture perspective
                    throw taskException;
                }
            }
        }

        /// <summary>
        /// Active every time when the control goes to a new empty page.
        /// </summary>
        public void InitializationPageDisplayed()
        {
            this.GoToInitialization();
        }

		#endregion		
		
		#region Private Fields

        /// <summary>
        /// Dictionary of basic columns definition.
        /// </summary>
        private static readonly Dictionary<string, string> basicColumnDefinition = new Dictionary<string, string>
                                                                                                {
                                                                                                    { BasicExportColumnDefinitions.FileNameColumnId, BasicExportColumnDefinitions.FileNameColumnCaption },
                                                                                                    { BasicExportColumnDefinitions.AnalysisNameColumnId, BasicExportColumnDefinitions.AnalysisNameColumnCaption },
                                                                                                    { BasicExportColumnDefinitions.PlateIdColumnId, BasicExportColumnDefinitions.PlateIdColumnCaption }
                                                                                                }; 

		/// <summary>
		/// Log4net logger reference.
		/// </summary>
		private static readonly log4net.ILog log = LogManager.GetLogger(typeof(BatchExportWizardPresenter));

        
        /// <summary>
        /// Shell information provider service.
        /// </summary>
        private readonly IShellInformationProviderService shellInformationProviderService;

        /// <summary>
        /// File handler service.
        /// </summary>
        private readonly IFileHandlerService fileHandlerService;

        /// <summary>
        /// Windows provider service.
        /// </summary>
        private readonly IWindowsProviderService windowsProviderService;

        /// <summary>
        /// Reference to an implementation of Global Configuration Service.
        /// </summary>
        private readonly IGlobalConfigurationService globalConfigurationService;

        /// <summary>
        /// Service used to track the registration status of analysis perspectives.
        /// </summary>
        private IAnalysisModuleRegistration registrationService;
        
        /// <summary>
        /// Serive which provides analysis instances from experiments.
        /// </summary>
        private IAnalysisInformationProvider analysisInformationProvider;

        /// <summary>
        /// Cancelation token source for background tasks reading analysis.
        /// </summary>
        private CancellationTokenSource analysisLoadingCancelationSource;

        /// <summary>
        /// Cancelation token source for background tasks exporting analysis.
        /// </summary>
        private CancellationTokenSource analysisExportingCancelationSource;
        
        /// <summary>
        /// Current state of the wizard.
        /// </summary>
        private State state;

		#endregion		
		
		#region Private Enums

		/// <summary>
		/// Current state of the batch export analysis wizard.
		/// </summary>
		private enum State
		{
            /// <summary>
            /// Wizard is either at the initial page or returned back to the initial page.
            /// </summary>
            Initializing,

            /// <summary>
            /// The loading of the analysis is in process.
            /// </summary>
            LoadingAnalysis,

            /// <summary>
            /// Loading of the analysis has finished and export can be started.
            /// </summary>
            ReadyToExport,

			/// <summary>
            /// Export is running.
			/// </summary>
            Exporting,
		}

		#endregion
	}
}
