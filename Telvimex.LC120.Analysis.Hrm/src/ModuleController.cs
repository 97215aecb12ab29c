/*
 * Registers the HRM services in the root work item when Run is called, then serves as the host's
 * entry point for creating, finding, serializing and removing HRM analysis instances. Instances
 * are cached in a two-level dictionary keyed first by experiment id and then by analysis id.
 * AddAnalysis fills that cache, RemoveAnalysis empties it, and GetInstanceData and
 * GetAnalysisInstances read it. Batch export first defines string columns in
 * UpdateResultTableDefinition and then fills rows from deserialized saved data in Export. The
 * failure column exists only when the CalibratorEnabled setting is true. The other members fetch
 * services that Run registers, so Run has to come first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.Commands;
using Microsoft.Practices.CompositeUI.UIElements;
using Microsoft.Practices.CompositeUI.Utility;
using Microsoft.Practices.CompositeUI.WinForms;

using Telvimex.LC120.Analysis.Interface;
using Telvimex.LC120.Analysis.Interface.Services;
using Telvimex.LC120.Infrastructure.Common.Data;
using Telvimex.LC120.Infrastructure.Interface.Constants;
using Telvimex.LC120.Infrastructure.Interface.Services;
using Telvimex.LC120.Infrastructure.Interface;

using Telvimex.LC120.Reports.Interface;
using Telvimex.LC120.Analysis.Hrm.Services;
using Telvimex.LC120.Analysis.Hrm.Interop;
using Telvimex.LC120.Analysis.Hrm.Constants;
using Telvimex.LC120.Analysis.Hrm.DataModel;
using Telvimex.LC120.Infrastructure.Interface.DomainModel;

using Telvimex.LC120.ControlKit;
using Telvimex.LC120.Infrastructure.Common;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Ribbon;
using System.Windows.Forms;
using Telvimex.LC120.Infrastructure.Interface.BusinessEntities;
using Telvimex.LC120.Analysis.BatchExporter.Interface;
using System.Data;
using Telvimex.LC120.Analysis.Hrm.BatchExport;
using System.Globalization;
using Telvimex.LC120.Analysis.Hrm.Properties;
using Telvimex.LC120.Infrastructure.Common.Analysis;
using log4net;
using Telvimex.LC120.Infrastructure.Interface.FileConversion;
using System.Xml;
using Telvimex.LC120.Analysis.BatchExporter;
using Telvimex.LC120.Core;

namespace Telvimex.LC120.Analysis.Hrm
{
	public class ModuleController : WorkItemController, IAnalysisModule, IBatchExportable, IFileConvertableModule
	{
		/// <summary>
		/// types of results that are exportable in BatchExport mode
		/// </summary>
		private List<IBatchResultType> batchResultTypes = new List<IBatchResultType>
			{
				new HrmBatchResultType(Properties.Resources.HrmBatchResultCaption, "HRM")
			};


		/// <summary>
		/// cache of all analysis instances that are associated with an experiment
		/// </summary>
		private Dictionary<string, Dictionary<string, ControlledWorkItem<HrmWorkItemController>>> experimentHrmInstances = new Dictionary<string, Dictionary<string, ControlledWorkItem<HrmWorkItemController>>>();

		private static readonly ILog log = LogManager.GetLogger(typeof(ModuleController));

		/// <summary>
		/// one entry for each exported column:
		/// the key is the id of the column.
		/// the value is the caption of the column.
		/// </summary>
		private static readonly List<KeyValuePair<string, string>> batchExportColumns = new List<KeyValuePair<string, string>>
			{
				new KeyValuePair<string, string>(BatchExportColumnDefinitions.PositionColumnId, BatchExportColumnDefinitions.PositionColumnCaption),
				new KeyValuePair<string, string>(BatchExportColumnDefinitions.SampleNameColumnId, BatchExportColumnDefinitions.SampleNameColumnCaption),
				new KeyValuePair<string, string>(BatchExportColumnDefinitions.GeneNameColumnId, BatchExportColumnDefinitions.GeneNameColumnCaption),
				new KeyValuePair<string, string>(BatchExportColumnDefinitions.GroupColumnId, BatchExportColumnDefinitions.GroupColumnCaption),
				new KeyValuePair<string, string>(BatchExportColumnDefinitions.FailureColumnId, BatchExportColumnDefinitions.FailureColumnCaption),
				new KeyValuePair<string, string>(BatchExportColumnDefinitions.NotesColumnId, BatchExportColumnDefinitions.NotesColumnCaption),
				new KeyValuePair<string, string>(BatchExportColumnDefinitions.SamplePrepNotesColumnId, BatchExportColumnDefinitions.SamplePrepNotesColumnCaption),
				new KeyValuePair<string, string>(BatchExportColumnDefinitions.DyeColumnId, BatchExportColumnDefinitions.DyeColumnCaption),
				new KeyValuePair<string, string>(BatchExportColumnDefinitions.NumberColumnId, BatchExportColumnDefinitions.NumberColumnCaption)
			};
		public ModuleController()
		{ }
		#region WorkItemController Members
		/// <summary>
		/// Only registers services; no views or analysis instances are created here.
		/// </summary>
		public override void Run()
		{
			//Add all services
			AddServices();
		}

		/// <summary>
		/// AddNew builds each service at once and registers it under its interface in the root work
		/// item, where this controller and the analysis work items look it up.
		/// </summary>
		private void AddServices()
		{
			// register the interop wrapper
			WorkItem.RootWorkItem.Services.AddNew<HrmInteropService, IHrmInteropService>();

			// register the services
			WorkItem.RootWorkItem.Services.AddNew<HrmCalculator, IHrmCalculator>();
			// Copies the AllowNormalizationModeEdit application setting (default True) into the
			// calculator right after it is created.
			WorkItem.RootWorkItem.Services.Get<IHrmCalculator>().UseSettingsNormalizationMode = Telvimex.LC120.Analysis.Hrm.Properties.Settings.Default.AllowNormalizationModeEdit;
			WorkItem.RootWorkItem.Services.AddNew<HrmSetupService, IHrmSetupService>();
			WorkItem.RootWorkItem.Services.AddNew<HrmValidationService, IHrmValidationService>();
			WorkItem.RootWorkItem.Services.AddNew<HrmDialogsService, IHrmDialogsService>();
			WorkItem.RootWorkItem.Services.AddNew<HrmGroupManagementService, IHrmGroupManagementService>();
			WorkItem.RootWorkItem.Services.AddNew<HrmDataModelDeserializer, IHrmDataModelDeserializer>();
			WorkItem.RootWorkItem.Services.AddNew<HrmDataModelSerializer, IHrmDataModelSerializer>();
			WorkItem.RootWorkItem.Services.AddNew<HrmDataModelConverter, IHrmDataModelConverter>();
		}

		/// <summary>
		/// Returns the parameters for a new analysis, or null to cancel it. When saved instance
		/// data is present, only the name and data are set and the setup service is never asked.
		/// When the data is null or empty, the melting step number and then the gene to analyze are
		/// requested, stopping at the first one that is unavailable. For example, if
		/// GetMeltingStepNumber returns false, the gene is never asked for.
		/// </summary>
		private HrmCreationParameters InitializeCreationParameters(DimExperiment experiment, string analysisName, ModuleData instanceData)
		{
			HrmCreationParameters result = new HrmCreationParameters();
			result.AnalysisName = analysisName;
			result.InstanceData = instanceData;

			// create data model
			if (instanceData == null || instanceData.IsEmpty)
			{// no previous saved instance data available (we are creating the data model)

				IHrmSetupService setupService = WorkItem.Services.Get<IHrmSetupService>();

				// get most important input parameters for analysis first (cancels on first unavailable input parameter)
				int? meltingStepNumber;
				if (setupService.GetMeltingStepNumber(experiment, out meltingStepNumber))
				{
					string geneToAnalyze = setupService.GetGeneToAnalyze(experiment);
					if (geneToAnalyze != null)
					{
						result.MeltingStepNumber = meltingStepNumber;
						result.GeneToAnalyze = geneToAnalyze;
					}
					else
					{
						// A null result makes AddAnalysis log a cancellation and create nothing.
						result = null;
					}
				}
				else
				{
					result = null;
				}
			}
			return result;
		}

		#endregion

		#region IAnalysisModule Members

		public string AnalysisName
		{
			get { return Properties.Resources.AnalysisName; }
		}

		public string Id
		{
			// The same id is returned by ModuleDataIdentifier and is used in the error messages of
			// GetInstanceData.
			get { return "HRM" ; }
		}

		/// <summary>
		/// Add a new instance of the HRM analysis to the subyacent work item tree.
		/// </summary>
		public bool AddAnalysis(string experimentId, string analysisWorkItemId, string analysisWorkspaceId, string analysisName, string analysisId, ModuleData instanceData)
		{
			// Stays false, without an exception, when the experiment work item, the analysis
			// overview work item or the creation parameters are missing.
			bool result=false;

			// check that experiment really exists!
			ControlledWorkItem<ExperimentWorkItemController> expWorkItem = WorkItem.RootWorkItem.WorkItems.Get(experimentId) as ControlledWorkItem<ExperimentWorkItemController>;
			// The as-cast yields null when the id is unknown or the work item is not an experiment
			// work item.
			if (expWorkItem != null)
			{

				WorkItem analysisOverview = expWorkItem.WorkItems.Get(analysisWorkItemId);	// the container of all analysis tools of this experiment
				if(analysisOverview!=null)
				{

					// Uses the first experiment of the first project in the domain model; First
					// throws if either collection is empty.
					DimExperiment experiment = expWorkItem
						.Controller					// ExperimentWorkItemController>()
						.GetDomainModel()			// domainModelContainer
						.DimProject.First()			// DimProject
						.DimExperiment.First();		// DimExperiment


					HrmCreationParameters creationParameters = InitializeCreationParameters(experiment, analysisName, instanceData);
					if (creationParameters != null)
					{
						// HRM

						// create a work item
						string subId = Guid.NewGuid().ToString();

						// create new work item controller
						ControlledWorkItem<HrmWorkItemController> hrmWIController = analysisOverview.WorkItems.AddNew<ControlledWorkItem<HrmWorkItemController>>(subId);
						// The work item is added under a fresh GUID, but its ID becomes
						// analysisId. The cache below is keyed by that ID, which RemoveAnalysis
						// and GetInstanceData receive as analysisInstanceId.
						hrmWIController.ID = analysisId;	// ID is set as parameter to this method!

						// Run receives the overview's workspace named analysisWorkspaceId together
						// with the creation parameters, and Activate is called only after Run.
						hrmWIController.Controller.Run(analysisOverview.Workspaces[analysisWorkspaceId], creationParameters);
						hrmWIController.Activate();

						// register the new analysis instance
						if (!experimentHrmInstances.ContainsKey(experimentId))
						{
							// The inner dictionary for an experiment is created lazily, on its
							// first instance.
							experimentHrmInstances.Add(experimentId, new Dictionary<string, ControlledWorkItem<HrmWorkItemController>>());
						}
						// Dictionary.Add throws ArgumentException when this analysis id is already
						// registered for the experiment; by then the work item has already been
						// created and activated.
						experimentHrmInstances[experimentId].Add(hrmWIController.ID, hrmWIController);

						result = true;
					}
					else
					{
						log.InfoFormat(CultureInfo.CurrentCulture, "HRM analysis '{0}' creation for the experiment id '{1}' was canceled by the user.", analysisName, experimentId);
					}

				}
			}

			return result;
		}

		/// <summary>
		/// Check if the given experiment has any HRM-compatible dyes and melting curve data
		/// </summary>
		/// <param name="experiment">The experiment selected</param>
		/// <returns>True the experiment has any HRM-compatible dyes and melting curve data</returns>
		public bool CanPerformAnalysis(DimExperiment experiment)
		{
			// Stays false for a null experiment and whenever any check below fails.
			bool result = false;
			if (experiment != null)
			{
				if (experiment.HasMeltingData)
				{
					// A first, cheap filter: at least one detection format category name must be
					// in HrmDyes.
					if (experiment.FactDetectionFormat.Select(d => d.DimCategory.Name).Any(d => HrmConstants.HrmDyes.Contains(d)))
					{
						// Collects the distinct target ids of fluorescence graphs whose gene
						// category is an HRM dye, skipping sample preparation reactions. For
						// example, two reactions on the same target give one entry.
						var availableDyes = experiment.DimReaction.
							//all but sample preparation
							Where(r => r.DimCategory.BusinessKey != (int) ReactionCategory.SamplePreparation).
							//all fluorescence data
							SelectMany(r => r.FactGraph).
							//Only HRM compatible dyes 
							Where(f => HrmConstants.HrmDyes.Contains(f.DimGene.DimCategory.Name)).
							//The target UID
							Select(f => f.DimGene.TargetId).
							//Remove duplicates
							Distinct().
							//Fast Enumeration
							ToList();
						
						if (availableDyes.Any())
						{
							IHrmCalculator calculatorService = this.WorkItem.Services.Get<IHrmCalculator>();
							var calculationParameters = calculatorService.CalculationParameters;

							// Only the first run's plate dimensions are checked.
							DimRun run = experiment.DimRun.FirstOrDefault();

							// check the experiment dimensions aren't too big
							if (run.PlateColumnsCount <= calculationParameters[CalculationParameterEnum.NumberOfColumnsMax] &&
								run.PlateRowsCount <= calculationParameters[CalculationParameterEnum.NumberOfRowsMax])
							{
								// For example, with maxima of 24 columns and 16 rows, a 12 by 8
								// plate qualifies, but a plate with 25 columns does not.
								result = true;
							} 
                            // else => the number of columns or rows is too big - don't enable the analysis!
						}
					}
				}
			}
			return result;
		}

		/// <summary>
		/// Not supported by this module; single instances are removed through RemoveAnalysis.
		/// </summary>
		public void RemoveAll(string experimentId, string analysisWorkItemId)
		{
			throw new NotSupportedException();
		}

		/// <summary>
		/// Unknown experiment or instance ids are ignored silently, unlike GetInstanceData, which
		/// throws for them.
		/// </summary>
		public void RemoveAnalysis(string experimentId, string analysisInstanceId)
		{
			if (experimentHrmInstances.ContainsKey(experimentId))
			{
				Dictionary<string, ControlledWorkItem<HrmWorkItemController>> experimentDictionary = experimentHrmInstances[experimentId];
				if (experimentDictionary.ContainsKey(analysisInstanceId))
				{
					WorkItem oldWorkItem = experimentDictionary[analysisInstanceId];

					// The work item is disposed, detached from its parent's collection, and then
					// dropped from the cache.
					oldWorkItem.Dispose();
					oldWorkItem.Parent.WorkItems.Remove(oldWorkItem);
					experimentDictionary.Remove(analysisInstanceId);
					// Dropping the emptied inner dictionary keeps ContainsKey(experimentId) true
					// only for experiments that still have at least one instance.
					if (experimentDictionary.Count == 0)
					{// remove old experiment
						experimentHrmInstances.Remove(experimentId);
					}
				}
			}
		}

		/// <summary>
		/// Throws InvalidOperationException for an unknown experiment or instance id. Otherwise
		/// returns the instance controller's own serialization.
		/// </summary>
		public ModuleData GetInstanceData(string experimentId, string analysisInstanceId)
		{
			ModuleData result = null;

			// first we need to find the corresponding work item instance
			if (experimentHrmInstances.ContainsKey(experimentId))
			{
				Dictionary<string, ControlledWorkItem<HrmWorkItemController>> experimentDictionary = experimentHrmInstances[experimentId];
				if (experimentDictionary.ContainsKey(analysisInstanceId))
				{
					ControlledWorkItem<HrmWorkItemController> hrmWIController = experimentDictionary[analysisInstanceId];

					result = hrmWIController.Controller.GetSerializedData();
				}
				else
				{
					throw new InvalidOperationException(String.Format(CultureInfo.CurrentCulture, "Analysis instance with id '{0}' is not available for the {1} module.", analysisInstanceId, Id));
				}
			}
			else
			{
				throw new InvalidOperationException(String.Format(CultureInfo.CurrentCulture, "Experiment with id '{0}' is not available for the {1} module.", experimentId, Id));
			}

			return result;
		}

		public IEnumerable<IAnalysisInstance> GetAnalysisInstances(string experimentId)
		{
			IEnumerable<IAnalysisInstance> result = new List<IAnalysisInstance>();

			// check for the experiment id
			if (experimentHrmInstances.ContainsKey(experimentId))
			{
				// ToArray takes a snapshot, so later adds or removals do not change the returned
				// sequence; an unknown experiment yields an empty list.
				result = experimentHrmInstances[experimentId].Select(e => e.Value.Controller).ToArray();
			}
			return result;
		}


		#endregion

		#region IBatchExportable Members

		/// <summary>
		/// Rebuilds one saved analysis from its module data and appends a row for each sample not
		/// marked Removed, returning how many rows were added. Null arguments throw
		/// ArgumentNullException. A deserialization failure adds its message to errors and returns
		/// 0 without touching dataTable.
		/// </summary>
		public int Export(
			DomainModelContainer domainModelContainer, 
			string analysisName, 
			ModuleData analysisData, 
			IBatchResultType batchResultType, 
			DataTable dataTable, 
			IGlobalConfigurationService globalConfigurationService, 
			IList<string> errors)
		{
			log.DebugFormat("Starting Hrm analysis \"{0}\" batch export.", analysisName);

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

            if (errors == null)
            {
                throw new ArgumentNullException("errors");
            }


			int numberOfRows = 0;
			IHrmDataModelDeserializer dataModelDeserializer = WorkItem.Services.Get<IHrmDataModelDeserializer>();
			IHrmCalculator calculatorService = WorkItem.Services.Get<IHrmCalculator>();

			// The builder gets null for the other constructor arguments. The using block disposes
			// it after the rows are written, and also on the early return below.
			using (DataModelBuilder dataModelBuilder = new DataModelBuilder(domainModelContainer, null, calculatorService, null, dataModelDeserializer, null, null, null, globalConfigurationService, analysisName))
			{
				// deserialize the data model
				HrmAnalysisDataContainer analysisDataContainer;

				try
				{
					// Only DataModelBuildingException is turned into an error entry; other
					// exceptions propagate to the caller.
					analysisDataContainer = dataModelBuilder.ExtractSerializedData(analysisData);
				}
				catch (DataModelBuildingException e)
				{
					log.Error("Analysis batch export error.", e);
					errors.Add(e.Message);
					return 0;
				}


				// build the data model
				dataModelBuilder.UpdateDataModel(analysisDataContainer);

				// build data table
				foreach (HrmDataSource row in dataModelBuilder.DataModel.DataSource)
				{
					// Rows flagged as Removed are skipped and not counted.
					if (!row.Removed)
					{
						// The table must already have the columns from
						// UpdateResultTableDefinition; setting a column name that is missing
						// throws ArgumentException.
						DataRow newDataRow = dataTable.NewRow();

						newDataRow[BatchExportColumnDefinitions.PositionColumnId] = row.Position;
						newDataRow[BatchExportColumnDefinitions.SampleNameColumnId] = row.SampleName;
						newDataRow[BatchExportColumnDefinitions.GeneNameColumnId] = row.GeneName;
						newDataRow[BatchExportColumnDefinitions.GroupColumnId] = row.Group.GroupName;
						newDataRow[BatchExportColumnDefinitions.DyeColumnId] = row.DyeName;
						// Failure is written only under CalibratorEnabled, the same setting that
						// controls whether UpdateResultTableDefinition adds that column.
						if (Settings.Default.CalibratorEnabled)
						{
							newDataRow[BatchExportColumnDefinitions.FailureColumnId] = row.Failure;
						}
						newDataRow[BatchExportColumnDefinitions.NotesColumnId] = row.Notes;
						newDataRow[BatchExportColumnDefinitions.SamplePrepNotesColumnId] = row.PreparationNote;
						// The number is written from its Value as a current-culture string,
						// matching the string type of every column.
						newDataRow[BatchExportColumnDefinitions.NumberColumnId] = row.Number.Value.ToString(CultureInfo.CurrentCulture);

						dataTable.Rows.Add(newDataRow);

						numberOfRows++;
					}
				}
			}
			return numberOfRows;
		}

		public IEnumerable<IBatchResultType> GetSupportedBatchResultTypes()
		{
			// Returns the same list instance on every call.
			return batchResultTypes;
		}

		/// <summary>
		/// Adds one string column per batchExportColumns entry, in list order, with the entry's id
		/// as name and its caption as caption. The failure column is skipped unless
		/// CalibratorEnabled is set, so the default settings give eight columns. Calling this twice
		/// on the same table throws DuplicateNameException.
		/// </summary>
		public void UpdateResultTableDefinition(IBatchResultType batchResultType, System.Data.DataTable dataTable)
		{
			if (batchResultType == null)
			{
				throw new ArgumentNullException("batchResultType");
			}
			if (dataTable == null)
			{
				throw new ArgumentNullException("dataTable");
			}

			// build up the data table
            foreach (KeyValuePair<string, string> columnDef in batchExportColumns)
            {
                if ((columnDef.Key != BatchExportColumnDefinitions.FailureColumnId) || (Settings.Default.CalibratorEnabled))
                {
                    DisposeHelper.SafePerformAction<DataColumn>(delegate(out DataColumn column)
                    {
                        column = new DataColumn();
                        column.ColumnName = columnDef.Key;
                        column.Caption = columnDef.Value;
                        column.DataType = typeof(string);
                        dataTable.Columns.Add(column);
                    });
                }
            }
        }
		#endregion

		public string ModuleDataIdentifier
		{
			// Reuses Id, so converted data is identified as "HRM".
			get { return this.Id; }
		}

		/// <summary>
		/// Throws on null input and otherwise delegates the whole conversion to the registered
		/// converter service.
		/// </summary>
		public ModuleData Convert(XmlElement[] oldModuleData)
		{
			if (oldModuleData == null)
			{
				throw new ArgumentNullException("oldModuleData");
			}
			IHrmDataModelConverter converter = WorkItem.Services.Get<IHrmDataModelConverter>();

			return converter.Convert(oldModuleData);
		}
	}
}
