/*
 * Registers the endpoint genotyping services and keeps track of every analysis instance of this
 * module for each experiment. Run must come first, because it adds the setup, deserializer,
 * serializer, converter and fluorescence calculator services to the root work item, and the other
 * methods fetch them through WorkItem.Services. AddAnalysis builds creation parameters, creates a
 * controlled work item under the experiment's analysis-modules work item, runs and activates it,
 * and records it in a two-level dictionary keyed by experiment id and analysis id.
 * GetInstanceData, GetAnalysisInstances and RemoveAnalysis read or prune that dictionary. Batch
 * export rebuilds a data model from saved module data and writes one string row per remaining
 * data-source row, while Convert hands old XML module data to the converter service.
 */
#region

using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Xml;
using log4net;
using Microsoft.Practices.CompositeUI;
using Telvimex.LC120.Analysis.BatchExporter.Interface;
using Telvimex.LC120.Analysis.EndpointGenotyping.BatchExport;
using Telvimex.LC120.Analysis.EndpointGenotyping.DataModel;
using Telvimex.LC120.Analysis.EndpointGenotyping.Services;
using Telvimex.LC120.Analysis.Interface;
using Telvimex.LC120.Infrastructure.Common;
using Telvimex.LC120.Infrastructure.Common.Analysis;
using Telvimex.LC120.Infrastructure.Interface;
using Telvimex.LC120.Infrastructure.Interface.BusinessEntities;
using Telvimex.LC120.Infrastructure.Interface.DomainModel;
using Telvimex.LC120.Infrastructure.Interface.FileConversion;
using Telvimex.LC120.Infrastructure.Interface.Services;

#endregion

namespace Telvimex.LC120.Analysis.EndpointGenotyping
{
    public class ModuleController : WorkItemController, IAnalysisModule, IBatchExportable, IFileConvertableModule
    {
        #region Fields (2)

        /// <summary>
        /// The outer key is the experiment id and the inner key is the analysis id assigned as the
        /// work item ID. An outer entry is added together with its first instance and removed when
        /// RemoveAnalysis takes out its last one, so an outer key is present only while that
        /// experiment has instances.
        /// </summary>
        private readonly Dictionary<string, Dictionary<string, ControlledWorkItem<EndpointGenotypingWorkItemController>>>
            experimentEndpointGenotypingInstances =
                new Dictionary<string, Dictionary<string, ControlledWorkItem<EndpointGenotypingWorkItemController>>>();

        private static readonly ILog log = LogManager.GetLogger(typeof(ModuleController));

        /// <summary>
        /// Column ids and captions, in the order UpdateResultTableDefinition adds them to the batch
        /// table; Export fills one cell for each of these ids.
        /// </summary>
        private static readonly List<KeyValuePair<string, string>> batchExportColumns =

            new List<KeyValuePair<string, string>>
            {
                new KeyValuePair<string, string>(
                    BatchExportColumnDefinitions.NumberColumnId,
                    BatchExportColumnDefinitions.NumberColumnCaption),
                new KeyValuePair<string, string>(
                    BatchExportColumnDefinitions.PositionColumnId,
                    BatchExportColumnDefinitions.PositionColumnCaption),
                new KeyValuePair<string, string>(
                    BatchExportColumnDefinitions.DyeColumnId,
                    BatchExportColumnDefinitions.DyeColumnCaption),
                new KeyValuePair<string, string>(
                    BatchExportColumnDefinitions.ExcludedColumnId,
                    BatchExportColumnDefinitions.ExcludedColumnCaption),
                new KeyValuePair<string, string>(
                    BatchExportColumnDefinitions.SampleNameColumnId,
                    BatchExportColumnDefinitions.SampleNameColumnCaption),
                new KeyValuePair<string, string>(
                    BatchExportColumnDefinitions.GeneNameColumnId,
                    BatchExportColumnDefinitions.GeneNameColumnCaption),
                new KeyValuePair<string, string>(
                    BatchExportColumnDefinitions.EPFColumnId,
                    BatchExportColumnDefinitions.EPFColumnCaption),
                new KeyValuePair<string, string>(
                    BatchExportColumnDefinitions.GenotypeColumnId,
                    BatchExportColumnDefinitions.GenotypeColumnCaption),
                new KeyValuePair<string, string>(
                    BatchExportColumnDefinitions.NoteColumnId,
                    BatchExportColumnDefinitions.NoteColumnCaption),
                new KeyValuePair<string, string>(
                    BatchExportColumnDefinitions.SamplePrepNotesColumnId,
                    BatchExportColumnDefinitions.SamplePrepNotesColumnCaption)
            };

