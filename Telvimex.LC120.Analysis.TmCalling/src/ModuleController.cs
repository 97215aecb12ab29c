/*
 * Keeps track of the open Tm Calling analyses of each experiment and exports their saved results
 * in a batch. Run adds the module's services to the root work item. AddAnalysis,
 * InitializeCreationParameters, Export and Convert later fetch those services by interface, so Run
 * has to come first. AddAnalysis creates a controlled work item for an analysis, runs it and
 * stores it in a two-level dictionary keyed by experiment id and then analysis id;
 * GetInstanceData, GetAnalysisInstances and RemoveAnalysis read or shrink that map. For batch
 * export, UpdateResultTableDefinition adds the column set and Export rebuilds the data model from
 * saved data, writing one row per well.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Xml;
using log4net;
using Microsoft.Practices.CompositeUI;
using Telvimex.LC120.Analysis.BatchExporter.Interface;
using Telvimex.LC120.Analysis.Interface;
using Telvimex.LC120.Analysis.TmCalling.BatchExport;
using Telvimex.LC120.Analysis.TmCalling.Constants;
using Telvimex.LC120.Analysis.TmCalling.DataModel;
using Telvimex.LC120.Analysis.TmCalling.Properties;
using Telvimex.LC120.Analysis.TmCalling.Services;
using Telvimex.LC120.Core;
using Telvimex.LC120.Infrastructure.Common.Analysis;
using Telvimex.LC120.Infrastructure.Interface;
using Telvimex.LC120.Infrastructure.Interface.BusinessEntities;
using Telvimex.LC120.Infrastructure.Interface.DomainModel;
using Telvimex.LC120.Infrastructure.Interface.FileConversion;
using Telvimex.LC120.Infrastructure.Interface.Services;

namespace Telvimex.LC120.Analysis.TmCalling
{
    /// <summary>
    /// The module controller of the Tm Calling module: adds, saves and removes its analyses, exports
    /// them in a batch and converts their old saved data.
    /// </summary>
    public class ModuleController : WorkItemController, IAnalysisModule, IBatchExportable, IFileConvertableModule
    {
        #region Fields

        /// <summary>
        /// One logger is shared by every controller instance; it records cancelled creations,
        /// export progress and export failures.
        /// </summary>
        private static readonly ILog log = LogManager.GetLogger(typeof(ModuleController));

        /// <summary>
        /// The one result type of the module: the result table.
        /// </summary>
        private readonly List<IBatchResultType> batchResultTypes = new List<IBatchResultType>
            {
                new TmCallingBatchResultType(Settings.Default.TmCallingBatchResultCaption, TmCallingConstants.ModuleId)
            };

        /// <summary>
        /// List order is the column order of the exported table; every id written in
        /// FillDataSourceProperties is here.
        /// </summary>
        private static readonly List<KeyValuePair<string, string>> batchExportColumns = new List<KeyValuePair<string, string>>
            {
                new KeyValuePair<string, string>(BatchExportColumnDefinitions.PositionColumnId, BatchExportColumnDefinitions.PositionColumnCaption),
                new KeyValuePair<string, string>(BatchExportColumnDefinitions.SampleNameColumnId, BatchExportColumnDefinitions.SampleNameColumnCaption),
                new KeyValuePair<string, string>(BatchExportColumnDefinitions.GeneNameColumnId, BatchExportColumnDefinitions.GeneNameColumnCaption),
                new KeyValuePair<string, string>(BatchExportColumnDefinitions.TM1ColumnId, BatchExportColumnDefinitions.TM1ColumnCaption),
                new KeyValuePair<string, string>(BatchExportColumnDefinitions.TM2ColumnId, BatchExportColumnDefinitions.TM2ColumnCaption),
                new KeyValuePair<string, string>(BatchExportColumnDefinitions.TM3ColumnId, BatchExportColumnDefinitions.TM3ColumnCaption),
                new KeyValuePair<string, string>(BatchExportColumnDefinitions.TM4ColumnId, BatchExportColumnDefinitions.TM4ColumnCaption),
                new KeyValuePair<string, string>(BatchExportColumnDefinitions.TM5ColumnId, BatchExportColumnDefinitions.TM5ColumnCaption),
                new KeyValuePair<string, string>(BatchExportColumnDefinitions.CTMColumnId, BatchExportColumnDefinitions.CTMColumnCaption),
                new KeyValuePair<string, string>(BatchExportColumnDefinitions.ExcludedColumnId, BatchExportColumnDefinitions.ExcludedColumnCaption),
                new KeyValuePair<string, string>(BatchExportColumnDefinitions.DyeColumnId, BatchExportColumnDefinitions.DyeColumnCaption),
                new KeyValuePair<string, string>(BatchExportColumnDefinitions.NoteColumnId, BatchExportColumnDefinitions.NoteColumnCaption),
                new KeyValuePair<string, string>(BatchExportColumnDefinitions.SamplePrepNotesColumnId, BatchExportColumnDefinitions.SamplePrepNotesColumnCaption),
                new KeyValuePair<string, string>(BatchExportColumnDefinitions.NumberColumnId, BatchExportColumnDefinitions.NumberColumnCaption),
            };

        /// <summary>
        /// The open analyses by experiment id and analysis id.
        /// </summary>
        private readonly Dictionary<string, Dictionary<string, ControlledWorkItem<TmCallingWorkItemController>>> experimentTmCallingInstances =
            new Dictionary<string, Dictionary<string, ControlledWorkItem<TmCallingWorkItemController>>>();

        #endregion

        #region Properties

        /// <summary>
        /// Gets the analysis name
        /// </summary>
        public string AnalysisName
        {
            // A fixed display name, not read from resources, unlike the batch result caption.
            get { return "Tm Calling"; }
        }

        /// <summary>
        /// Gets the analysis id, stored as the type of each of its analyses.
        /// </summary>
        public string Id
        {
            // Used as the module id of the batch result type, so exported results and analyses
            // share one identifier.
            get { return TmCallingConstants.ModuleId; }
        }

        /// <summary>
        /// Gets the identifier of the module's saved data (the same as Id).
        /// </summary>
        public string ModuleDataIdentifier
        {
            get { return Id; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Controller run implementation: adds the module services to the root work item.
        /// </summary>
        public override void Run()
        {
            // Each AddNew creates the service and registers it under its interface on the root
            // work item, where the later Get calls in this class look it up.
            WorkItem.RootWorkItem.Services.AddNew<MeltingPeakCalculator, IMeltingPeakCalculator>();
            WorkItem.RootWorkItem.Services.AddNew<TmCallingSetupService, ITmCallingSetupService>();
            WorkItem.RootWorkItem.Services.AddNew<TmCallingDataModelDeserializer, ITmCallingDataModelDeserializer>();
            WorkItem.RootWorkItem.Services.AddNew<TmCallingDataModelSerializer, ITmCallingDataModelSerializer>();
            WorkItem.RootWorkItem.Services.AddNew<TmCallingDataModelConverter, ITmCallingDataModelConverter>();
        }

        /// <summary>
        /// Tm calling needs melting data.
        /// </summary>
        public bool CanPerformAnalysis(DimExperiment experiment)
        {
            // A null experiment yields false rather than an exception.
            return experiment != null && experiment.HasMeltingData;
        }

        /// <summary>
        /// Adds an analysis to the analysis work item of the experiment and shows it in the workspace.
        /// </summary>
        /// <returns>True if the analysis was added; false when the experiment or analysis work item is
        /// missing or the user cancelled the melting step choice.</returns>
        public bool AddAnalysis(string experimentId, string analysisWorkItemId, string analysisWorkspaceId, string analysisName, string analysisId, ModuleData instanceData)
        {
            bool resultValue = false;

            // The cast returns null when the id is unknown or the work item has another controller
            // type; either case makes the method return false.
            var experimentWorkItem = WorkItem.RootWorkItem.WorkItems.Get(experimentId) as ControlledWorkItem<ExperimentWorkItemController>;
            if (experimentWorkItem != null)
            {
                var analysisWorkItem = experimentWorkItem.WorkItems.Get(analysisWorkItemId);
                if (analysisWorkItem != null)
                {
                    // Only the first experiment of the first project in the domain model is used;
                    // First throws if either sequence is empty.
                    var experiment = experimentWorkItem.Controller.GetDomainModel().DimProject.First().DimExperiment.First();
                    // A null result means the user cancelled the melting step choice, so no work
                    // item is created.
                    var creationParameters = InitializeCreationParameters(experiment, analysisName, instanceData);
                    if (creationParameters != null)
                    {
                        // Created under a fresh key, then given the analysis id the other methods use.
                        var analysisInstance = analysisWorkItem.WorkItems.AddNew<ControlledWorkItem<TmCallingWorkItemController>>(Guid.NewGuid().ToString());
                        analysisInstance.ID = analysisId;

                        // The indexer picks the workspace named by analysisWorkspaceId, and the
                        // analysis view is shown there.
                        analysisInstance.Controller.Run(analysisWorkItem.Workspaces[analysisWorkspaceId], creationParameters);
                        analysisInstance.Activate();

                        // The inner dictionary for an experiment is created only when the
                        // experiment gets its first analysis. RemoveAnalysis drops it again after
                        // the last one.
                        if (!experimentTmCallingInstances.ContainsKey(experimentId))
                        {
                            experimentTmCallingInstances.Add(experimentId, new Dictionary<string, ControlledWorkItem<TmCallingWorkItemController>>());
                        }
                        // Dictionary.Add throws for an analysis id already open in this
                        // experiment, and by then the work item has already been created and run.
                        experimentTmCallingInstances[experimentId].Add(analysisInstance.ID, analysisInstance);

                        resultValue = true;
                    }
                    else
                    {
                        log.InfoFormat(CultureInfo.CurrentCulture, "Tm Calling analysis '{0}' creation for the experiment id '{1}' was canceled by the user.", analysisName, experimentId);
                    }
                }
            }

            return resultValue;
        }

        /// <summary>
        /// Gets the analysis data for the specified instance
        /// </summary>
        public ModuleData GetInstanceData(string experimentId, string analysisInstanceId)
        {
            // An unknown experiment or analysis id makes GetInstance throw
            // InvalidOperationException instead of returning null.
            return GetInstance(experimentId, analysisInstanceId).Controller.GetSerializedData();
        }

        /// <summary>
        /// Gets the open analyses of the experiment (none for an unknown experiment).
        /// </summary>
        public IEnumerable<IAnalysisInstance> GetAnalysisInstances(string experimentId)
        {
            // Unknown experiments get an empty list, never null.
            IEnumerable<IAnalysisInstance> resultValue = new List<IAnalysisInstance>();
            if (experimentTmCallingInstances.ContainsKey(experimentId))
            {
                // Select is lazy, so the result reads the live dictionary each time it is
                // enumerated. Adding or removing an analysis of this experiment while it is
                // enumerated throws.
                resultValue = experimentTmCallingInstances[experimentId].Select(w => w.Value.Controller);
            }

            return resultValue;
        }

        /// <summary>
        /// Closes an analysis; unknown ids are ignored.
        /// </summary>
        public void RemoveAnalysis(string experimentId, string analysisInstanceId)
        {
            if (experimentTmCallingInstances.ContainsKey(experimentId))
            {
                var analysisInstances = experimentTmCallingInstances[experimentId];
                if (analysisInstances.ContainsKey(analysisInstanceId))
                {
                    var analysisInstance = analysisInstances[analysisInstanceId];
                    // The work item is disposed first, then detached from its parent, then dropped
                    // from the map.
                    analysisInstance.Dispose();
                    analysisInstance.Parent.WorkItems.Remove(analysisInstance);
                    analysisInstances.Remove(analysisInstanceId);

                    // Removing the empty inner dictionary makes the experiment unknown again, so
                    // GetAnalysisInstances returns an empty list and GetInstance throws for it.
                    if (analysisInstances.Count == 0)
                    {
                        experimentTmCallingInstances.Remove(experimentId);
                    }
                }
            }
        }

        /// <summary>
        /// Gets a list of supported batch result types
        /// </summary>
        public IEnumerable<IBatchResultType> GetSupportedBatchResultTypes()
        {
            // The same list instance is returned on every call.
            return batchResultTypes;
        }

        /// <summary>
        /// Adds the columns of the result table to the data table.
        /// </summary>
        public void UpdateResultTableDefinition(IBatchResultType batchResultType, DataTable dataTable)
        {
            if (batchResultType == null)
            {
                // Argument checks come before any column is added, so invalid input leaves the
                // table untouched.
                throw new ArgumentNullException("batchResultType");
            }
            if (dataTable == null)
            {
                throw new ArgumentNullException("dataTable");
            }

            // Columns are added in the order of batchExportColumns, and every one of them is typed
            // as string. Export later fills those columns by their ids.
            foreach (var columnDef in batchExportColumns)
            {
                // The column is built inside an out-parameter delegate and handed to
                // DisposeHelper.SafePerformAction, rather than being created directly in the loop.
                ResultAction<DataColumn> action = (out DataColumn column) =>
                    {
                        column = new DataColumn();
                        column.ColumnName = columnDef.Key;
                        column.Caption = columnDef.Value;
                        column.DataType = typeof(string);
                        dataTable.Columns.Add(column);
                    };
                DisposeHelper.SafePerformAction(action);
            }
        }

        /// <summary>
        /// Exports the saved data of a Tm Calling analysis to the result table.
        /// </summary>
        /// <returns>The number of rows exported.</returns>
        public int Export(DomainModelContainer domainModelContainer, string analysisName, ModuleData analysisData, IBatchResultType batchResultType, DataTable dataTable,
                          IGlobalConfigurationService globalConfigurationService, IList<string> errors)
        {
            // The log line is written before the argument checks, so it appears even for calls
            // that then throw.
            log.DebugFormat("Starting Tm Calling analysis \"{0}\" batch export.", analysisName);

            if (domainModelContainer == null)
            {
                throw new ArgumentNullException("domainModelContainer");
            }
            if (analysisData == null)
            {
                throw new ArgumentNullException("analysisData");
            }
            if (batchResultType == null)
            {
                throw new ArgumentNullException("batchResultType");
            }
            if (dataTable == null)
            {
                throw new ArgumentNullException("dataTable");
            }
            if (globalConfigurationService == null)
            {
                throw new ArgumentNullException("globalConfigurationService");
            }

            // Holds the number of rows written, which is also the return value.
            int result = 0;
            var deserializer = WorkItem.Services.Get<ITmCallingDataModelDeserializer>();

            // Export reads the saved results: no view, dirty state or calculation is needed.
            using (var dataModelBuilder = new DataModelBuilder(domainModelContainer, null, null, deserializer, null, globalConfigurationService, analysisName))
            {
                TmCallingAnalysisDataContainer dataContainer;
                try
                {
                    // A DataModelBuildingException is logged, its message is added to errors when
                    // a list is given, and the method returns 0 with no row added. Any other
                    // exception propagates.
                    dataContainer = dataModelBuilder.ExtractSerializedData(analysisData);
                }
                catch (DataModelBuildingException exception)
                {
                    log.Error("Analysis batch export error.", exception);
                    if (errors != null)
                    {
                        errors.Add(exception.Message);
                    }
                    return 0;
                }
                // The data model has to be filled from the extracted container before its data
                // sources are read in the loop.
                dataModelBuilder.UpdateDataModel(dataContainer);

                foreach (TmCallingDataSource dataSource in dataModelBuilder.DataModel.DataSource)
                {
                    // Wells removed by the settings are not exported.
                    if (!dataSource.RemovedBySettings)
                    {
                        var row = dataTable.NewRow();
                        // Filling the row before adding it means the table only receives complete
                        // rows.
                        FillDataSourceProperties(row, dataSource);
                        dataTable.Rows.Add(row);
                        result++;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Older formats are handed over whole to the converter service registered in Run.
        /// </summary>
        public ModuleData Convert(XmlElement[] oldModuleData)
        {
            if (oldModuleData == null)
            {
                throw new ArgumentNullException("oldModuleData");
            }

            // The whole array goes to the converter service registered in Run; this method only
            // checks for null.
            return WorkItem.Services.Get<ITmCallingDataModelConverter>().Convert(oldModuleData);
        }

        private ControlledWorkItem<TmCallingWorkItemController> GetInstance(string experimentId, string analysisInstanceId)
        {
            // An unknown experiment and an unknown analysis id are reported with separate
            // messages.
            if (!experimentTmCallingInstances.ContainsKey(experimentId))
            {
                throw new InvalidOperationException(
                    string.Format(CultureInfo.CurrentCulture, "Experiment with id '{0}' is not available for the Tm Calling module.", experimentId));
            }
            Dictionary<string, ControlledWorkItem<TmCallingWorkItemController>> analysisInstances = experimentTmCallingInstances[experimentId];
            if (!analysisInstances.ContainsKey(analysisInstanceId))
            {
                throw new InvalidOperationException(
                    string.Format(CultureInfo.CurrentCulture, "Analysis instance with id '{0}' is not available for the Tm Calling module.", analysisInstanceId));
            }
            return analysisInstances[analysisInstanceId];
        }

        /// <summary>
        /// The melting step is asked for only for a new analysis; null means the user cancelled.
        /// </summary>
        private TmCallingCreationParameters InitializeCreationParameters(DimExperiment experiment, string analysisName, ModuleData instanceData)
        {
            // AnalysisName and InstanceData are always carried over; MeltingStepNumber is set only
            // for a new analysis.
            var creationParameters = new TmCallingCreationParameters { AnalysisName = analysisName, InstanceData = instanceData };

            // Saved instance data means an existing analysis is being reopened, so the user is not
            // asked for a melting step.
            if (instanceData == null || instanceData.IsEmpty)
            {
                int? meltingStepNumber;
                // Returning false means the user cancelled. A true result can still carry a null
                // step number, and that null is passed on as is.
                if (WorkItem.Services.Get<ITmCallingSetupService>().GetMeltingStepNumber(experiment, out meltingStepNumber))
                {
                    creationParameters.MeltingStepNumber = meltingStepNumber;
                }
                else
                {
                    // A null return makes AddAnalysis log the cancellation and return false.
                    creationParameters = null;
                }
            }

            return creationParameters;
        }

        private static string Format(double? value)
        {
            // Values are written with the current culture, so 84.5 becomes "84,5" under a
            // comma-decimal culture. A missing value gives null.
            return value.HasValue ? value.Value.ToString(CultureInfo.CurrentCulture) : null;
        }

        private static void FillDataSourceProperties(DataRow row, TmCallingDataSource dataSource)
        {
            // Number is written first here but appears last in the export, because column order
            // comes from batchExportColumns and not from the order of these assignments.
            row[BatchExportColumnDefinitions.NumberColumnId] = dataSource.Number.Value.ToString(CultureInfo.CurrentCulture);
            row[BatchExportColumnDefinitions.PositionColumnId] = dataSource.Position;
            row[BatchExportColumnDefinitions.SampleNameColumnId] = dataSource.SampleName;
            row[BatchExportColumnDefinitions.GeneNameColumnId] = dataSource.GeneName;
            row[BatchExportColumnDefinitions.DyeColumnId] = dataSource.DyeName;
            // Exclusion is written as the fixed English words "Checked" or "Unchecked", not as a
            // boolean.
            row[BatchExportColumnDefinitions.ExcludedColumnId] = dataSource.Excluded ? "Checked" : "Unchecked";
            // Peaks the data source has no value for are passed through Format as null, so those
            // cells get no text.
            row[BatchExportColumnDefinitions.TM1ColumnId] = Format(dataSource.Tm1);
            row[BatchExportColumnDefinitions.TM2ColumnId] = Format(dataSource.Tm2);
            row[BatchExportColumnDefinitions.TM3ColumnId] = Format(dataSource.Tm3);
            row[BatchExportColumnDefinitions.TM4ColumnId] = Format(dataSource.Tm4);
            row[BatchExportColumnDefinitions.TM5ColumnId] = Format(dataSource.Tm5);
            // The CTm column goes through Format like the five Tm values, with the same culture
            // and null rules.
            row[BatchExportColumnDefinitions.CTMColumnId] = Format(dataSource.CTm);
            // Both note columns are copied as the raw text of the data source.
            row[BatchExportColumnDefinitions.NoteColumnId] = dataSource.Notes;
            row[BatchExportColumnDefinitions.SamplePrepNotesColumnId] = dataSource.PreparationNote;
        }

        #endregion
    }
}
