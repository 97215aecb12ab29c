/*
 * Registers the Abs Quant module's services, creates and tracks Abs Quant analysis instances for
 * each experiment, and fills batch result tables from saved analysis data. Run calls AddServices,
 * which puts the calculator, setup, serializer, deserializer and converter services into the root
 * work item; later steps fetch them through WorkItem.Services, so Run has to come first.
 * AddAnalysis builds creation parameters, creates and runs a child work item, and records it in
 * experimentAbsQuantInstances, keyed by experiment id and then by analysis id. GetInstanceData,
 * GetAnalysisInstances and RemoveAnalysis all read that map. For batch export,
 * UpdateResultTableDefinition adds string columns from one of two static column lists, and Export
 * then deserializes the analysis and writes one row per kept data source into those same column
 * ids.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using log4net;
using Microsoft.Practices.CompositeUI;
using Telvimex.LC120.Analysis.AbsQuant.BatchExport;
using Telvimex.LC120.Analysis.AbsQuant.Properties;
using Telvimex.LC120.Analysis.AbsQuant.Services;
using Telvimex.LC120.Analysis.BatchExporter.Interface;
using Telvimex.LC120.Analysis.Interface;
using Telvimex.LC120.Core;
using Telvimex.LC120.Infrastructure.Common.AnalysisModel.Quant;
using Telvimex.LC120.Infrastructure.Common.Analysis;
using Telvimex.LC120.Infrastructure.Interface;
using Telvimex.LC120.Infrastructure.Interface.BusinessEntities;
using Telvimex.LC120.Infrastructure.Interface.DomainModel;
using Telvimex.LC120.Infrastructure.Interface.FileConversion;
using Telvimex.LC120.Infrastructure.Interface.Services;
using System.Xml;
using Telvimex.LC120.Analysis.AbsQuant.DataModel;

namespace Telvimex.LC120.Analysis.AbsQuant {
    /// <summary>
    /// This class represents the module controller for the Abs Quant module.
    /// </summary>
    public class ModuleController : WorkItemController, IAnalysisModule, IBatchExportable, IFileConvertableModule {
        #region Fields

        /// <summary>
        /// A single logger shared by all instances. It records the start of each batch export at
        /// debug level, deserialization failures at error level, and creation cancelled by the user
        /// at info level.
        /// </summary>
        private static readonly ILog log = LogManager.GetLogger(typeof(ModuleController));

        /// <summary>
        /// Contains all batch result types
        /// </summary>
        private List<IBatchResultType> batchResultTypes = new List<IBatchResultType> {
                                                                                         new AbsQuantBatchResultType(Settings.Default.AbsQuantBatchResultCaption, false, "AbsQuant"),
                                                                                         new AbsQuantBatchResultType(Settings.Default.AbsQuantStatisticBatchResultCaption, true, "AbsQuant")
                                                                                     };

        /// <summary>
        /// Pairs of column id and caption for the per-well result table. The order of the list sets
        /// the column order that UpdateResultTableDefinition creates. Each of the 22 ids is written
        /// by FillDataSourceProperties, and a DataRow indexer with an id that has no column throws
        /// ArgumentException. Any id added to or removed from one place must therefore be changed
        /// in the other as well.
        /// </summary>
        private static readonly List<KeyValuePair<string, string>> batchExportColumns = new List<KeyValuePair<string, string>>{
                                                                  new KeyValuePair<string, string>(BatchExportColumnDefinitions.PositionColumnId, BatchExportColumnDefinitions.PositionColumnCaption),
                                                                  new KeyValuePair<string, string>(BatchExportColumnDefinitions.SampleNameColumnId, BatchExportColumnDefinitions.SampleNameColumnCaption),
                                                                  new KeyValuePair<string, string>(BatchExportColumnDefinitions.GeneNameColumnId, BatchExportColumnDefinitions.GeneNameColumnCaption),
                                                                  new KeyValuePair<string, string>(BatchExportColumnDefinitions.CqColumnId, BatchExportColumnDefinitions.CqColumnCaption),
                                                                  new KeyValuePair<string, string>(BatchExportColumnDefinitions.ConcentrationColumnId, BatchExportColumnDefinitions.ConcentrationColumnCaption),
                                                                  new KeyValuePair<string, string>(BatchExportColumnDefinitions.CallColumnId, BatchExportColumnDefinitions.CallColumnCaption),
                                                                  new KeyValuePair<string, string>(BatchExportColumnDefinitions.ExcludedColumnId, BatchExportColumnDefinitions.ExcludedColumnCaption),
                                                                  new KeyValuePair<string, string>(BatchExportColumnDefinitions.SampleTypeColumnId, BatchExportColumnDefinitions.SampleTypeColumnCaption),
                                                                  new KeyValuePair<string, string>(BatchExportColumnDefinitions.StandardColumnId, BatchExportColumnDefinitions.StandardColumnCaption),
                                                                  new KeyValuePair<string, string>(BatchExportColumnDefinitions.CqMeanColumnId, BatchExportColumnDefinitions.CqMeanColumnCaption),
                                                                  new KeyValuePair<string, string>(BatchExportColumnDefinitions.CqErrorColumnId, BatchExportColumnDefinitions.CqErrorColumnCaption),
                                                                  new KeyValuePair<string, string>(BatchExportColumnDefinitions.ConcentrationMeanColumnId, BatchExportColumnDefinitions.ConcentrationMeanColumnCaption),
                                                                  new KeyValuePair<string, string>(BatchExportColumnDefinitions.ConcentrationErrorColumnId, BatchExportColumnDefinitions.ConcentrationErrorColumnCaption),
                                                                  new KeyValuePair<string, string>(BatchExportColumnDefinitions.ReplicateGroupColumnId, BatchExportColumnDefinitions.ReplicateGroupColumnCaption),
                                                                  new KeyValuePair<string, string>(BatchExportColumnDefinitions.DyeColumnId, BatchExportColumnDefinitions.DyeColumnCaption),
                                                                  new KeyValuePair<string, string>(BatchExportColumnDefinitions.EditedCallColumnId, BatchExportColumnDefinitions.EditedCallColumnCaption),
                                                                  new KeyValuePair<string, string>(BatchExportColumnDefinitions.SlopeColumnId, BatchExportColumnDefinitions.SlopeColumnCaption),
                                                                  new KeyValuePair<string, string>(BatchExportColumnDefinitions.EPFColumnId, BatchExportColumnDefinitions.EPFColumnCaption),
                                                                  new KeyValuePair<string, string>(BatchExportColumnDefinitions.FailureColumnId, BatchExportColumnDefinitions.FailureColumnCaption),
                                                                  new KeyValuePair<string, string>(BatchExportColumnDefinitions.NoteColumnId, BatchExportColumnDefinitions.NoteColumnCaption),
                                                                  new KeyValuePair<string, string>(BatchExportColumnDefinitions.SamplePrepNotesColumnId, BatchExportColumnDefinitions.SamplePrepNotesColumnCaption),
                                                                  new KeyValuePair<string, string>(BatchExportColumnDefinitions.NumberColumnId, BatchExportColumnDefinitions.NumberColumnCaption),
                                                              };

        /// <summary>
        /// Pairs of column id and caption for the statistical result table. The 14 ids here are
        /// exactly the ones FillStatisticalDataRowProperties writes. UpdateResultTableDefinition
        /// picks this list instead of batchExportColumns when the result type has IsStatistic set.
        /// </summary>
        private static readonly List<KeyValuePair<string, string>> batchExportStatisticalColumns = new List<KeyValuePair<string, string>>{
                                                                                                        new KeyValuePair<string, string>(BatchExportColumnDefinitions.MasterReplicateStatisticalColumnId, BatchExportColumnDefinitions.MasterReplicateStatisticalColumnCaption),
                                                                                                        new KeyValuePair<string, string>(BatchExportColumnDefinitions.SampleNameStatisticalColumnId, BatchExportColumnDefinitions.SampleNameStatisticalColumnCaption),
                                                                                                        new KeyValuePair<string, string>(BatchExportColumnDefinitions.GeneNameStatisticalColumnId, BatchExportColumnDefinitions.GeneNameStatisticalColumnCaption),
                                                                                                        new KeyValuePair<string, string>(BatchExportColumnDefinitions.CqMeanStatisticalColumnId, BatchExportColumnDefinitions.CqMeanStatisticalColumnCaption),
                                                                                                        new KeyValuePair<string, string>(BatchExportColumnDefinitions.CqErrorStatisticalColumnId, BatchExportColumnDefinitions.CqErrorStatisticalColumnCaption),
                                                                                                        new KeyValuePair<string, string>(BatchExportColumnDefinitions.ConcentrationMeanStatisticalColumnId, BatchExportColumnDefinitions.ConcentrationMeanStatisticalColumnCaption),
                                                                                                        new KeyValuePair<string, string>(BatchExportColumnDefinitions.ConcentrationErrorStatisticalColumnId, BatchExportColumnDefinitions.ConcentrationErrorColumnCaption),
                                                                                                        new KeyValuePair<string, string>(BatchExportColumnDefinitions.SampleTypeStatisticalColumnId, BatchExportColumnDefinitions.SampleTypeStatisticalColumnCaption),
                                                                                                        new KeyValuePair<string, string>(BatchExportColumnDefinitions.StandardStatisticalColumnId, BatchExportColumnDefinitions.StandardStatisticalColumnCaption),
                                                                                                        new KeyValuePair<string, string>(BatchExportColumnDefinitions.ExcludedStatisticalColumnId, BatchExportColumnDefinitions.ExcludedStatisticalColumnCaption),
                                                                                                        new KeyValuePair<string, string>(BatchExportColumnDefinitions.DyeStatisticalColumnId, BatchExportColumnDefinitions.DyeStatisticalColumnCaption),
                                                                                                        new KeyValuePair<string, string>(BatchExportColumnDefinitions.NumberStatisticalColumnId, BatchExportColumnDefinitions.NumberStatisticalColumnCaption),
                                                                                                        new KeyValuePair<string, string>(BatchExportColumnDefinitions.ReplicatePositionsStatisticalColumnId, BatchExportColumnDefinitions.ReplicatePositionsStatisticalColumnCaption),
                                                                                                        new KeyValuePair<string, string>(BatchExportColumnDefinitions.FailureStatisticalColumnId, BatchExportColumnDefinitions.FailureStatisticalColumnCaption),
                                                                                                    };

        #endregion

        #region Fields

        /// <summary>
        /// Contains association of Abs Quant analysis instances and experiment ids
        /// </summary>
        private Dictionary<string, Dictionary<string, ControlledWorkItem<AbsQuantWorkItemController>>> experimentAbsQuantInstances = new Dictionary<string, Dictionary<string, ControlledWorkItem<AbsQuantWorkItemController>>>();

        #endregion

        #region Properties

        /// <summary>
        /// Gets the analysis name
        /// </summary>
        public string AnalysisName {
            get {
                // A fixed display name. It is separate from the Id value used as the module key.
                return "Abs Quant";
            }
        }

        /// <summary>
        /// Gets the analysis id
        /// </summary>
        public string Id {
            get {
                // The module key. It matches the third constructor argument of both batch result
                // types and is also returned by ModuleDataIdentifier, so changing it changes both
                // identities at once.
                return "AbsQuant";
            }
        }

        /// <summary>
        /// Gets the analysis data identifier
        /// </summary>
        public string ModuleDataIdentifier {
            get {
                // Returns Id itself, so saved module data is tagged with the same string that
                // identifies the analysis module.
                return Id;
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Adds an analysis to the system.
        /// </summary>
        /// <param name="experimentId">The identifier of the experiment the analysis belongs to</param>
        /// <param name="analysisWorkItemId">The identifier of the parent analysis work item</param>
        /// <param name="analysisWorkspaceId">The identifier of the workspace the analysis is to be loaded into</param>
        /// <param name="analysisName">The name if the analysis to add</param>
        /// <param name="analysisId">The new analysis id</param>
        /// <param name="instanceData">Saved instance data</param>
        /// <returns>True if the analysis had been successfully added; otherwise, false</returns>
        public bool AddAnalysis(string experimentId, string analysisWorkItemId, string analysisWorkspaceId, string analysisName, string analysisId, ModuleData instanceData) {
            // Stays false unless every step succeeds. A missing experiment work item or analysis
            // work item also returns false, but only a cancelled setup is logged.
            bool resultValue = false;

            // The 'as' cast gives null when no work item has this id and also when the work item
            // has a different controller type; both cases end in a false return.
            var experimentWorkItem = WorkItem.RootWorkItem.WorkItems.Get(experimentId) as ControlledWorkItem<ExperimentWorkItemController>;
            if(experimentWorkItem != null) {
                var analysisWorkItem = experimentWorkItem.WorkItems.Get(analysisWorkItemId);
                if(analysisWorkItem != null) {
                    // Takes the first project and its first experiment from the domain model.
                    // First throws InvalidOperationException if either collection is empty.
                    var experiment = experimentWorkItem.Controller.GetDomainModel().DimProject.First().DimExperiment.First();
                    // A null result means the melting step query reported a cancellation, which
                    // leads to the log entry in the else branch instead of creating an analysis.
                    var creationParameter = InitializeCreationParameters(experiment, analysisName, instanceData);
                    if(creationParameter != null) {
                        // A fresh GUID is used only as the key when the work item is added to its
                        // parent. The next line replaces the work item's ID with analysisId, and
                        // the map below is keyed by that analysisId.
                        string newId = Guid.NewGuid().ToString();

                        var analysisInstance = analysisWorkItem.WorkItems.AddNew<ControlledWorkItem<AbsQuantWorkItemController>>(newId);
                        analysisInstance.ID = analysisId;

                        // Starts the controller inside the workspace that analysisWorkspaceId
                        // names, passing the creation parameters along with the saved instance
                        // data.
                        analysisInstance.Controller.Run(analysisWorkItem.Workspaces[analysisWorkspaceId], creationParameter);
                        analysisInstance.Activate();

                        // The inner dictionary is created lazily on the first analysis of an
                        // experiment. RemoveAnalysis deletes it again when the last analysis goes.
                        if(!experimentAbsQuantInstances.ContainsKey(experimentId)) {
                            experimentAbsQuantInstances.Add(experimentId, new Dictionary<string, ControlledWorkItem<AbsQuantWorkItemController>>());
                        }
                        // Dictionary.Add throws ArgumentException if this experiment already
                        // records an analysis with the same id. By that point the work item has
                        // already been created, run and activated.
                        experimentAbsQuantInstances[experimentId].Add(analysisInstance.ID, analysisInstance);

                        resultValue = true;
                    } else
                        log.InfoFormat(CultureInfo.CurrentCulture, "Abs Quant analysis '{0}' creation for the experiment id '{1}' was canceled by the user.", analysisName, experimentId);
                }
            }

            return resultValue;
        }

        /// <summary>
        /// Initializes a quant creation paramter
        /// </summary>
        /// <param name="experiment">The domain model experiment</param>
        /// <param name="analysisName">The name of the new analysis</param>
        /// <param name="instanceData">Saved instance data</param>
        /// <returns>The creation parameter</returns>
        private QuantCreationParameters InitializeCreationParameters(DimExperiment experiment, string analysisName, ModuleData instanceData) {
            // The name and the saved data are always copied into the parameters, whether the
            // analysis is new or restored.
            var creationParameter = new QuantCreationParameters();
            creationParameter.AnalysisName = analysisName;
            creationParameter.InstanceData = instanceData;

            // Only a new analysis, one with no saved data or empty data, asks the setup service
            // for a melting step. For restored data, MeltingStepNumber is left unset here.
            if(instanceData == null || instanceData.IsEmpty) {
                var setupService = WorkItem.Services.Get<IAbsQuantSetupService>();
                int? meltingStepNumber;
                // A true return keeps the step number, which may itself be null. A false return
                // turns the whole result into null, and AddAnalysis treats that as a cancellation
                // by the user.
                if(setupService.GetMeltingStepNumber(experiment, out meltingStepNumber))
                    creationParameter.MeltingStepNumber = meltingStepNumber;
                else
                    creationParameter = null;
            }

            return creationParameter;
        }

        /// <summary>
        /// Returns true only for a non-null experiment that has amplification data. A null
        /// experiment gives false rather than throwing.
        /// </summary>
        public bool CanPerformAnalysis(DimExperiment experiment) {
            var resultValue = false;
            if(experiment != null && experiment.HasAmplificationData) {
                resultValue = true;
            }
            return resultValue;
        }

        /// <summary>
        /// Exports a Abs Quant analysis to the specified result table
        /// </summary>
        /// <param name="domainModelContainer">The domain model</param>
        /// <param name="analysisName">The name of the analysis to export</param>
        /// <param name="analysisData">Contains serialized analysis data</param>
        /// <param name="batchResultType">Determines which result table shall be exported</param>
        /// <param name="dataTable">The result table to export the analysis to</param>
        /// <param name="globalConfigurationService">The global configuration service</param>
        /// <param name="errors">A list of errors</param>
        /// <returns>The number of specimen exported</returns>
        public int Export(DomainModelContainer domainModelContainer, string analysisName, ModuleData analysisData, IBatchResultType batchResultType, DataTable dataTable,
                          IGlobalConfigurationService globalConfigurationService, IList<string> errors) {
            // The start is logged before the arguments are checked, so a failed call still leaves
            // this entry. analysisName and errors are not checked, and errors may be null.
            log.DebugFormat("Starting Abs Quant analysis \"{0}\" batch export.", analysisName);

            #region Argument check
            if(domainModelContainer == null) {
                throw new ArgumentNullException("domainModelContainer");
            }
            if(analysisData == null) {
                throw new ArgumentNullException("analysisData");
            }
            if(batchResultType == null) {
                throw new ArgumentNullException("batchResultType");
            }
            if(dataTable == null) {
                throw new ArgumentNullException("dataTable");
            }
            if(globalConfigurationService == null) {
                throw new ArgumentNullException("globalConfigurationService");
            }
            #endregion

            int result = 0;

            // Fetches the deserializer registered by AddServices and passes it to the builder
            // below.
            var deserializer = WorkItem.Services.Get<IAbsQuantDataModelDeserializer>();

            // The using block disposes the builder on every path, including the early return after
            // a deserialization error.
            using(var dataModelBuilder = new DataModelBuilder(domainModelContainer, null, null, deserializer, null, null, globalConfigurationService, analysisName)) {
                AbsQuantAnalysisDataContainer dataContainer = null;
                try {
                    // Only DataModelBuildingException is handled here. It is logged, its message
                    // is added to errors when a list is given, and the method returns 0 rows. Any
                    // other exception passes to the caller.
                    dataContainer = dataModelBuilder.ExtractSerializedData(analysisData);
                } catch(DataModelBuildingException exception) {
                    log.Error("Analysis batch export error.", exception);
                    if(errors != null) {
                        errors.Add(exception.Message);
                    }
                    return 0;
                }
                // The data model has to be rebuilt from the extracted container before either data
                // source is read; skipping this would export a model that lacks the saved
                // analysis.
                dataModelBuilder.UpdateDataModel(dataContainer);
                // batchResultType must be an AbsQuantBatchResultType, as returned by
                // GetSupportedBatchResultTypes; any other type makes this cast throw
                // InvalidCastException.
                var ctype = (AbsQuantBatchResultType)batchResultType;

                // The statistical and per-well sources write different column ids. The table must
                // therefore have been prepared by UpdateResultTableDefinition with the same result
                // type, or the row indexers throw.
                if(ctype.IsStatistic) {
                    result = Export(dataTable, dataModelBuilder.DataModel.StatisticalDataSource);
                } else {
                    result = Export(dataTable, dataModelBuilder.DataModel.DataSource);
                }
            }
            // Holds the number of rows added to dataTable, not counting removed entries. It is 0
            // only when nothing was kept.
            return result;
        }

        /// <summary>
        /// Gets the analysis data for the specified instance
        /// </summary>
        /// <param name="experimentId">Contains the experiment id</param>
        /// <param name="analysisInstanceId">Contains the analysis instance id</param>
        /// <returns>The module data or null if no data is available</returns>
        public ModuleData GetInstanceData(string experimentId, string analysisInstanceId) {
            // Unlike RemoveAnalysis, this method throws InvalidOperationException for an unknown
            // experiment or an unknown instance. A null return can come only from
            // GetSerializedData itself.
            ModuleData resultObject = null;
            if(experimentAbsQuantInstances.ContainsKey(experimentId)) {
                Dictionary<string, ControlledWorkItem<AbsQuantWorkItemController>> analysisInstances = experimentAbsQuantInstances[experimentId];
                if(analysisInstances.ContainsKey(analysisInstanceId)) {
                    var analysisInstance = analysisInstances[analysisInstanceId];
                    // The data is serialized from the live controller at the time of the call, so
                    // it reflects the current state of the analysis.
                    resultObject = analysisInstance.Controller.GetSerializedData();
                } else {
                    throw new InvalidOperationException(
                        string.Format(CultureInfo.CurrentCulture, "Analysis instance with id '{0}' is not available for the Abs Quant module.", analysisInstanceId));
                }
            } else {
                throw new InvalidOperationException(
                    string.Format(CultureInfo.CurrentCulture, "Experiment with id '{0}' is not available for the Abs Quant module.", experimentId));
            }

            return resultObject;
        }

        /// <summary>
        /// Gets a list of supported batch result types
        /// </summary>
        /// <returns>A list of supported batch result types</returns>
        public IEnumerable<IBatchResultType> GetSupportedBatchResultTypes() {
            // Returns the field's own list, not a copy. The list holds two entries, both with the
            // key "AbsQuant", and only the second is marked as statistical.
            return batchResultTypes;
        }

        /// <summary>
        /// Removes all added analysis from the specified experiment work item
        /// </summary>
        /// <param name="experimentId">The identifier of the experiment the analysis belongs to</param>
        /// <param name="analysisWorkItemId">The identifier of the parent analysis work item</param>
        public void RemoveAll(string experimentId, string analysisWorkItemId) {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Removes an analysis from the system.
        /// </summary>
        /// <param name="experimentId">Contains the experiment id</param>
        /// <param name="analysisInstanceId">Contains the analysis instance id</param>
        public void RemoveAnalysis(string experimentId, string analysisInstanceId) {
            // Unknown experiment ids and instance ids are silently ignored here.
            if(experimentAbsQuantInstances.ContainsKey(experimentId)) {
                var analysisInstances = experimentAbsQuantInstances[experimentId];
                if(analysisInstances.ContainsKey(analysisInstanceId)) {
                    var analysisInstance = analysisInstances[analysisInstanceId];
                    // The instance is disposed and then detached from its parent's work item
                    // collection before it is dropped from the map.
                    analysisInstance.Dispose();
                    analysisInstance.Parent.WorkItems.Remove(analysisInstance);
                    analysisInstances.Remove(analysisInstanceId);

                    // Remove experiment work item if there are no more Abs Quant work items available
                    if(analysisInstances.Count == 0) {
                        // Dropping the now empty inner dictionary means a later GetInstanceData
                        // for this experiment throws. A later AddAnalysis creates the dictionary
                        // again.
                        experimentAbsQuantInstances.Remove(experimentId);
                    }
                }
            }
        }

        /// <summary>
        /// Gets a list of analysis instances
        /// </summary>
        /// <param name="experimentId">Contains the id of the experiment</param>
        public IEnumerable<IAnalysisInstance> GetAnalysisInstances(string experimentId) {
            // Returns an empty list, not null, for an experiment with no Abs Quant analyses.
            IEnumerable<IAnalysisInstance> resultValue = new List<IAnalysisInstance>();
            if(experimentAbsQuantInstances.ContainsKey(experimentId)) {
                // The inner dictionary is looked up now, but Select runs lazily. Callers therefore
                // see later additions and removals for that dictionary, and changing it while they
                // enumerate throws InvalidOperationException.
                resultValue = experimentAbsQuantInstances[experimentId].Select(w => w.Value.Controller);
            }

            return resultValue;
        }

        /// <summary>
        /// Controller run implementation
        /// </summary>
        public override void Run() {
            // Add all module services to the root work item
            AddServices();
        }

        /// <summary>
        /// Updates the result table definition.
        /// </summary>
        /// <param name="batchResultType">The result type</param>
        /// <param name="dataTable">The data table</param>
        /// <exception cref="System.ArgumentNullException">batchResultType;dataTable;</exception>
        public void UpdateResultTableDefinition(IBatchResultType batchResultType, DataTable dataTable) {
            #region Argument check
            // Both arguments are required. A null argument throws before any column is added, so
            // the table is left unchanged.
            if(batchResultType == null) {
                throw new ArgumentNullException("batchResultType");
            }
            if(dataTable == null) {
                throw new ArgumentNullException("dataTable");
            }
            #endregion

            // Add result table columns
            var ctype = (AbsQuantBatchResultType)batchResultType;

            // This picks the statistical or the per-well column list. It must match the choice
            // Export makes for the same result type, because both use ctype.IsStatistic.
            List<KeyValuePair<string, string>> cdefs = null;

            if(ctype.IsStatistic)
                cdefs = batchExportStatisticalColumns;
            else
                cdefs = batchExportColumns;

            // Each id and caption pair becomes a string column, with the id as ColumnName and the
            // caption as Caption. The Fill methods look columns up by ColumnName and write only
            // strings or null.
            foreach(var columnDef in cdefs) {
                ResultAction<DataColumn> action = null;
                // The delegate builds the column through an out parameter and adds it to the table
                // inside the action passed to DisposeHelper.SafePerformAction.
                action = new ResultAction<DataColumn>((out DataColumn column) => {
                    column = new DataColumn();
                    column.ColumnName = columnDef.Key;
                    column.Caption = columnDef.Value;
                    column.DataType = typeof(string);
                    dataTable.Columns.Add(column);
                });
                DisposeHelper.SafePerformAction(action);
            }
        }

        /// <summary>
        /// Adds all services to the root work item
        /// </summary>
        private void AddServices() {
            // The five implementations are created and registered under their interface types in
            // the root work item. Export, InitializeCreationParameters and Convert fetch the
            // deserializer, setup and converter services from here.
            WorkItem.RootWorkItem.Services.AddNew<AbsQuantCalculator, IAbsQuantCalculator>();
            WorkItem.RootWorkItem.Services.AddNew<AbsQuantSetupService, IAbsQuantSetupService>();
            WorkItem.RootWorkItem.Services.AddNew<AbsQuantDataModelDeserializer, IAbsQuantDataModelDeserializer>();
            WorkItem.RootWorkItem.Services.AddNew<AbsQuantDataModelSerializer, IAbsQuantDataModelSerializer>();
            WorkItem.RootWorkItem.Services.AddNew<AbsQuantDataModelConverter, IAbsQuantDataModelConverter>();
        }

        /// <summary>
        /// Counts only the rows actually added. For example, 5 data sources with 2 marked
        /// RemovedBySettings give 3 rows and a return of 3.
        /// </summary>
        private int Export(DataTable dataTable, IEnumerable<AbsQuantDataSource> dataSources) {
            int resultCount = 0;

            foreach(AbsQuantDataSource dataSource in dataSources) {
                if(!dataSource.RemovedBySettings) {
                    // NewRow takes the table's current schema, so the columns must exist before
                    // the fill writes to them; the row joins the table only after it is filled.
                    var row = dataTable.NewRow();
                    FillDataSourceProperties(row, dataSource);
                    dataTable.Rows.Add(row);

                    resultCount++;
                }
            }

            return resultCount;
        }

        /// <summary>
        /// Numbers are formatted with the current culture, so an exported Cq of 23.5 becomes "23,5"
        /// under a culture that uses a decimal comma. Nullable values with no value are written as
        /// null, and boolean flags become "Checked" or "Unchecked".
        /// </summary>
        private void FillDataSourceProperties(DataRow row, AbsQuantDataSource dataSource) {
            // Number must have a value here, because Value on an empty nullable throws
            // InvalidOperationException.
            row[BatchExportColumnDefinitions.NumberColumnId] = dataSource.Number.Value.ToString(CultureInfo.CurrentCulture);
            row[BatchExportColumnDefinitions.PositionColumnId] = dataSource.Position;
            row[BatchExportColumnDefinitions.ReplicateGroupColumnId] = dataSource.Replicate;
            row[BatchExportColumnDefinitions.DyeColumnId] = dataSource.DyeName;
            row[BatchExportColumnDefinitions.ExcludedColumnId] = dataSource.Excluded ? "Checked" : "Unchecked";
            row[BatchExportColumnDefinitions.SampleNameColumnId] = dataSource.SampleName;
            row[BatchExportColumnDefinitions.SampleTypeColumnId] = dataSource.SampleType;
            row[BatchExportColumnDefinitions.GeneNameColumnId] = dataSource.GeneName;
            row[BatchExportColumnDefinitions.EditedCallColumnId] = dataSource.EditedCall ? "Checked" : "Unchecked";
            // The call is written as the text returned by GetDescription, or as null when no call
            // is set.
            row[BatchExportColumnDefinitions.CallColumnId] = !dataSource.Call.HasValue ? null : dataSource.Call.GetDescription();
            row[BatchExportColumnDefinitions.CqColumnId] = !dataSource.Cq.HasValue ? null : dataSource.Cq.Value.ToString(CultureInfo.CurrentCulture);
            row[BatchExportColumnDefinitions.CqMeanColumnId] = !dataSource.CqMean.HasValue ? null : dataSource.CqMean.Value.ToString(CultureInfo.CurrentCulture);
            row[BatchExportColumnDefinitions.CqErrorColumnId] = !dataSource.CqError.HasValue ? null : dataSource.CqError.Value.ToString(CultureInfo.CurrentCulture);
            row[BatchExportColumnDefinitions.ConcentrationColumnId] = !dataSource.Concentration.HasValue ? null : dataSource.Concentration.Value.ToString(CultureInfo.CurrentCulture);
            row[BatchExportColumnDefinitions.ConcentrationMeanColumnId] = !dataSource.ConcentrationMean.HasValue ? null : dataSource.ConcentrationMean.Value.ToString(CultureInfo.CurrentCulture);
            row[BatchExportColumnDefinitions.ConcentrationErrorColumnId] = !dataSource.ConcentrationError.HasValue ? null : dataSource.ConcentrationError.Value.ToString(CultureInfo.CurrentCulture);
            row[BatchExportColumnDefinitions.StandardColumnId] = !dataSource.Standard.HasValue ? null : dataSource.Standard.Value.ToString(CultureInfo.CurrentCulture);
            row[BatchExportColumnDefinitions.SlopeColumnId] = !dataSource.Slope.HasValue ? null : dataSource.Slope.Value.ToString(CultureInfo.CurrentCulture);
            row[BatchExportColumnDefinitions.EPFColumnId] = !dataSource.EPF.HasValue ? null : dataSource.EPF.Value.ToString(CultureInfo.CurrentCulture);
            row[BatchExportColumnDefinitions.FailureColumnId] = dataSource.Failure;
            row[BatchExportColumnDefinitions.NoteColumnId] = dataSource.Notes;
            row[BatchExportColumnDefinitions.SamplePrepNotesColumnId] = dataSource.PreparationNote;
        }

        /// <summary>
        /// Same pattern as the per-well overload, except that statistical rows are skipped by their
        /// Removed flag instead of RemovedBySettings.
        /// </summary>
        private int Export(DataTable dataTable, IEnumerable<AbsQuantStatisticalRow> statisticalRows) {
            int resultCount = 0;

            foreach(AbsQuantStatisticalRow statisticalRow in statisticalRows) {
                if(!statisticalRow.Removed) {
                    var row = dataTable.NewRow();
                    FillStatisticalDataRowProperties(row, statisticalRow);
                    dataTable.Rows.Add(row);

                    resultCount++;
                }
            }

            return resultCount;
        }

        /// <summary>
        /// Writes the 14 statistical column ids with the same culture-dependent number formatting
        /// as the per-well fill. Number must have a value.
        /// </summary>
        private void FillStatisticalDataRowProperties(DataRow row, AbsQuantStatisticalRow statisticalRow) {
            row[BatchExportColumnDefinitions.NumberStatisticalColumnId] = statisticalRow.Number.Value.ToString(CultureInfo.CurrentCulture);
            row[BatchExportColumnDefinitions.ReplicatePositionsStatisticalColumnId] = statisticalRow.ReplicatePositions;
            row[BatchExportColumnDefinitions.MasterReplicateStatisticalColumnId] = statisticalRow.MasterReplicate;
            row[BatchExportColumnDefinitions.DyeStatisticalColumnId] = statisticalRow.Dye;
            // Excluded is a nullable flag here. Null stays null, true becomes "Checked" and false
            // becomes "Unchecked".
            row[BatchExportColumnDefinitions.ExcludedStatisticalColumnId] = statisticalRow.Excluded == null ? (object)null : (statisticalRow.Excluded.Value ? "Checked" : "Unchecked");
            row[BatchExportColumnDefinitions.SampleNameStatisticalColumnId] = statisticalRow.SampleName;
            row[BatchExportColumnDefinitions.SampleTypeStatisticalColumnId] = statisticalRow.SampleType;
            row[BatchExportColumnDefinitions.GeneNameStatisticalColumnId] = statisticalRow.GeneName;
            // Failure is a plain boolean in the statistical row, so it is always written as
            // "Checked" or "Unchecked" and never as null.
            row[BatchExportColumnDefinitions.FailureStatisticalColumnId] = statisticalRow.Failure ? "Checked" : "Unchecked";
            row[BatchExportColumnDefinitions.CqMeanStatisticalColumnId] = !statisticalRow.CqMean.HasValue ? null : statisticalRow.CqMean.Value.ToString(CultureInfo.CurrentCulture);
            row[BatchExportColumnDefinitions.CqErrorStatisticalColumnId] = !statisticalRow.CqError.HasValue ? null : statisticalRow.CqError.Value.ToString(CultureInfo.CurrentCulture);
            row[BatchExportColumnDefinitions.ConcentrationMeanStatisticalColumnId] = !statisticalRow.ConcentrationMean.HasValue ? null : statisticalRow.ConcentrationMean.Value.ToString(CultureInfo.CurrentCulture);
            row[BatchExportColumnDefinitions.ConcentrationErrorStatisticalColumnId] = !statisticalRow.ConcentrationError.HasValue ? null : statisticalRow.ConcentrationError.Value.ToString(CultureInfo.CurrentCulture);
            row[BatchExportColumnDefinitions.StandardStatisticalColumnId] = !statisticalRow.Standard.HasValue ? null : statisticalRow.Standard.Value.ToString(CultureInfo.CurrentCulture);
        }

        #region File conversion

        /// <summary>
        /// A null array throws ArgumentNullException. Otherwise the conversion is handed to the
        /// converter service that AddServices registered.
        /// </summary>
        public ModuleData Convert(XmlElement[] oldModuleData) {
            if(oldModuleData == null) {
                throw new ArgumentNullException("oldModuleData");
            }

            var converter = WorkItem.Services.Get<IAbsQuantDataModelConverter>();
            return converter.Convert(oldModuleData);
        }

        #endregion file conversion

        #endregion Methods
    }
}