        #endregion Fields

        #region Constructors (1)

        public ModuleController()
        {
        }
        #endregion Constructors

        #region Methods (30)

        // Private Methods (8) 

        /// <summary>
        /// Adds the services.
        /// </summary>
        private void AddServices()
        {
            // add root level services
            WorkItem.RootWorkItem.Services.AddNew<EndpointGenotypingSetupService, IEndpointGenotypingSetupService>();
            // Each AddNew creates a service and registers it under its interface on the root work
            // item. The setup service is fetched by InitializeCreationParameters, the deserializer
            // by Export and the converter by Convert.
            WorkItem.RootWorkItem.Services.AddNew<EpgtDataModelDeserializer, IEpgDataModelDeserializer>();
            WorkItem.RootWorkItem.Services.AddNew<EpgDataModelSerializer, IEpgDataModelSerializer>();
            WorkItem.RootWorkItem.Services.AddNew<EpgDataModelConverter, IEpgDataModelConverter>();
            WorkItem.RootWorkItem.Services.AddNew<EndpointFluorescenceCalculator, IEndpointFluorescenceCalculator>();
        }

        /// <summary>
        /// Initializes the creation parameters.
        /// </summary>
        /// <param name="experiment">The experiment.</param>
        /// <param name="analysisName">Name of the analysis.</param>
        /// <param name="instanceData">The instance data.</param>
        /// <returns></returns>
        private EndpointGenotypingCreationParameters InitializeCreationParameters(
            DimExperiment experiment,
            string analysisName,
            ModuleData instanceData)
        {
            // initialize creation parameters
            var creationParameters = new EndpointGenotypingCreationParameters();
            // Instance data is stored even when it is null or empty, and the run-time controller
            // hands it to the presenter as is.
            creationParameters.AnalysisName = analysisName;
            creationParameters.InstanceData = instanceData;

            // Only a new analysis, meaning null or empty instance data, asks for dyes. For a saved
            // analysis the dyes stay at the parameters object's default and only the instance data
            // is passed on.
            if ((instanceData == null) || instanceData.IsEmpty)
            {
                // add new analysis
                IEndpointGenotypingSetupService setupService = WorkItem.Services.Get<IEndpointGenotypingSetupService>();
                string[] dyes;
                // Either a false result or a null dye array makes the whole call return null,
                // which AddAnalysis takes as the signal to log and add nothing.
                if (setupService.GetDyesForAnalysis(experiment, out dyes) && (dyes != null))
                {
                    // we know which dyes should be included in the analysis
                    creationParameters.DyesToAnalyze = dyes;
                }
                else
                {
                    // either user cancelled or we don't have enough data to analyse
                    creationParameters = null;
                }
            }

            return creationParameters;
        }

        #endregion Methods

        #region IAnalysisModule Members

        public string AnalysisName
        {
            get
            {
                return "Endpoint Genotyping";
            }
        }

        public string Id
        {
            get
            {
                // ModuleDataIdentifier returns this same string, and the batch result type is
                // built with it too.
                return "EndpointGenotyping";
            }
        }
        #endregion        

        #region AnalysisModule Implementation

