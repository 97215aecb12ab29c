/*
 * Plugs the relative quantification analysis into the host. Run registers its services on the root
 * work item, and the other members read them back through this controller's WorkItem. AddAnalysis
 * creates a child work item for each analysis and records it in experimentRelQuantInstances, keyed
 * first by experiment ID and then by analysis ID. GetInstanceData, GetAnalysisInstances and
 * RemoveAnalysis read or shrink that same map. For batch export, UpdateResultTableDefinition must
 * shape the DataTable before Export fills it, because Export writes cells by column ID and both
 * pick the per-well or statistical column set from the result type. Convert hands old XML module
 * data to the converter service.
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
using Telvimex.LC120.Analysis.RelQuant.BatchExport;
using Telvimex.LC120.Analysis.RelQuant.DataModel;
using Telvimex.LC120.Analysis.RelQuant.Properties;
using Telvimex.LC120.Analysis.RelQuant.Services;
using Telvimex.LC120.Infrastructure.Common;
using Telvimex.LC120.Infrastructure.Common.Analysis;
using Telvimex.LC120.Infrastructure.Common.AnalysisModel.Quant;
using Telvimex.LC120.Infrastructure.Interface;
using Telvimex.LC120.Infrastructure.Interface.BusinessEntities;
using Telvimex.LC120.Infrastructure.Interface.DomainModel;
using Telvimex.LC120.Infrastructure.Interface.FileConversion;
using Telvimex.LC120.Infrastructure.Interface.Services;

namespace Telvimex.LC120.Analysis.RelQuant
{
    /// <summary>
    /// RelQuant's Analysis Module class
    /// </summary>
    public class ModuleController : WorkItemController, IAnalysisModule, IBatchExportable, IFileConvertableModule
    {
        /// <summary>
        /// Logger
        /// </summary>
        private static readonly ILog log =
            LogManager.GetLogger(typeof(ModuleController));

        /// <summary>
        /// Properties defining the supported batch results
        /// </summary>
        private readonly List<IBatchResultType> batchResultTypes =
            new List<IBatchResultType>
                {
                    new RelQuantBatchResultType(
                        Settings.Default.RelQuantBatchResultCaption,
                        false,
                        "RelQuant"),
                    new RelQuantBatchResultType(
                        Settings.Default.RelQuantStatisticBatchResultCaption,
                        true,
                        "RelQuant")
                };

        /// <summary>
        /// Static collection of all batch export column definitions.  This list
        /// is kept here so we have a consistent list of column ID/Header
        /// declarations that remains constant throughout the source code.
        /// </summary>
        private static readonly List<KeyValuePair<string, string>> BatchExportColumns =
            new List<KeyValuePair<string, string>>
                {
                    new KeyValuePair<string, string>(
                        BatchExportColumnDefinitions.PositionColumnId,
                        BatchExportColumnDefinitions.PositionColumnCaption),
                    new KeyValuePair<string, string>(
                        BatchExportColumnDefinitions.SampleNameColumnId,
                        BatchExportColumnDefinitions.SampleNameColumnCaption),
                    new KeyValuePair<string, string>(
                        BatchExportColumnDefinitions.GeneNameColumnId,
                        BatchExportColumnDefinitions.GeneNameColumnCaption),
                    new KeyValuePair<string, string>(
                        BatchExportColumnDefinitions.ConditionNameColumnId,
                        BatchExportColumnDefinitions.ConditionNameColumnCaption),
                    new KeyValuePair<string, string>(
                        BatchExportColumnDefinitions.CqColumnId,
                        BatchExportColumnDefinitions.CqColumnCaption),
                    new KeyValuePair<string, string>(
                        BatchExportColumnDefinitions.CqMeanColumnId,
                        BatchExportColumnDefinitions.CqMeanColumnCaption),
                    new KeyValuePair<string, string>(
                        BatchExportColumnDefinitions.CqErrorColumnId,
                        BatchExportColumnDefinitions.CqErrorColumnCaption),
                    new KeyValuePair<string, string>(
                        BatchExportColumnDefinitions.ExcludedColumnId,
                        BatchExportColumnDefinitions.ExcludedColumnCaption),
                    new KeyValuePair<string, string>(
                        BatchExportColumnDefinitions.SampleTypeColumnId,
                        BatchExportColumnDefinitions.SampleTypeColumnCaption),
                    new KeyValuePair<string, string>(
                        BatchExportColumnDefinitions.SampleTypeRqColumnId,
                        BatchExportColumnDefinitions.SampleTypeRqColumnCaption),
                    new KeyValuePair<string, string>(
                        BatchExportColumnDefinitions.GeneTypeColumnId,
                        BatchExportColumnDefinitions.GeneTypeColumnCaption),
                    new KeyValuePair<string, string>(
                        BatchExportColumnDefinitions.ConditionTypeColumnId,
                        BatchExportColumnDefinitions.ConditionTypeColumnCaption),
                    new KeyValuePair<string, string>(
                        BatchExportColumnDefinitions.ReplicateGroupColumnId,
                        BatchExportColumnDefinitions.ReplicateGroupColumnCaption),
                    new KeyValuePair<string, string>(
                        BatchExportColumnDefinitions.RatioColumnId,
                        BatchExportColumnDefinitions.RatioColumnCaption),
                    new KeyValuePair<string, string>(
                        BatchExportColumnDefinitions.RatioErrorColumnId,
                        BatchExportColumnDefinitions.RatioErrorColumnCaption),
                    new KeyValuePair<string, string>(
                        BatchExportColumnDefinitions.NormalizedRatioColumnId,
                        BatchExportColumnDefinitions.NormalizedRatioColumnCaption),
                    new KeyValuePair<string, string>(
                        BatchExportColumnDefinitions.NormalizedRatioErrorColumnId,
                        BatchExportColumnDefinitions.NormalizedRatioErrorColumnCaption),
                    new KeyValuePair<string, string>(
                        BatchExportColumnDefinitions.ScaledRatioColumnId,
                        BatchExportColumnDefinitions.ScaledRatioColumnCaption),
                    new KeyValuePair<string, string>(
                        BatchExportColumnDefinitions.ScaledRatioErrorColumnId,
                        BatchExportColumnDefinitions.ScaledRatioErrorColumnCaption),                   
                    new KeyValuePair<string, string>(
                        BatchExportColumnDefinitions.DyeColumnId,
                        BatchExportColumnDefinitions.DyeColumnCaption),
                    new KeyValuePair<string, string>(
                        BatchExportColumnDefinitions.EditedCallColumnId,
                        BatchExportColumnDefinitions.EditedCallColumnCaption),
                    new KeyValuePair<string, string>(
                        BatchExportColumnDefinitions.FailureColumnId,
                        BatchExportColumnDefinitions.FailureColumnCaption),
                    new KeyValuePair<string, string>(
                        BatchExportColumnDefinitions.SlopeColumnId,
                        BatchExportColumnDefinitions.SlopeColumnCaption),
                    new KeyValuePair<string, string>(
                        BatchExportColumnDefinitions.EPFColumnId,
                        BatchExportColumnDefinitions.EPFColumnCaption),
                    new KeyValuePair<string, string>(
                        BatchExportColumnDefinitions.NoteColumnId,
                        BatchExportColumnDefinitions.NoteColumnCaption),
                    new KeyValuePair<string, string>(
                        BatchExportColumnDefinitions.SamplePrepNotesColumnId,
                        BatchExportColumnDefinitions.SamplePrepNotesColumnCaption),
                    new KeyValuePair<string, string>(
                        BatchExportColumnDefinitions.NumberColumnId,
                        BatchExportColumnDefinitions.NumberColumnCaption)
                };

        /// <summary>
        /// Static collection of all batch export column definitions.  This list
        /// is kept here so we have a consistent list of column ID/Header
        /// declarations that remains constant throughout the source code.
        /// </summary>
        private static readonly List<KeyValuePair<string, string>> batchExportStatisticalColumns =
            new List<KeyValuePair<string, string>>
                {
                    new KeyValuePair<string, string>(
                        BatchExportColumnDefinitions.MasterReplicateStatisticalColumnId,
                        BatchExportColumnDefinitions.MasterReplicateStatisticalColumnCaption),
                    new KeyValuePair<string, string>(
                        BatchExportColumnDefinitions.SampleNameStatisticalColumnId,
                        BatchExportColumnDefinitions.SampleNameStatisticalColumnCaption),
                    new KeyValuePair<string, string>(
                        BatchExportColumnDefinitions.GeneNameStatisticalColumnId,
                        BatchExportColumnDefinitions.GeneNameStatisticalColumnCaption),
                    new KeyValuePair<string, string>(
                        BatchExportColumnDefinitions.ConditionNameStatisticalColumnId,
                        BatchExportColumnDefinitions.ConditionNameStatisticalColumnCaption),
                    new KeyValuePair<string, string>(
                        BatchExportColumnDefinitions.RatioStatisticalColumnId,
                        BatchExportColumnDefinitions.RatioStatisticalColumnCaption),
                    new KeyValuePair<string, string>(
                        BatchExportColumnDefinitions.RatioErrorStatisticalColumnId,
                        BatchExportColumnDefinitions.RatioErrorStatisticalColumnCaption),
                    new KeyValuePair<string, string>(
                        BatchExportColumnDefinitions.NormalizedRatioStatisticalColumnId,
                        BatchExportColumnDefinitions.NormalizedRatioStatisticalColumnCaption),
                    new KeyValuePair<string, string>(
                        BatchExportColumnDefinitions.NormalizedRatioErrorStatisticalColumnId,
                        BatchExportColumnDefinitions.NormalizedRatioErrorStatisticalColumnCaption),
                    new KeyValuePair<string, string>(
                        BatchExportColumnDefinitions.ScaledRatioStatisticalColumnId,
                        BatchExportColumnDefinitions.ScaledRatioStatisticalColumnCaption),
                    new KeyValuePair<string, string>(
                        BatchExportColumnDefinitions.ScaledRatioErrorStatisticalColumnId,
                        BatchExportColumnDefinitions.ScaledRatioErrorStatisticalColumnCaption),
                    new KeyValuePair<string, string>(
                        BatchExportColumnDefinitions.CqMeanStatisticalColumnId,
                        BatchExportColumnDefinitions.CqMeanStatisticalColumnCaption),
                    new KeyValuePair<string, string>(
                        BatchExportColumnDefinitions.CqErrorStatisticalColumnId,
                        BatchExportColumnDefinitions.CqErrorStatisticalColumnCaption),
                    new KeyValuePair<string, string>(
                        BatchExportColumnDefinitions.SampleTypeStatisticalColumnId,
                        BatchExportColumnDefinitions.SampleTypeStatisticalColumnCaption),
                    new KeyValuePair<string, string>(
                        BatchExportColumnDefinitions.SampleTypeRqStatisticalColumnId,
                        BatchExportColumnDefinitions.SampleTypeRqStatisticalColumnCaption),
                    new KeyValuePair<string, string>(
                        BatchExportColumnDefinitions.GeneTypeStatisticalColumnId,
                        BatchExportColumnDefinitions.GeneTypeStatisticalColumnCaption),
                    new KeyValuePair<string, string>(
                        BatchExportColumnDefinitions.ConditionTypeStatisticalColumnId,
                        BatchExportColumnDefinitions.ConditionTypeStatisticalColumnCaption),
                    new KeyValuePair<string, string>(
                        BatchExportColumnDefinitions.ExcludedStatisticalColumnId,
                        BatchExportColumnDefinitions.ExcludedStatisticalColumnCaption),               
                    new KeyValuePair<string, string>(
                        BatchExportColumnDefinitions.DyeStatisticalColumnId,
                        BatchExportColumnDefinitions.DyeStatisticalColumnCaption),
                    new KeyValuePair<string, string>(
                        BatchExportColumnDefinitions.FailureStatisticalColumnId,
                        BatchExportColumnDefinitions.FailureStatisticalColumnCaption),
                    new KeyValuePair<string, string>(
                        BatchExportColumnDefinitions.ReplicatePositionsStatisticalColumnId,
                        BatchExportColumnDefinitions.ReplicatePositionsStatisticalColumnCaption),
                    new KeyValuePair<string, string>(
                        BatchExportColumnDefinitions.NumberStatisticalColumnId,
                        BatchExportColumnDefinitions.NumberStatisticalColumnCaption)
                };
        
        /// <summary>
        /// Experiment specific analysis instances
        /// Key: experiment ID
        /// Value: list pairing analysis instance ID with analysis work item
        /// </summary>
        private Dictionary<string, Dictionary<string, ControlledWorkItem<RelQuantWorkItemController>>>
            experimentRelQuantInstances =
                new Dictionary<string, Dictionary<string, ControlledWorkItem<RelQuantWorkItemController>>>();

        #region Module Entry Implementation

        /// <summary>
        /// Method called when module is loaded.  Should add services
        /// and commands.
        /// </summary>
        public override void Run()
        {
            // Run only registers services. No analysis instance exists until AddAnalysis is
            // called, so the per-experiment map starts empty.
            AddServices();
        }

        /// <summary>
        /// Add services to the RootWorkItem. These services can then be retrieved by other
        /// modules.
        /// </summary>
        private void AddServices()
        {
            // Each AddNew call creates the concrete class and registers it under its interface on
            // the root work item rather than on this module's own work item. That makes the
            // services reachable from other modules' work items as well.
            // InitializeCreationParameters, Export and Convert later fetch the setup service, the
            // deserializer and the converter through WorkItem.Services, so these registrations
            // have to exist before those calls.
            WorkItem.RootWorkItem.Services.AddNew<RelQuantCalculator, IRelQuantCalculator>();
            // The setup service registered here is the one InitializeCreationParameters asks for
            // the default melting step number when a brand-new analysis is created.
            WorkItem.RootWorkItem.Services.AddNew<RelQuantSetupService, IRelQuantSetupService>();
            // The deserializer registered here is handed to the DataModelBuilder in Export to turn
            // serialized module data back into an analysis data model.
            WorkItem.RootWorkItem.Services.AddNew<RelQuantDataModelDeserializer, IRelQuantDataModelDeserializer>();
            WorkItem.RootWorkItem.Services.AddNew<RelQuantDataModelSerializer, IRelQuantDataModelSerializer>();
            // The converter registered here is the one Convert delegates to when old XML module
            // data has to be upgraded.
            WorkItem.RootWorkItem.Services.AddNew<RelQuantDataModelConverter, IRelQuantDataModelConverter>();
        }

        #endregion

        #region IAnalysisModule Members

        /// <summary>
        /// Gets the display name of the analysis - RelQuant
        /// </summary>
        /// <value>The localized display name of the analysis.</value>
        public string AnalysisName
        {
            // Returns a fixed literal, so the display name does not change with the current
            // culture.
            get { return "Rel Quant"; }
        }

        /// <summary>
        /// Gets the ID of the analysis - RelQuant
        /// </summary>
        public string Id
        {
            // The same literal is returned by ModuleDataIdentifier and is passed as the identifier
            // to both entries of batchResultTypes. Changing it here alone would make those values
            // disagree.
            get { return "RelQuant"; }
        }

        /// <summary>
        /// Adds an rel-quant analysis.
        /// </summary>
        /// <param name="experimentId">The unique ID of the experiment that this analysis is to be executed on.</param>
        /// <param name="analysisWorkItemId">The ID of the work item of the analysis.</param>
        /// <param name="analysisWorkspaceId">The workspace where the analysis should be docking.</param>
        /// <param name="analysisName">The name of the analysis.</param>
        /// <param name="analysisId">The ID of the analysis.</param>
        /// <param name="instanceData">
        /// The previously serialized data structure with which the analysis instance is to be restored.
        /// This parameter can be null, if the instance does not have the analysis created before.
        /// </param>
        /// <returns>True if the analysis instance was successfully created; otherwise, false.</returns>
        public bool AddAnalysis(
            string experimentId,
            string analysisWorkItemId,
            string analysisWorkspaceId,
            string analysisName,
            string analysisId,
            ModuleData instanceData)
        {
            // Stays false when the experiment or analysis work item cannot be found or when the
            // user cancels. In those cases nothing is thrown and nothing is added to
            // experimentRelQuantInstances.
            bool result = false;
            
            // Getting the work item of the specified experiment
            var experimentWorkItem =
                WorkItem.RootWorkItem.WorkItems.Get(experimentId) as ControlledWorkItem<ExperimentWorkItemController>;

            // The cast uses "as", so a missing ID and a work item with a different controller type
            // both give null. The method then returns false without logging anything.
            if (experimentWorkItem != null)
            {
                // Getting the work item of the specified analysis
                WorkItem analysisWorkItem = experimentWorkItem.WorkItems.Get(analysisWorkItemId);

                // The analysis work item is looked up among the experiment work item's children,
                // not on the root. The new RelQuant work item is later created beneath it.
                if (analysisWorkItem != null)
                {
                    // First() throws InvalidOperationException when the domain model has no
                    // project or the first project has no experiment. Only the first experiment of
                    // the first project is used, whatever experimentId was passed.
                    DimExperiment experiment = experimentWorkItem.Controller.GetDomainModel().DimProject.First().DimExperiment.First();

                    // Initializing the creation parameters
                    QuantCreationParameters infoFromForm = InitializeCreationParameters(experiment, analysisName, instanceData);

                    // A null here can only come from InitializeCreationParameters when the setup
                    // service reports false, which this method treats and logs as a user
                    // cancellation.
                    if (infoFromForm != null)
                    {

                        // Getting a unique ID for the analysis work item
                        string workItemId = Guid.NewGuid().ToString();

                        // The child is registered in the analysis work item's collection under a
                        // fresh GUID, so the AddNew key never collides. Only afterwards is ID
                        // replaced, which means the parent collection and this class's map know
                        // the item by different keys.
                        var newAnalysisWorkItem =
                            analysisWorkItem.WorkItems.AddNew<ControlledWorkItem<RelQuantWorkItemController>>(workItemId);
                        // Overwrite the work item ID with the original so that the analysis will be
                        // assigned to the correct row in the analysis selection list.
                        newAnalysisWorkItem.ID = analysisId;
                        // The controller is started with the named workspace of the analysis work
                        // item and with the creation parameters. This happens before Activate, so
                        // the view exists when the window is raised.
                        newAnalysisWorkItem.Controller.Run(
                            analysisWorkItem.Workspaces[analysisWorkspaceId],
                            infoFromForm);

                        // Shows the Rel Quant window and raises it
                        newAnalysisWorkItem.Activate();

                        // Save the reference of the new analysis instance in the dictionary
                        if (!experimentRelQuantInstances.ContainsKey(experimentId))
                        {
                            // The inner dictionary for an experiment is created lazily on its
                            // first analysis and is removed again by RemoveAnalysis once its last
                            // analysis is gone.
                            experimentRelQuantInstances.Add(
                                experimentId,
                                new Dictionary<string, ControlledWorkItem<RelQuantWorkItemController>>());
                        }

                        // The key is the overwritten ID, that is analysisId, which is what
                        // GetInstanceData and RemoveAnalysis are called with. Dictionary.Add
                        // throws ArgumentException if that analysis ID is already tracked for the
                        // experiment. By then the work item has already been created and
                        // activated.
                        experimentRelQuantInstances[experimentId].Add(newAnalysisWorkItem.ID, newAnalysisWorkItem);

                        // True is reported only after the instance is running, activated and
                        // recorded in the map.
                        result = true;
                    }
                    else
                    {
                        // Cancellation is logged at info level and the method returns false. It is
                        // not treated as an error.
                        log.InfoFormat(
                            CultureInfo.CurrentCulture,
                            "Rel Quant analysis '{0}' creation for the experiment id '{1}' was canceled by the user.",
                            analysisName,
                            experimentId);
                    }
                }
            }

            // Callers learn of a failed lookup or a cancellation only through this false value.
            return result;
        }

        /// <summary>
        /// Check to see if the analysis can be performed for the passed
        /// domain model experiment
        /// </summary>
        /// <param name="experiment">Experiment domain model object</param>
        /// <returns>True or False indicating whether the analysis
        /// can be performed on the experiment</returns>
        public bool CanPerformAnalysis(DimExperiment experiment)
        {
            // A null experiment yields false instead of throwing. Otherwise HasAmplificationData
            // alone decides the result.
            bool canPerform = false;

            //Just make sure experiment isn't null and there are amplification steps
            if (null != experiment
                && experiment.HasAmplificationData)
            {
                canPerform = true;
            }

            // No other property of the experiment is inspected, so any experiment with
            // amplification data qualifies.
            return canPerform;
        }

        /// <summary>
        /// Gets the analysis instance data.
        /// </summary>
        /// <param name="experimentId">The ID of the experiment that this analysis is associated with.</param>
        /// <param name="analysisInstanceId">The instance ID of the analysis.</param>
        /// <returns>The stored analysis instance ready for serialization.</returns>
        public ModuleData GetInstanceData(string experimentId, string analysisInstanceId)
        {
            // Unlike AddAnalysis, this method throws instead of returning a default when either
            // key is unknown. A null result can therefore only come from the controller itself.
            ModuleData result = null;
            
            // An experiment whose last analysis was removed is no longer in the map, so asking for
            // it lands in the experiment-not-available branch below.
            if (experimentRelQuantInstances.ContainsKey(experimentId))
            {
                Dictionary<string, ControlledWorkItem<RelQuantWorkItemController>> currentExperimentRelQuantInstances =
                    experimentRelQuantInstances[experimentId];

                if (currentExperimentRelQuantInstances.ContainsKey(analysisInstanceId))
                {
                    ControlledWorkItem<RelQuantWorkItemController> instance =
                        currentExperimentRelQuantInstances[analysisInstanceId];

                    // Serialization is delegated to the instance's own controller. This class only
                    // locates the right instance by experiment and analysis ID.
                    result = instance.Controller.GetSerializedData();
                }
                else
                {
                    // Thrown when the experiment is known but holds no analysis with this ID. The
                    // message names the missing analysis ID.
                    throw new System.InvalidOperationException(
                        string.Format(
                            CultureInfo.CurrentCulture,
                            "Analysis instance with id '{0}' is not available for the Rel Quant module.",
                            analysisInstanceId));
                }
            }
            else
            {
                // Thrown when no analysis has been recorded for the experiment, or when all of its
                // analyses have been removed. The message names the experiment ID.
                throw new System.InvalidOperationException(
                    string.Format(
                        CultureInfo.CurrentCulture,
                        "Experiment with id '{0}' is not available for the Rel Quant module.",
                        experimentId));
            }

            return result;
        }

        /// <summary>
        /// Removes the analysis instance with the specified ID from experiment.
        /// </summary>
        /// <param name="experimentId">The ID of the experiment that owns specified analysis instance.</param>
        /// <param name="analysisInstanceId">
        /// The ID of the analysis instance that should be removed.
        /// </param>
        public void RemoveAnalysis(string experimentId, string analysisInstanceId)
        {
            // Unknown experiment or analysis IDs are ignored silently, so removing the same
            // analysis twice does nothing the second time.
            if (experimentRelQuantInstances.ContainsKey(experimentId))
            {
                Dictionary<string, ControlledWorkItem<RelQuantWorkItemController>> currentExperimentRelQuantInstances =
                    experimentRelQuantInstances[experimentId];

                if (currentExperimentRelQuantInstances.ContainsKey(analysisInstanceId))
                {
                    // The instance is handled through its WorkItem base type because only disposal
                    // and detachment are needed here.
                    WorkItem instance = currentExperimentRelQuantInstances[analysisInstanceId];
                    // The steps run in a fixed order: dispose the work item, detach it from its
                    // parent's collection, then drop it from this class's map. The parent
                    // reference is taken from the instance itself, since the parent collection
                    // keys it by the GUID used at creation rather than by analysisInstanceId.
                    instance.Dispose();
                    instance.Parent.WorkItems.Remove(instance);
                    currentExperimentRelQuantInstances.Remove(analysisInstanceId);

                    // Dropping an empty inner dictionary keeps the map from holding experiments
                    // that have no analyses. GetAnalysisInstances then returns an empty list for
                    // that experiment.
                    if (currentExperimentRelQuantInstances.Count == 0)
                    {
                        experimentRelQuantInstances.Remove(experimentId);
                    }
                }
            }
        }

        /// <summary>
        /// Initialize the Quant creation parameters.
        /// </summary>
        /// <param name="experiment">Experiment for which the parameters will be initialized</param>
        /// <param name="analysisName">Custom name for the Quant analysis</param>
        /// <param name="instanceData">Instance data used to initialize the Quant</param>
        /// <returns>Quant creation parameters or null if operation is canceled by user</returns>
        private QuantCreationParameters InitializeCreationParameters(
            DimExperiment experiment,
            string analysisName,
            ModuleData instanceData)
        {
            // The name and the instance data are always copied in, so a restored analysis receives
            // its saved data through these parameters.
            var quantParams = new QuantCreationParameters();
            quantParams.AnalysisName = analysisName;
            quantParams.InstanceData = instanceData;

            // A new analysis is one with null or empty instance data, and only then is the setup
            // service asked for a melting step. For a restored analysis MeltingStepNumber is left
            // unset and the parameters are returned as they are.
            if (instanceData == null || instanceData.IsEmpty)
            {
                // The setup service comes through this controller's WorkItem and relies on the
                // registration made in AddServices.
                var setupSvc =
                    WorkItem.Services.Get<IRelQuantSetupService>();

                // The step number is nullable, and whatever the service puts out is copied as is.
                // A successful answer may therefore still carry no step.
                int? meltingStepNumber;
                // Ask the analysis service for the default melting step number
                if(setupSvc.GetMeltingStepNumber(experiment, out meltingStepNumber))
                {
                    // The service's true answer is the only path that sets MeltingStepNumber.
                    quantParams.MeltingStepNumber = meltingStepNumber;
                }
                else
                {
                    // A false answer turns the whole result into null. AddAnalysis reads that null
                    // as cancellation, so no partial parameters escape.
                    quantParams = null;
                }
            }

            // Returns either fully filled parameters or null, never parameters with a
            // half-finished prompt.
            return quantParams;
        }

        /// <summary>
        /// Exports the analysis data in the batch resulting in the analysis data contexted in the specified
        /// domain model context to be populated to the specified data table.
        /// </summary>
        /// <param name="domainModelContainer">The domain model that contains the imported analysis data.</param>
        /// <param name="analysisName">The custom name given to the analysis by the user.</param>
        /// <param name="batchResultType">Batch export result type</param>
        /// <param name="analysisData">The serialized analysis data extracted from the XML report.</param>
        /// <param name="dataTable">DataTable to which the analysis data should be exported.</param>
        /// <param name="globalConfigurationService">The globally defined configuration.</param>
        /// <param name="errors">Collection of battch export errors.</param>
        /// <returns>
        /// The number of rows inserted to the result table
        /// in the specified domain model context.
        /// </returns>
        public int Export(
            DomainModelContainer domainModelContainer,
            string analysisName,
            ModuleData analysisData,
            IBatchResultType batchResultType,
            DataTable dataTable,
            IGlobalConfigurationService globalConfigurationService,
            IList<string> errors)
        {
            // Logged before argument validation, so the debug line appears even when a null
            // argument then throws.
            log.DebugFormat("Starting Rel Quant analysis \"{0}\" batch export.", analysisName);

            // Five arguments are checked here. errors is not among them and is only written to
            // when deserialization fails.
            if (domainModelContainer == null)
            {
                throw new System.ArgumentNullException("domainModelContainer");
            }

            if (analysisData == null)
            {
                throw new System.ArgumentNullException("analysisData");
            }

            if (batchResultType == null)
            {
                throw new System.ArgumentNullException("batchResultType");
            }

            if (dataTable == null)
            {
                throw new System.ArgumentNullException("dataTable");
            }

            if (globalConfigurationService == null)
            {
                throw new System.ArgumentNullException("globalConfigurationService");
            }
            
            // Counts only rows actually added in this call. Rows already present in dataTable are
            // not included.
            int numberOfInsertedRows = 0;

            //Obtain the required services.
            IRelQuantDataModelDeserializer modelDeserializer =
                WorkItem.Services.Get<IRelQuantDataModelDeserializer>();
            
            // The builder receives the container, the deserializer, the global configuration and
            // the analysis name, with its other slots null. The using block disposes it on every
            // exit, including the early return 0 below.
            using (var dataModelBuilder = new DataModelBuilder(
                domainModelContainer, null, null, modelDeserializer, null, globalConfigurationService, analysisName))
            {
                // The data model is declared outside the try so it can be handed to
                // UpdateDataModel after a successful extraction.
                RelQuantAnalysisDataContainer analysisDataModel;

                try
                {
                    // Turns the serialized module data into a RelQuant data model. A
                    // DataModelBuildingException here means this analysis contributes no rows.
                    analysisDataModel = dataModelBuilder.ExtractSerializedData(analysisData);
                }
                catch (DataModelBuildingException exc)
                {
                    // Only DataModelBuildingException is caught. Its message is logged, added to
                    // errors, and the method returns 0 with dataTable untouched. Any other
                    // exception type propagates to the caller.
                    log.Error("Analysis batch export error.", exc);
                    errors.Add(exc.Message);
                    return 0;
                }

                // UpdateDataModel has to run before DataModel.DataSource or StatisticalDataSource
                // are read, because the loops below use the builder's model rather than the
                // extracted object.
                dataModelBuilder.UpdateDataModel(analysisDataModel);

                // A direct cast, so a result type that is not a RelQuantBatchResultType throws
                // InvalidCastException. UpdateResultTableDefinition makes the same cast and the
                // same choice, which keeps the table's columns and the cells written here in
                // agreement.
                var type = (RelQuantBatchResultType)batchResultType;

                // The statistical branch fills exactly the 21 columns of
                // batchExportStatisticalColumns, and the other branch fills exactly the 27 of
                // BatchExportColumns. A column added to one list needs a matching assignment in
                // the same branch, or it stays empty.
                if(type.IsStatistic)
                {
                    foreach (var row in dataModelBuilder.DataModel.StatisticalDataSource)
                    {
                        // Rows flagged Removed are skipped entirely. Excluded rows are still
                        // written, with their state shown in the Excluded column.
                        if (!row.Removed)
                        {
                            //Create a new row to hold the well's information.
                            DataRow dataWell = dataTable.NewRow();

                            // Numbers are formatted with the current culture, so separators follow
                            // the exporting machine's locale. For example, 1.5 becomes "1,5" under
                            // a culture that uses a comma as the decimal separator.
                            dataWell[BatchExportColumnDefinitions.NumberStatisticalColumnId] =
                                row.Number.Value.ToString(CultureInfo.CurrentCulture);

                            dataWell[BatchExportColumnDefinitions.MasterReplicateStatisticalColumnId] =
                                row.MasterReplicate;

                            dataWell[BatchExportColumnDefinitions.ReplicatePositionsStatisticalColumnId] =
                                row.ReplicatePositions;

                            dataWell[BatchExportColumnDefinitions.DyeStatisticalColumnId] =
                                row.Dye;
                            
                            // A three-way mapping: no value leaves the cell without text, true
                            // gives "Checked" and false gives "Unchecked".
                            dataWell[BatchExportColumnDefinitions.ExcludedStatisticalColumnId] =
                                !row.Excluded.HasValue ? null : row.Excluded.Value ? "Checked" : "Unchecked";
                                    
                            dataWell[BatchExportColumnDefinitions.SampleNameStatisticalColumnId] =
                                row.SampleName;

                            dataWell[BatchExportColumnDefinitions.SampleTypeStatisticalColumnId] =
                                row.SampleType;

                            // The SampleTypeRq column is filled from SampleRole, not from
                            // SampleType.
                            dataWell[BatchExportColumnDefinitions.SampleTypeRqStatisticalColumnId] =
                                row.SampleRole;

                            dataWell[BatchExportColumnDefinitions.GeneNameStatisticalColumnId] = 
                                row.GeneName;

                            dataWell[BatchExportColumnDefinitions.GeneTypeStatisticalColumnId] =
                                row.GeneType;

                            dataWell[BatchExportColumnDefinitions.ConditionNameStatisticalColumnId] =
                                row.Condition;

                            dataWell[BatchExportColumnDefinitions.ConditionTypeStatisticalColumnId] =
                                row.ConditionType;

                            // Each nullable measurement follows the same rule: an absent value
                            // writes null, and a present one writes its current-culture string.
                            dataWell[BatchExportColumnDefinitions.CqMeanStatisticalColumnId] =
                                row.CqMean == null ? null : row.CqMean.Value.ToString(CultureInfo.CurrentCulture);

                            dataWell[BatchExportColumnDefinitions.CqErrorStatisticalColumnId] =
                                row.CqError == null ? null : row.CqError.Value.ToString(CultureInfo.CurrentCulture);

                            // The ratio cell takes DisplayRelativeRatio, while the error cell next
                            // to it takes RelativeRatioError.
                            dataWell[BatchExportColumnDefinitions.RatioStatisticalColumnId] =
                                row.DisplayRelativeRatio == null ? null : row.DisplayRelativeRatio.Value.ToString(
                                CultureInfo.CurrentCulture);

                            dataWell[BatchExportColumnDefinitions.RatioErrorStatisticalColumnId] =
                                row.RelativeRatioError == null ? null : row.RelativeRatioError.Value.ToString(
                                CultureInfo.CurrentCulture);

                            // This branch writes NormalizedRatio and ScaledRatio, whereas the
                            // per-well branch writes the Display variants of both.
                            dataWell[BatchExportColumnDefinitions.NormalizedRatioStatisticalColumnId] =
                                row.NormalizedRatio == null ? null : row.NormalizedRatio.Value.ToString(
                                CultureInfo.CurrentCulture);

                            dataWell[BatchExportColumnDefinitions.NormalizedRatioErrorStatisticalColumnId] =
                                row.NormalizedRatioError == null ? null : row.NormalizedRatioError.Value.ToString(
                                CultureInfo.CurrentCulture);

                            dataWell[BatchExportColumnDefinitions.ScaledRatioStatisticalColumnId] =
                                row.ScaledRatio == null ? null : row.ScaledRatio.Value.ToString(
                                CultureInfo.CurrentCulture);

                            dataWell[BatchExportColumnDefinitions.ScaledRatioErrorStatisticalColumnId] =
                                row.ScaledRatioError == null ? null : row.ScaledRatioError.Value.ToString(
                                CultureInfo.CurrentCulture);

                            // Failure is a plain boolean here and is mapped to "Checked" or
                            // "Unchecked".
                            dataWell[BatchExportColumnDefinitions.FailureStatisticalColumnId] =
                                row.Failure ? "Checked" : "Unchecked";
                            
                            // Rows are added one at a time, so the count always matches the rows
                            // added by this loop.
                            dataTable.Rows.Add(dataWell);
                            numberOfInsertedRows++;
                        }
                        
                    }
                }
                else
                {
                    // Per-well rows are skipped only when RemovedBySettings is set. Excluded wells
                    // are still exported, with "Checked" in the Excluded column.
                    foreach (var dataSource in dataModelBuilder.DataModel.DataSource)
                    {
                        if (!dataSource.RemovedBySettings)
                        {
                            //Create a new row to hold the well's information.
                            DataRow dataWell = dataTable.NewRow();

                            // The Number value is formatted with the current culture in the same
                            // way as in the statistical branch.
                            dataWell[BatchExportColumnDefinitions.NumberColumnId] =
                                dataSource.Number.Value.ToString(CultureInfo.CurrentCulture);

                            dataWell[BatchExportColumnDefinitions.PositionColumnId] =
                                dataSource.Position;

                            // The ReplicateGroup column is filled from the Replicate property.
                            dataWell[BatchExportColumnDefinitions.ReplicateGroupColumnId] =
                                dataSource.Replicate;

                            dataWell[BatchExportColumnDefinitions.DyeColumnId] =
                                dataSource.DyeName;
                            
                            // Excluded is a plain boolean in this branch, so the cell is always
                            // "Checked" or "Unchecked" and never empty.
                            dataWell[BatchExportColumnDefinitions.ExcludedColumnId] =
                                dataSource.Excluded ? "Checked" : "Unchecked";

                            dataWell[BatchExportColumnDefinitions.SampleNameColumnId] =
                                dataSource.SampleName;
                            
                            dataWell[BatchExportColumnDefinitions.SampleTypeColumnId] =
                                dataSource.SampleType;

                            // As in the statistical branch, the SampleTypeRq column takes
                            // SampleRole.
                            dataWell[BatchExportColumnDefinitions.SampleTypeRqColumnId] =
                                dataSource.SampleRole;

                            dataWell[BatchExportColumnDefinitions.GeneNameColumnId] =
                                dataSource.GeneName;

                            dataWell[BatchExportColumnDefinitions.GeneTypeColumnId] =
                                dataSource.GeneType;

                            dataWell[BatchExportColumnDefinitions.ConditionNameColumnId] =
                                dataSource.ConditionName;

                            dataWell[BatchExportColumnDefinitions.ConditionTypeColumnId] =
                                dataSource.ConditionType;

                            // EditedCall is written with the same "Checked" and "Unchecked"
                            // mapping as Excluded.
                            dataWell[BatchExportColumnDefinitions.EditedCallColumnId] =
                                dataSource.EditedCall ? "Checked" : "Unchecked";
                            
                            // Cq exists only in the per-well columns, and an absent value leaves
                            // the cell null.
                            dataWell[BatchExportColumnDefinitions.CqColumnId] =
                                dataSource.Cq == null ? null : dataSource.Cq.Value.ToString(CultureInfo.CurrentCulture);

                            dataWell[BatchExportColumnDefinitions.CqMeanColumnId] =
                                dataSource.CqMean == null ? null : dataSource.CqMean.Value.ToString(CultureInfo.CurrentCulture);

                            dataWell[BatchExportColumnDefinitions.CqErrorColumnId] =
                                dataSource.CqError == null ? null : dataSource.CqError.Value.ToString(CultureInfo.CurrentCulture);

                            // Ratio, normalized ratio and scaled ratio cells take the Display
                            // values, while each error cell takes the matching error property.
                            dataWell[BatchExportColumnDefinitions.RatioColumnId] =
                                dataSource.DisplayRelativeRatio == null ? null :
                                dataSource.DisplayRelativeRatio.Value.ToString(CultureInfo.CurrentCulture);

                            dataWell[BatchExportColumnDefinitions.RatioErrorColumnId] =
                                dataSource.RelativeRatioError == null ? null : dataSource.RelativeRatioError.Value.ToString(
                                CultureInfo.CurrentCulture);

                            dataWell[BatchExportColumnDefinitions.NormalizedRatioColumnId] =
                                dataSource.DisplayNormalizedRatio == null ? null : 
                                dataSource.DisplayNormalizedRatio.Value.ToString(CultureInfo.CurrentCulture);

                            dataWell[BatchExportColumnDefinitions.NormalizedRatioErrorColumnId] =
                                dataSource.NormalizedRatioError == null ? null : dataSource.NormalizedRatioError.Value.ToString(
                                CultureInfo.CurrentCulture);

                            dataWell[BatchExportColumnDefinitions.ScaledRatioColumnId] =
                                dataSource.DisplayScaledRatio == null ? null : 
                                dataSource.DisplayScaledRatio.Value.ToString(CultureInfo.CurrentCulture);

                            dataWell[BatchExportColumnDefinitions.ScaledRatioErrorColumnId] =
                                dataSource.ScaledRatioError == null ? null : dataSource.ScaledRatioError.Value.ToString(
                                CultureInfo.CurrentCulture);

                            // Failure is assigned as is, without the "Checked" and "Unchecked"
                            // mapping used in the statistical branch, so the two exports show this
                            // column differently.
                            dataWell[BatchExportColumnDefinitions.FailureColumnId] =
                                dataSource.Failure;

                            // Slope and EPF appear only in the per-well columns, and each writes
                            // null when it has no value.
                            dataWell[BatchExportColumnDefinitions.SlopeColumnId] =
                                dataSource.Slope == null ? null : dataSource.Slope.Value.ToString(CultureInfo.CurrentCulture);

                            dataWell[BatchExportColumnDefinitions.EPFColumnId] =
                                dataSource.EPF == null ? null : dataSource.EPF.Value.ToString(CultureInfo.CurrentCulture);

                            // The two note columns are copied straight from Notes and
                            // PreparationNote without formatting.
                            dataWell[BatchExportColumnDefinitions.NoteColumnId] =
                                dataSource.Notes;

                            dataWell[BatchExportColumnDefinitions.SamplePrepNotesColumnId] =
                                dataSource.PreparationNote;

                            // Each well adds exactly one row and one count.
                            dataTable.Rows.Add(dataWell);
                            numberOfInsertedRows++;
                        }
                    }
                }
                
            }

            // Returns 0 when deserialization fails or every row is removed. Otherwise it returns
            // the number of rows this call added.
            return numberOfInsertedRows;
        }

        /// <summary>
        /// Gets a collection of IBatchResultType objects supported by this implementation
        /// of IAnalysisModule.
        /// </summary>
        /// <returns>Collection of IBatchResultType objects.</returns>
        public IEnumerable<IBatchResultType> GetSupportedBatchResultTypes()
        {
            // Returns the instance list itself, holding two entries that share the "RelQuant"
            // identifier and differ in caption and in their boolean argument.
            // UpdateResultTableDefinition and Export distinguish them only through IsStatistic.
            return batchResultTypes;
        }

        /// <summary>
        /// Updates the specified DataTable implementation to reflect the structure of
        /// the DataTable required to export data to the specified IBatchResultType.
        /// </summary>
        /// <param name="batchResultType">IBatchResultType implementation data must be exported to.</param>
        /// <param name="dataTable">DataTable implementation with schema to be updated.</param>
        public void UpdateResultTableDefinition(IBatchResultType batchResultType, DataTable dataTable)
        {
            // Both arguments are checked before the cast below, so a null result type gives
            // ArgumentNullException rather than a cast failure.
            if (batchResultType == null)
            {
                throw new System.ArgumentNullException("batchResultType");
            }

            if (dataTable == null)
            {
                throw new System.ArgumentNullException("dataTable");
            }

            // The cast throws InvalidCastException for result types from other modules, as in
            // Export.
            var type = (RelQuantBatchResultType)batchResultType;

            List<KeyValuePair<string, string>> columnDefinitions = null;

            // The statistical type gets the 21 columns of batchExportStatisticalColumns, and any
            // other gets the 27 of BatchExportColumns.
            if (type.IsStatistic)
            {
                columnDefinitions = batchExportStatisticalColumns;
            }
            else
            {
                columnDefinitions = BatchExportColumns;
            }
            //Copy all column definitions into the data table.
            foreach (KeyValuePair<string, string> column in columnDefinitions)
            {
                // Columns are added in list order, so the per-well table begins with Position and
                // ends with Number however Export orders its assignments.
                var dataTableColumn = new DataColumn();
                // The column name is the ID, which Export uses as the cell key. The caption is the
                // header text.
                dataTableColumn.ColumnName = column.Key;
                dataTableColumn.Caption = column.Value;
                // Every column holds strings, which is why Export formats each number before
                // storing it.
                dataTableColumn.DataType = typeof(string);
                // DataColumnCollection.Add throws DuplicateNameException when a column with the
                // same name already exists. Defining the same table twice, or adding to a table
                // that already has these IDs, therefore fails partway through.
                dataTable.Columns.Add(dataTableColumn);
            }
        }

        /// <summary>
        /// Returns the rel-quant analysis work items of the specified experiment wrapped in analysis instance objects.
        /// </summary>
        /// <param name="experimentId">The ID of the experiment that should contain the analyses instances.</param>
        /// <returns>
        /// A collection of rel-quant analysis instance objects of the specified experiment wrapped in analysis instance objects.
        /// </returns>
        public IEnumerable<IAnalysisInstance> GetAnalysisInstances(string experimentId)
        {
            // An unknown experiment gives an empty list, not null.
            IEnumerable<IAnalysisInstance> result = new List<IAnalysisInstance>();

            if (experimentRelQuantInstances.ContainsKey(experimentId))
            {
                // ToArray takes a snapshot, so later AddAnalysis or RemoveAnalysis calls do not
                // change a collection already returned. Each controller is returned directly as
                // the IAnalysisInstance, which requires RelQuantWorkItemController to implement
                // that interface.
                result =
                    (from instanceInfo in experimentRelQuantInstances[experimentId]
                     select instanceInfo.Value.Controller).ToArray();
            }

            return result;
        }

        /// <summary>
        /// Gets the module unique data ID.
        /// Necessary because Compound Document analysis will not return
        /// CC46 or register container module names properly
        /// </summary>
        public string ModuleDataIdentifier
        {
            // Forwards to Id and so always returns "RelQuant".
            get { return this.Id; }
        }

        #endregion

        #region IFileConvertableModule Members

        /// <summary>
        /// Converts the old module data to the new one.
        /// </summary>
        /// <param name="oldModuleData">The old module data.</param>
        /// <returns>Converted module data.</returns>
        public ModuleData Convert(XmlElement[] oldModuleData)
        {
            // Only a null array is rejected. An empty array is passed on to the converter
            // unchanged.
            if (oldModuleData == null)
            {
                throw new System.ArgumentNullException("oldModuleData");
            }

            // The converter comes through this controller's WorkItem and relies on the
            // registration made in AddServices.
            var modelConverter = this.WorkItem.Services.Get<IRelQuantDataModelConverter>();

            // The whole conversion is delegated, so the result and any failure come from the
            // converter service.
            return modelConverter.Convert(oldModuleData);
        }

        #endregion
    }
}
