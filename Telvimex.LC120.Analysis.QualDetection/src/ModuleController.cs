/*
 * Connects the qualitative detection analysis to the host application. Run registers its services
 * on the root work item; AddAnalysis then creates one child work item per analysis, and later
 * calls serialize, list or remove those instances. Instances sit in a two-level map keyed by
 * experiment id and then analysis id, so an analysis must be added before GetInstanceData can find
 * it. GetInstanceData throws for an unknown id, while RemoveAnalysis ignores one. Batch export is
 * a two-step process: UpdateResultTableDefinition adds a fixed set of string columns, then Export
 * rebuilds the data model from saved module data and writes rows into those columns. Convert
 * passes legacy XML module data to the registered converter service.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI;
using log4net;
using Telvimex.LC120.Analysis.BatchExporter.Interface;
using Telvimex.LC120.Analysis.Interface;
using Telvimex.LC120.Analysis.QualDetection.BatchExport;
using Telvimex.LC120.Analysis.QualDetection.Services;
using Telvimex.LC120.Infrastructure.Common.Analysis;
using Telvimex.LC120.Infrastructure.Interface;
using Telvimex.LC120.Infrastructure.Interface.BusinessEntities;
using Telvimex.LC120.Infrastructure.Interface.DomainModel;
using Telvimex.LC120.Infrastructure.Interface.FileConversion;
using Telvimex.LC120.Infrastructure.Interface.Services;
using Telvimex.LC120.Analysis.QualDetection.DataModel;
using Telvimex.LC120.Infrastructure.Common.DataModel;
using Telvimex.LC120.Infrastructure.Common.Controls.Grids.ResultGridBase;
using System.Xml;

namespace Telvimex.LC120.Analysis.QualDetection
{
    public class ModuleController : WorkItemController, IAnalysisModule, IBatchExportable, IFileConvertableModule
    {
        #region Fields
        /// <summary>
        /// Column id and caption pairs, added to the export table in this order by
        /// UpdateResultTableDefinition. Export fills the columns by id, so an id listed here that
        /// Export never assigns stays empty in every row.
        /// </summary>
        private static readonly List<KeyValuePair<string, string>> batchExportColumns = new List<KeyValuePair<string, string>>
        {
            new KeyValuePair<string, string>(BatchExportColumnDefinitions.PositionColumnId, BatchExportColumnDefinitions.PositionColumnCaption),
            new KeyValuePair<string, string>(BatchExportColumnDefinitions.SampleNameColumnId, BatchExportColumnDefinitions.SampleNameColumnCaption),
            new KeyValuePair<string, string>(BatchExportColumnDefinitions.GeneNameColumnId, BatchExportColumnDefinitions.GeneNameColumnCaption),
            new KeyValuePair<string, string>(BatchExportColumnDefinitions.GeneTypeColumnId, BatchExportColumnDefinitions.GeneTypeColumnCaption),
            new KeyValuePair<string, string>(BatchExportColumnDefinitions.CqColumnId, BatchExportColumnDefinitions.CqColumnCaption),
            new KeyValuePair<string, string>(BatchExportColumnDefinitions.CallColumnId, BatchExportColumnDefinitions.CallColumnCaption),
            new KeyValuePair<string, string>(BatchExportColumnDefinitions.CombinedResultColumnId, BatchExportColumnDefinitions.CombinedResultColumnCaption),
            new KeyValuePair<string, string>(BatchExportColumnDefinitions.FailureColumnId, BatchExportColumnDefinitions.FailureColumnCaption),
            new KeyValuePair<string, string>(BatchExportColumnDefinitions.ExcludedColumnId, BatchExportColumnDefinitions.ExcludedColumnCaption),
            new KeyValuePair<string, string>(BatchExportColumnDefinitions.SampleTypeColumnId, BatchExportColumnDefinitions.SampleTypeColumnCaption),
            new KeyValuePair<string, string>(BatchExportColumnDefinitions.ReplicateGroupColumnId, BatchExportColumnDefinitions.ReplicateGroupColumnCaption),
            new KeyValuePair<string, string>(BatchExportColumnDefinitions.DyeColumnId, BatchExportColumnDefinitions.DyeColumnCaption),
            new KeyValuePair<string, string>(BatchExportColumnDefinitions.EditedCallColumnId, BatchExportColumnDefinitions.EditedCallColumnCaption),
            new KeyValuePair<string, string>(BatchExportColumnDefinitions.SlopeColumnId, BatchExportColumnDefinitions.SlopeColumnCaption),
            new KeyValuePair<string, string>(BatchExportColumnDefinitions.EPFColumnId, BatchExportColumnDefinitions.EPFColumnCaption),
            new KeyValuePair<string, string>(BatchExportColumnDefinitions.NoteColumnId, BatchExportColumnDefinitions.NoteColumnCaption),
            new KeyValuePair<string, string>(BatchExportColumnDefinitions.SamplePrepNotesColumnId, BatchExportColumnDefinitions.SamplePrepNotesColumnCaption),
            new KeyValuePair<string, string>(BatchExportColumnDefinitions.NumberColumnId, BatchExportColumnDefinitions.NumberColumnCaption)
        };

        /// <summary>
        /// The single batch result type this module offers. UpdateResultTableDefinition casts
        /// whatever type it receives to QualDetectionBatchResultType.
        /// </summary>
        private List<IBatchResultType> batchResultTypes = new List<IBatchResultType>
        {
             new QualDetectionBatchResultType(Properties.Resources.QualDetectionBatchResultCaption, "QualDetection")
        };

        /// <summary>
        /// Written for a missing gene type or combined result. A missing Cq, call, slope or EPF is
        /// written as null instead.
        /// </summary>
        private const string NotAvailableText = "N/A";

        /// <summary>
        /// Experiment id to (analysis id to work item). The inner key is the analysis id assigned
        /// to the work item's ID, not the GUID it was added under.
        /// </summary>
        private Dictionary<string, Dictionary<string, ControlledWorkItem<QualDetectionWorkItemController>>> experimentQualDetectionInstances = new Dictionary<string, Dictionary<string, ControlledWorkItem<QualDetectionWorkItemController>>>();

        private static readonly ILog log = LogManager.GetLogger(typeof(ModuleController));
        #endregion Fields

        #region Properties
        /// <summary>
        /// Display name taken from the module's resources.
        /// </summary>
        public string AnalysisName 
        {
            get
            {
                return Properties.Resources.AnalysisName;
            }
        }

        /// <summary>
        /// Gets the Id of this module.
        /// </summary>
        /// <value>
        /// This is required to identify the data module while storing an analysis in the gen file.
        /// </value>
        public string Id 
        {
            get
            {
                return "QualDetection";
            }
        }

        /// <summary>
        /// Same value as Id, "QualDetection".
        /// </summary>
        public string ModuleDataIdentifier
        {
            get
            {
                return Id;
            }
        }
        #endregion Properties

        #region Methods
        /// <summary>
        /// Returns false without throwing in three cases: the experiment is not a controlled
        /// experiment work item, the analysis work item is missing, or the setup dialog for a new
        /// analysis is not confirmed. Only the first project and that project's first experiment
        /// are passed on to parameter setup.
        /// </summary>
        public bool AddAnalysis(string experimentId, string analysisWorkItemId, string analysisWorkspaceId, string analysisName, string analysisId, ModuleData instanceData)
        {
            bool result = false;

            ControlledWorkItem<ExperimentWorkItemController> expWorkItem = WorkItem.RootWorkItem.WorkItems.Get(experimentId) as ControlledWorkItem<ExperimentWorkItemController>;
            if (expWorkItem != null)
            {
                WorkItem analysisWorkItem = expWorkItem.WorkItems.Get(analysisWorkItemId);
                if (analysisWorkItem != null)
                {
                    // First() throws InvalidOperationException if the domain model has no project
                    // or the project has no experiment.
                    var targets = expWorkItem.Controller.GetDomainModel().DimProject.First().DimExperiment.First();

                    var parameters = InitializeCreationParameters(targets, analysisName, instanceData);

                    if (parameters != null)
                    {
                        // The child is added under a fresh GUID and then given analysisId as its
                        // ID, which becomes the key that the other methods use to look it up.
                        var workItemInstanceId = Guid.NewGuid().ToString();
                        var controlledWorkItem = analysisWorkItem.WorkItems.AddNew<ControlledWorkItem<QualDetectionWorkItemController>>(workItemInstanceId);
                        controlledWorkItem.ID = analysisId;

                        // The controller receives its workspace and creation parameters before the
                        // work item is activated.
                        controlledWorkItem.Controller.Run(analysisWorkItem.Workspaces[analysisWorkspaceId], parameters);
                        controlledWorkItem.Activate();

                        if (!experimentQualDetectionInstances.ContainsKey(experimentId))
                        {
                            experimentQualDetectionInstances.Add(experimentId, new Dictionary<string, ControlledWorkItem<QualDetectionWorkItemController>>());
                        }

                        // Analysis ids must be unique within an experiment. A repeated id makes
                        // Dictionary.Add throw ArgumentException, even though the new work item
                        // has already been created and run.
                        experimentQualDetectionInstances[experimentId].Add(controlledWorkItem.ID, controlledWorkItem);
                        result = true;
                    }
                    else
                    {
                        log.InfoFormat(CultureInfo.CurrentCulture, "Creation parameters of the Qual detection analysis '{0}' for the experiment id '{1}' were not initialized successfully.", analysisName, experimentId);
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// A null experiment gives false. Otherwise the result depends only on whether the
        /// experiment has amplification data.
        /// </summary>
        public bool CanPerformAnalysis(DimExperiment experiment)
        {
            bool canPerformtAnalysis = false;
            if (experiment != null)
            {
                canPerformtAnalysis = experiment.HasAmplificationData;
            }

            return canPerformtAnalysis;
        }

        /// <summary>
        /// Appends the rows to the given table and returns how many were appended. analysisName and
        /// errors are not checked, and errors may be null. The table is expected to have the
        /// columns created by UpdateResultTableDefinition.
        /// </summary>
        public int Export(DomainModelContainer domainModelContainer, string analysisName, ModuleData analysisData, IBatchResultType batchResultType, DataTable dataTable, IGlobalConfigurationService globalConfigurationService, IList<string> errors)
        {
            log.DebugFormat("Starting Qualitative Detection analysis \"{0}\" batch export.", analysisName);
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

            // Counts every appended row, including rows whose Number is null and so carry no data.
            int rowNumber = 0;
            IQualDetectionDataModelDeserializer deserializer = WorkItem.Services.Get<IQualDetectionDataModelDeserializer>();
            using (DataModelBuilder dataModelBuilder = new DataModelBuilder(domainModelContainer, null, deserializer, null, globalConfigurationService, analysisName))
            {
                QualDetectionAnalysisDataContainer dataContainer = null;
                try
                {
                    // If deserialization fails, the error is logged, its message is added to
                    // errors when that list is supplied, and 0 is returned with no rows added.
                    dataContainer = dataModelBuilder.ExtractSerializedData(analysisData);
                }
                catch (DataModelBuildingException ex)
                {
                    log.Error("Analysis batch export error.", ex);
                    if (errors != null)
                    {
                        errors.Add(ex.Message);
                    }
                    return 0;
                }
                // The deserialized container is applied to the builder's data model before its
                // data sources are read.
                dataModelBuilder.UpdateDataModel(dataContainer);
                foreach (QualDetectionDataSource dataSource in dataModelBuilder.DataModel.DataSource)
                {
                    // Data sources flagged as removed by settings produce no row at all.
                    if (!dataSource.RemovedBySettings)
                    {
                        DataRow dataRow = dataTable.NewRow();
                        // A data source with a null Number still adds a row and counts toward the
                        // total, but every column in that row is left empty.
                        if (dataSource.Number != null)
                        {
                            dataRow[BatchExportColumnDefinitions.PositionColumnId] = dataSource.Position;
                            dataRow[BatchExportColumnDefinitions.SampleNameColumnId] = dataSource.SampleName;
                            dataRow[BatchExportColumnDefinitions.GeneNameColumnId] = dataSource.GeneName;
                            dataRow[BatchExportColumnDefinitions.GeneTypeColumnId] = ((dataSource.GeneType != null) ? dataSource.GeneTypeDescription : NotAvailableText);
                            // Numeric values are formatted with the current culture, so the
                            // decimal separator follows the user's locale; for example, 25.5
                            // becomes "25,5" under a German culture.
                            dataRow[BatchExportColumnDefinitions.CqColumnId] = ((dataSource.Cq != null) ? dataSource.Cq.Value.ToString(CultureInfo.CurrentCulture) : null);
                            dataRow[BatchExportColumnDefinitions.CallColumnId] = ((dataSource.Call != null) ? dataSource.Call.GetDescription() : null);
                            dataRow[BatchExportColumnDefinitions.CombinedResultColumnId] = ((dataSource.CombinedResult != null) ? dataSource.CombinedResult.GetDescription() : NotAvailableText);
                            dataRow[BatchExportColumnDefinitions.FailureColumnId] = dataSource.Failure;
                            // Because every export column has type string, booleans are written as
                            // the words "Checked" or "Unchecked".
                            dataRow[BatchExportColumnDefinitions.ExcludedColumnId] = ((dataSource.Excluded) ? "Checked" : "Unchecked");
                            dataRow[BatchExportColumnDefinitions.SampleTypeColumnId] = dataSource.SampleType;
                            dataRow[BatchExportColumnDefinitions.ReplicateGroupColumnId] = dataSource.Replicate;
                            dataRow[BatchExportColumnDefinitions.DyeColumnId] = dataSource.DyeName;
                            dataRow[BatchExportColumnDefinitions.EditedCallColumnId] = ((dataSource.EditedCall) ? "Checked" : "Unchecked");
                            dataRow[BatchExportColumnDefinitions.SlopeColumnId] = ((dataSource.Slope != null) ? dataSource.Slope.Value.ToString(CultureInfo.CurrentCulture) : null);
                            dataRow[BatchExportColumnDefinitions.EPFColumnId] = ((dataSource.EPF != null) ? dataSource.EPF.Value.ToString(CultureInfo.CurrentCulture) : null);
                            dataRow[BatchExportColumnDefinitions.NoteColumnId] = dataSource.Notes;
                            dataRow[BatchExportColumnDefinitions.SamplePrepNotesColumnId] = dataSource.PreparationNote;
                            dataRow[BatchExportColumnDefinitions.NumberColumnId] = dataSource.Number;
                        }
                        dataTable.Rows.Add(dataRow);
                        rowNumber++;
                    }
                }
            }
            
            return rowNumber;
        }

        /// <summary>
        /// Both an unknown experiment and an unknown analysis id throw InvalidOperationException.
        /// Null is returned only if the controller's serialization returns null.
        /// </summary>
        public ModuleData GetInstanceData(string experimentId, string analysisInstanceId)
        {
            ModuleData result = null;

            if (experimentQualDetectionInstances.ContainsKey(experimentId))
            {
                var instances = experimentQualDetectionInstances[experimentId];
                if (instances.ContainsKey(analysisInstanceId))
                {
                    ControlledWorkItem<QualDetectionWorkItemController> wiController = instances[analysisInstanceId];
                    result = wiController.Controller.GetSerializedData();
                }
                else
                {
                    throw new InvalidOperationException(string.Format(CultureInfo.CurrentCulture, "Analysis instance with id '{0}' is not available for the Qual Detection module.", analysisInstanceId));
                }
            }
            else
            {
                throw new InvalidOperationException(string.Format(CultureInfo.CurrentCulture, "Experiment with id '{0}' is not available for the Qual Detection module.", experimentId));
            }

            return result;
        }

        /// <summary>
        /// Returns the module's own list object, so every caller sees the same single entry.
        /// </summary>
        public IEnumerable<IBatchResultType> GetSupportedBatchResultTypes()
        {
            return batchResultTypes;
        }

        /// <summary>
        /// Unknown experiment or analysis ids are ignored silently. After the last analysis of an
        /// experiment is removed, the experiment entry is dropped too. From then on,
        /// GetInstanceData throws for that experiment and GetAnalysisInstances returns an empty
        /// sequence.
        /// </summary>
        public void RemoveAnalysis(string experimentId, string analysisInstanceId)
        {
            if (experimentQualDetectionInstances.ContainsKey(experimentId))
            {
                Dictionary<string, ControlledWorkItem<QualDetectionWorkItemController>> instances = experimentQualDetectionInstances[experimentId];
                if (instances.ContainsKey(analysisInstanceId))
                {
                    // The work item is disposed, detached from its parent's collection, and then
                    // removed from the tracking map.
                    WorkItem workItem = instances[analysisInstanceId];
                    workItem.Dispose();
                    workItem.Parent.WorkItems.Remove(workItem);
                    instances.Remove(analysisInstanceId);

                    // Dropping empty inner maps keeps an experiment id present in the map only
                    // while it has at least one live analysis.
                    if (instances.Count == 0)
                    {
                        experimentQualDetectionInstances.Remove(experimentId);
                    }
                }
            }
        }

        /// <summary>
        /// The only start-up work is registering services, which AddAnalysis, Export and Convert
        /// later fetch.
        /// </summary>
        public override void Run()
        {
            AddServices();
        }

        /// <summary>
        /// Adds one string column for each batchExportColumns entry, in list order.
        /// DataColumnCollection.Add throws DuplicateNameException if the table already has a column
        /// with that name, so each table takes this definition only once.
        /// </summary>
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

            // An argument that is not a QualDetectionBatchResultType throws InvalidCastException
            // here, before any column is added.
            QualDetectionBatchResultType result = (QualDetectionBatchResultType)batchResultType;

            foreach (var pair in batchExportColumns)
            {
                using (DataColumn column = new DataColumn())
                {
                    column.ColumnName = pair.Key;
                    column.Caption = pair.Value;
                    column.DataType = typeof(string);

                    dataTable.Columns.Add(column);
                }
            }
        }

        /// <summary>
        /// Registers four services on the root work item, each under its interface type, for later
        /// retrieval with Services.Get.
        /// </summary>
        private void AddServices()
        {
            WorkItem.RootWorkItem.Services.AddNew<QualDetectionSetupService, IQualDetectionSetupService>();
            WorkItem.RootWorkItem.Services.AddNew<QualDetectionDataModelDeserializer, IQualDetectionDataModelDeserializer>();
            WorkItem.RootWorkItem.Services.AddNew<QualDetectionDataModelSerializer, IQualDetectionDataModelSerializer>();
            WorkItem.RootWorkItem.Services.AddNew<QualDetectionDataModelConverter, IQualDetectionDataModelConverter>();
        }

        /// <summary>
        /// Returns null only when the setup service is present and its dialog result is anything
        /// other than OK. When saved instance data is supplied, no dialog is shown and
        /// InternalControlDye is left unset, because the analysis is being restored rather than
        /// created.
        /// </summary>
        private QualDetectionCreationParameters InitializeCreationParameters(DimExperiment experiment, string analysisName, ModuleData instanceData)
        {
            QualDetectionCreationParameters parameters = new QualDetectionCreationParameters();
            parameters.AnalysisName = analysisName;
            parameters.InstanceData = instanceData;

            // A null or empty ModuleData counts as a new analysis, which needs the user to choose
            // the internal control dye.
            if (instanceData == null || instanceData.IsEmpty)
            {
                var setupService = WorkItem.Services.Get<IQualDetectionSetupService>();
                // If no setup service is available, the parameters are still returned, but without
                // an internal control dye.
                if (setupService != null)
                {
                    string icDye;
                    var result = setupService.GetIcDyeForAnalysis(experiment, out icDye);

                    if (result == DialogResult.OK)
                    {
                        parameters.InternalControlDye = icDye;
                    }
                    else
                    {
                        parameters = null;
                    }
                }
            }

            return parameters;
        }

        /// <summary>
        /// Returns an empty list for an unknown experiment. Otherwise it returns a lazy projection
        /// over that experiment's inner map, so enumeration reflects the map's contents at the time
        /// it is enumerated.
        /// </summary>
        public IEnumerable<IAnalysisInstance> GetAnalysisInstances(string experimentId)
        {
            IEnumerable<IAnalysisInstance> instances = new List<IAnalysisInstance>();

            if (experimentQualDetectionInstances.ContainsKey(experimentId))
            {
                instances = experimentQualDetectionInstances[experimentId].Select(entry => entry.Value.Controller);   
            }

            return instances;
        }

        /// <summary>
        /// A null array throws ArgumentNullException. Any other input is handed to the converter
        /// service and its result is returned as is.
        /// </summary>
        public ModuleData Convert(XmlElement[] oldModuleData)
        {
            if (oldModuleData == null)
            {
                throw new ArgumentNullException("oldModuleData");
            }

            IQualDetectionDataModelConverter converter = WorkItem.Services.Get<IQualDetectionDataModelConverter>();
            return converter.Convert(oldModuleData);
        }
        #endregion Methods
    }
}