        public bool AddAnalysis(string experimentId, string analysisWorkItemId, string analysisWorkspaceId, string analysisName, 
            string analysisId, ModuleData instanceData)
        {
            // add analysis after checking input data
            bool result = false;

            // A failed cast or an unknown experiment id leaves the result false, with no log
            // entry.
            ControlledWorkItem<ExperimentWorkItemController> experimentWorkItem =
                WorkItem.RootWorkItem.WorkItems.Get(experimentId) as ControlledWorkItem
                    <ExperimentWorkItemController>;
            if (experimentWorkItem != null)
            {
                // Let's see if the AnalysisModuleWorkItem instance already exists in RootWorkItem
                // if it does, we'll abort the operation because the module doesn't support multiple instances
                WorkItem analysisModulesWorkItem = experimentWorkItem.WorkItems.Get(analysisWorkItemId);
                // The analysis goes ahead only when the analysis-modules work item already exists
                // under the experiment; otherwise false is returned.
                if (analysisModulesWorkItem != null)
                {
                    // get experiment
                    DimExperiment experiment =
                        experimentWorkItem.Controller.GetDomainModel().DimProject.First().DimExperiment.First();

                    var creationParameters = InitializeCreationParameters(experiment, analysisName, instanceData);

                    // run module if we have all necessary data
                    if (creationParameters != null)
                    {
                        // create controlled work item
                        string itemId = Guid.NewGuid().ToString();
                        ControlledWorkItem<EndpointGenotypingWorkItemController> endpointGenotypingItem =
                            analysisModulesWorkItem.WorkItems.AddNew<ControlledWorkItem<EndpointGenotypingWorkItemController>>
                                (itemId);
                        endpointGenotypingItem.ID = analysisId;

                        // Run must come before Activate, because the activation handler shows the
                        // view in the workspace that Run stores.
                        endpointGenotypingItem.Controller.Run(
                            analysisModulesWorkItem.Workspaces[analysisWorkspaceId], creationParameters);
                        endpointGenotypingItem.Activate();

                        if (!experimentEndpointGenotypingInstances.ContainsKey(experimentId))
                        {
                            experimentEndpointGenotypingInstances.Add(experimentId,
                                                                      new Dictionary<string, ControlledWorkItem
                                                                          <EndpointGenotypingWorkItemController>>());
                        }

                        // Each analysis id may appear only once per experiment; a repeated id
                        // makes Dictionary.Add throw ArgumentException.
                        experimentEndpointGenotypingInstances[experimentId].Add(endpointGenotypingItem.ID, endpointGenotypingItem);

                        result = true;
                    }
                    else
                    {
                        log.InfoFormat(CultureInfo.CurrentCulture, "Creation parameters of the Endpoint Genotyping analysis '{0}' for the experiment id '{1}' were not initialized successfully.",
                                        analysisName, experimentId);
                    }
                }
            }

            return result;
        }

        public bool CanPerformAnalysis(DimExperiment experiment)
        {
            bool result = false;
            // Requires amplification data and at least two detection formats. For example, an
            // experiment with a single detection format returns false, and so does a null
            // experiment.
            if ((experiment != null) && experiment.HasAmplificationData && (experiment.FactDetectionFormat.Count > 1))
            {
                result = true;
            }

            return result;
        }

        public ModuleData GetInstanceData(string experimentId, string analysisInstanceId)
        {
            ModuleData result = null;
            // An unknown experiment id or analysis id throws InvalidOperationException instead of
            // returning null.
            if (experimentEndpointGenotypingInstances.ContainsKey(experimentId))
            {
                Dictionary<string, ControlledWorkItem<EndpointGenotypingWorkItemController>> experimentGenotypingInstances =
                    experimentEndpointGenotypingInstances[experimentId];
                if (experimentGenotypingInstances.ContainsKey(analysisInstanceId))
                {
                    ControlledWorkItem<EndpointGenotypingWorkItemController> cwi =
                        experimentGenotypingInstances[analysisInstanceId];

                    // Goes through the instance controller, which refreshes the layout settings
                    // before serializing.
                    result = cwi.Controller.GetSerializedData();
                }
                else
                {
                    throw new InvalidOperationException(
                        string.Format(
                            CultureInfo.CurrentCulture,
                            "Analysis instance with id '{0}' is not available for the EPG module.",
                            analysisInstanceId));
                }
            }
            else
            {
                throw new InvalidOperationException(
                    string.Format(
                        CultureInfo.CurrentCulture,
                        "Experiment with id '{0}' is not available for the EPG module.",
                        experimentId));
            }

            return result;
        }

        public void RemoveAll(string experimentId, string analysisWorkItemId)
        {
            // Always throws NotSupportedException, so instances can only be removed one at a time
            // through RemoveAnalysis.
            throw new NotSupportedException();
        }

        public void RemoveAnalysis(string experimentId, string analysisInstanceId)
        {
            // Unknown experiment or analysis ids are ignored without an exception, unlike in
            // GetInstanceData.
            if (experimentEndpointGenotypingInstances.ContainsKey(experimentId))
            {
                Dictionary<string, ControlledWorkItem<EndpointGenotypingWorkItemController>> experimentGenotypingInstances =
                    experimentEndpointGenotypingInstances[experimentId];
                if (experimentGenotypingInstances.ContainsKey(analysisInstanceId))
                {
                    // dispose work item
                    WorkItem disposableItem = experimentGenotypingInstances[analysisInstanceId];
                    disposableItem.Dispose(); // this should call back remove subscriptions in the parent
                    // The work item is removed from its parent's collection only after Dispose,
                    // and then from this module's map.
                    disposableItem.Parent.WorkItems.Remove(disposableItem);

                    experimentGenotypingInstances.Remove(analysisInstanceId);

                    // remove entry for experiment id
                    if (experimentGenotypingInstances.Count == 0)
                    {
                        // Keeps the rule that an outer entry exists only while it holds instances.
                        experimentEndpointGenotypingInstances.Remove(experimentId);
                    }
                }
            }
        }

        #endregion

        #region IBatchExportable Members

        public int Export(
            DomainModelContainer domainModelContainer,
            string analysisName,
            ModuleData analysisData,
            IBatchResultType batchResultType,
            DataTable dataTable,
            IGlobalConfigurationService globalConfigurationService,
            IList<string> errors)
        {
            int exportCount = 0; //will be incremented in the end of the loop

            log.DebugFormat("Starting Endpoint Genotyping analysis \"{0}\" batch export.", analysisName);

            // Every argument except errors must be non-null, and the checks run after the start of
            // the export is logged.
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

            // The deserializer fetched here must already have been registered by Run.
            IEpgDataModelDeserializer epgDataModelDeserializer = WorkItem.Services.Get<IEpgDataModelDeserializer>();
            IExperimentInformationService experimentInfoService = WorkItem.Services.Get<IExperimentInformationService>();

            // Only the domain model, the experiment information service, the deserializer, the
            // configuration service and the analysis name reach the builder; every other slot is
            // null. The using block disposes the builder after all rows are written.
            using (DataModelBuilder dataModelBuilder = new DataModelBuilder(
                domainModelContainer,
                null,
                experimentInfoService,
                epgDataModelDeserializer,
                null,
                null,
                null,
                globalConfigurationService,
                null,
                analysisName))
            {
                EndpointGenotypingDataContainer analysisSettings = null;

                try
                {
                    // A DataModelBuildingException stops the export for this analysis: it is
                    // logged, its message is added to errors, and 0 is returned with no rows
                    // added.
                    analysisSettings = dataModelBuilder.ExtractSerializedData(analysisData);
                }
                catch (DataModelBuildingException e)
                {
                    log.Error("Analysis batch export error.", e);
                    errors.Add(e.Message);
                    return 0;
                }

                // Applies the extracted settings to the builder's model before its data source is
                // read.
                dataModelBuilder.UpdateDataModel(analysisSettings);
                EndpointGenotypingDataModel dataModel = dataModelBuilder.DataModel;

                foreach (EndpointGenotypingDataSource batchDataRow in dataModel.DataSource)
                {
                    // Rows removed by settings are skipped and not counted, so the return value
                    // equals the number of rows added to the table.
                    if (!batchDataRow.RemovedBySettings)
                    {
                        DataRow result = dataTable.NewRow();

                        // Values go into the string columns that UpdateResultTableDefinition must
                        // already have added to this table, since a DataRow indexer with an
                        // unknown column name throws.
                        result[BatchExportColumnDefinitions.NumberColumnId] = batchDataRow.Number.Value.ToString(CultureInfo.CurrentCulture);
                        result[BatchExportColumnDefinitions.PositionColumnId] = batchDataRow.Position;
                        result[BatchExportColumnDefinitions.DyeColumnId] = batchDataRow.DyeName;
                        // The Boolean is written as the word Checked or Unchecked.
                        result[BatchExportColumnDefinitions.ExcludedColumnId] = batchDataRow.Excluded ? "Checked" : "Unchecked"; ;
                        result[BatchExportColumnDefinitions.SampleNameColumnId] = batchDataRow.SampleName;
                        result[BatchExportColumnDefinitions.GeneNameColumnId] = batchDataRow.GeneName;
                        // A missing EPF value leaves the cell null. Present values are formatted
                        // with the current culture, and so is Number.
                        result[BatchExportColumnDefinitions.EPFColumnId] = batchDataRow.EPF.HasValue ? batchDataRow.EPF.Value.ToString(CultureInfo.CurrentCulture) : null;
                        result[BatchExportColumnDefinitions.GenotypeColumnId] = batchDataRow.Genotype;
                        result[BatchExportColumnDefinitions.NoteColumnId] = batchDataRow.Notes;
                        result[BatchExportColumnDefinitions.SamplePrepNotesColumnId] = batchDataRow.PreparationNote;

                        dataTable.Rows.Add(result);
                        exportCount++;
                    }
                }
            }

            return exportCount;
        }

        public IEnumerable<IBatchResultType> GetSupportedBatchResultTypes()
        {
            // Returns the single result type listed in batchResultTypes.
            return this.batchResultTypes;
        }

        public void UpdateResultTableDefinition(IBatchResultType batchResultType, DataTable dataTable)
        {
            if (batchResultType == null)
            {
                throw new ArgumentNullException("batchResultType");
            }
            if (dataTable == null)
            {
                throw new ArgumentNullException("dataTable");
            }

            // Adds one string column per entry of batchExportColumns, in that order. Calling this
            // twice on the same table throws, because DataColumnCollection.Add rejects a duplicate
            // column name.
            foreach (KeyValuePair<string, string> column in batchExportColumns)
            {
                var dataColumn = new DataColumn();
                dataColumn.ColumnName = column.Key;
                dataColumn.Caption = column.Value;
                dataColumn.DataType = typeof(string);

                dataTable.Columns.Add(dataColumn);
            }
        }

        /// <summary>
        /// Per-instance list holding one result type, built from the caption in application
        /// settings and the same string that Id returns.
        /// </summary>
        private List<IBatchResultType> batchResultTypes = new List<IBatchResultType>
            {
                new EndpointGenotypingBatchResultType(
                    Properties.Settings.Default.EndpointGenotypingBatchResultCaption,
                    "EndpointGenotyping")
            };
        #endregion

        #region IAnalysisModule Members

        public IEnumerable<IAnalysisInstance> GetAnalysisInstances(string experimentId)
        {
            // An unknown experiment yields an empty list rather than null.
            IEnumerable<IAnalysisInstance> result = new List<IAnalysisInstance>();
            if (this.experimentEndpointGenotypingInstances.ContainsKey(experimentId))
            {
                // Select is deferred, so the controllers are read from the inner dictionary when
                // the caller enumerates the result, not when this method returns.
                result =
                    this.experimentEndpointGenotypingInstances[experimentId]
                        .Select(kvp => kvp.Value.Controller);
            }

            return result;
        }

        #endregion

        #region IFileConvertableModule Members

        public string ModuleDataIdentifier
        {
            get { return Id; }
        }

        public ModuleData Convert(XmlElement[] oldModuleData)
        {
            // Rejects a null array, then hands the whole element array to the converter service
            // registered by Run.
            if (oldModuleData == null)
            {
                throw new ArgumentNullException("oldModuleData");
            }

            IEpgDataModelConverter epgDataModelConverter = WorkItem.Services.Get<IEpgDataModelConverter>();
            return epgDataModelConverter.Convert(oldModuleData);
        }

        #endregion

        /// <summary>
        /// This method adds services
        /// </summary>
        public override void Run()
        {
            // Only registers services; analysis instances are created later through AddAnalysis.
            AddServices();
        }       
    }
}
