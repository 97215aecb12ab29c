/*
 * Drives an editor for an experiment's thermal profile, which is a list of programs that each hold
 * a list of steps, shown in the view through four BindingSource objects. The experiment,
 * categories and global configuration must be set before OnViewReady runs. OnViewReady then builds
 * the sources, loads an editable definition through an adapter and binds it. After that, each edit
 * from the view or from the public methods follows the same path. Validation rules may rewrite
 * step values, the thermal and gradient charts are recomputed, the parent work item is told the
 * editor is dirty, and UpdateDomainModel copies the definition back into the domain model.
 * List-change handlers are detached while the step detail source is rebound, and its change events
 * are muted during mode checks, so that rewriting step fields does not start validation again.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;

using DevExpress.XtraReports.UI;

using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.EventBroker;

using Telvimex.LC120.Core;
using Telvimex.LC120.Infrastructure.Interface;
using Telvimex.LC120.Infrastructure.Interface.BusinessEntities;
using Telvimex.LC120.Infrastructure.Interface.Configuration;
using Telvimex.LC120.Infrastructure.Interface.Constants;
using Telvimex.LC120.Infrastructure.Interface.DomainModel;
using Telvimex.LC120.Infrastructure.Interface.Services;
using Telvimex.LC120.Reports.Interface;
using Telvimex.LC120.RunEditor.Charting;
using Telvimex.LC120.RunEditor.Controls;
using Telvimex.LC120.RunEditor.DataAdapter;
using Telvimex.LC120.RunEditor.Interface.ExperimentDefinition;
using Telvimex.LC120.RunEditor.Interface.RunEditorConfiguration;

using ExperimentDefinition = Telvimex.LC120.RunEditor.Interface.ExperimentDefinition;
using Step = Telvimex.LC120.RunEditor.Interface.ExperimentDefinition.Step;

#endregion Using Directives

namespace Telvimex.LC120.RunEditor
{
	/// <summary>
	/// RunEditor view presenter (MVP pattern).
	/// </summary>
	public class RunEditorViewPresenter : Presenter<IRunEditorView>
	{
		#region Members

		/// <summary>
		/// Upper limits that AddPredefinedProgram and AddPredefinedStep check before inserting. At
		/// the limit an information message is shown and nothing is added.
		/// </summary>
		private const int MaxNumberOfPrograms = 20;
		private const int MaxNumberOfSteps = 20;
		/// <summary>
		/// Placeholder shown for a dye position that has no matching channel in the detection
		/// format.
		/// </summary>
		private const string NOTUSED = "-";

		/// <summary>
		/// Read once in the constructor from the global configuration. It supplies the bounds,
		/// increments, defaults and notification texts used by the validation and
		/// view-configuration methods.
		/// </summary>
		private readonly RunEditorConstraintConfiguration constraintsConfig;
		/// <summary>
		/// Source of the templates that CreatePredefinedProgram and CreatePredefinedStep clone.
		/// </summary>
		private readonly RunEditorPredefinedThermalProfiles predefinedThermalProfiles;

		/// <summary>
		/// Null until SetCategories is called. OnViewReady and GetDyeNameForEachPosition
		/// dereference it, so it has to be set before the view is ready.
		/// </summary>
		private ReadOnlyCollection<DimCategory> categories;
		private BindingSource experimentBindingSource;
		/// <summary>
		/// The editable model behind the bindings, the charts and the validation rules. The adapter
		/// copies it into the domain model.
		/// </summary>
		private ExperimentDef experimentDefinition;
		private ExperimentDefinitionAdapter experimentDefinitionAdapter;
		/// <summary>
		/// Set by SetExperiment. OnViewReady reads the thermal profile of its first run to decide
		/// how to load it.
		/// </summary>
		private DimExperiment experimentField;
		/// <summary>
		/// The parent work item. It stays null when the parent is not this controlled type, and
		/// then dirty-flag and change notifications are skipped.
		/// </summary>
		private ControlledWorkItem<ExperimentWorkItemController> experimentWorkItem;
		/// <summary>
		/// Set by SetGlobalConfig. Its NumberOfSamples gives the well count of a new empty
		/// definition.
		/// </summary>
		private GlobalConfigurationContainer globalConfig;
		/// <summary>
		/// Holds the column labels (Item1) and matching temperatures (Item2).
		/// CalculateGradientChart rebuilds it, and it is empty strings when no gradient is shown.
		/// </summary>
		private Tuple<string, string> gradientToolTipText;
		/// <summary>
		/// Raised by edits and cleared by UpdateDomainModel once the definition has been pushed.
		/// While it is false, UpdateDomainModel does nothing.
		/// </summary>
		private bool isDirty;
		/// <summary>
		/// The binding sources are created in InitBindingSource and disposed in OnCloseView.
		/// </summary>
		private BindingSource programBindingSource;
		private BindingSource stepDetailPropertiesBindingSource;
		private BindingSource stepListBindingSource;
		/// <summary>
		/// May be null. In that case CalculateGradientChart clears the gradient chart instead of
		/// computing it.
		/// </summary>
		private IGradientCalculator gradientCalculator;

		#endregion Members

		/// <summary>
		/// Initializes a new instance of the <see cref="RunEditorViewPresenter"/> class.
		/// </summary>
		/// <param name="globalConfigurationService">The global configuration service.</param>
		/// <param name="gradientChartCalculator">The gradient chart calculator.</param>
		public RunEditorViewPresenter( [ServiceDependency] IGlobalConfigurationService globalConfigurationService, [ServiceDependency] IGradientCalculator gradientChartCalculator )
		{
			// The constraint configuration is taken from the service at this point, not from the
			// container later passed to SetGlobalConfig.
			this.predefinedThermalProfiles = Configuration.ConfigurationLoader.GetPredefinedThermalProfiles();
			this.constraintsConfig = globalConfigurationService.GetGlobalConfiguration().RunEditorConstraintConfiguration;
			this.gradientCalculator = gradientChartCalculator;
		}

		#region Properties

		/// <summary>
		/// Gets a list of all the categories, the categories are used in the run editor. This list shall contain mentioned categories when the list is used.
		/// </summary>
		public ReadOnlyCollection<DimCategory> Categories
		{
			// Null until SetCategories has been called.
			get { return this.categories; }
		}

		/// <summary>
		/// Gets the experiment.
		/// </summary>
		/// <value>The experiment.</value>
		public Telvimex.LC120.Infrastructure.Interface.DomainModel.DimExperiment Experiment
		{
			get { return this.experimentField; }
		}

		/// <summary>
		/// Gets the global config.
		/// </summary>
		/// <value>The global config.</value>
		public GlobalConfigurationContainer GlobalConfiguration
		{
			get { return this.globalConfig; }
		}

		/// <summary>
		/// Gets the shared LC120 tooltip text descripting temperature range and each column/temperature as multiline text.
		/// </summary>
		/// <value>The gradient tool tip text.</value>
		public Tuple<string, string> GradientChartDescriptionText
		{
			// Recomputed together with the gradient chart, so it describes the step selected at
			// that moment.
			get { return this.gradientToolTipText; }
		}

		/// <summary>
		/// Gets the run editor constraints configuration.
		/// </summary>
		public RunEditorConstraintConfiguration RunEditorConstraintsConfiguration
		{
			get { return this.constraintsConfig; }
		}

		/// <summary>
		/// Gets the run editor predefined thermal profiles.
		/// </summary>
		public RunEditorPredefinedThermalProfiles RunEditorPredefinedThermalProfiles
		{
			get { return this.predefinedThermalProfiles; }
		}

		#endregion Properties

		public override void OnCloseView()
		{
			// Handlers are detached before the sources are disposed, so that disposal does not
			// start validation or chart work.
			UnsubscribeToEvents();
			CloseView();

			this.experimentBindingSource.Dispose();
			this.programBindingSource.Dispose();
			this.stepListBindingSource.Dispose();
			this.stepDetailPropertiesBindingSource.Dispose();
		}

		public override void OnViewReady()
		{
			base.OnViewReady();

			// Creates the binding sources first. Everything below reads them or the view's
			// selection that they drive.
			InitView();
			// Only the first run is checked. A run with no thermal-profile steps gets a new
			// definition with a fresh Guid, the configured well count and the default volume, and
			// the adapter loads it.
			var isEmptyThermalProfile = this.experimentField.DimRun.First().ThermalProfile.Step.Count == 0;
			// The 'as' cast leaves this null when the parent is another kind of work item.
			this.experimentWorkItem = base.WorkItem.Parent as ControlledWorkItem<ExperimentWorkItemController>;
			if (isEmptyThermalProfile)
			{
				this.experimentDefinition = CreateEmptyExperimentDefinition();
				this.experimentDefinitionAdapter = new ExperimentDefinitionAdapter(this.experimentField, this.experimentDefinition, this.categories.ToArray(), this.predefinedThermalProfiles, this.constraintsConfig);
				this.experimentDefinitionAdapter.LoadExperimentDefinition();
			}
			else
			{
				this.experimentDefinition = new ExperimentDef();
				this.experimentDefinitionAdapter = new ExperimentDefinitionAdapter(this.experimentField, this.experimentDefinition, this.categories.ToArray(), this.predefinedThermalProfiles, this.constraintsConfig);
				this.experimentDefinitionAdapter.LoadExperimentDefinition();

				// The program source is bound only when the loaded definition has programs. The
				// mode checks and the step detail binding run only when the first program has
				// steps, because they read the view's selected program and step.
				if (this.experimentDefinition.Programs != null && this.experimentDefinition.Programs.Length > 0)
				{
					this.programBindingSource.DataSource = this.experimentDefinition.Programs;
					if (this.experimentDefinition.Programs[0].Steps != null && this.experimentDefinition.Programs[0].Steps.Length > 0)
					{
						this.CheckModesCoexistence();
						UpdateStepDetailDataSource();
						base.View.EnableStepDetailPropertiesControls(true);
					}
				}
			}

			UpdateDyeList();
			// Bound after the dye list is updated from the definition's detection format.
			this.experimentBindingSource.DataSource = this.experimentDefinition;

			HandleStateOfContextMenus();
			HandleStateOfMoveButtons();

			// Draws the chart for the loaded profile, or removes it when the calculator returns
			// nothing.
			CalculateThermalProfileChart();

			SubscribeToEvents();
		}

		/// <summary>
		/// Inserts a clone of the predefined program with the given Id right after the selected
		/// program. Then it validates, redraws, marks the editor dirty and pushes to the domain
		/// model.
		/// </summary>
		public void AddPredefinedProgram(int programIndex)
		{
			if (this.experimentDefinition.Programs.Length >= MaxNumberOfPrograms)
			{
				base.View.ShowInformationMessage(String.Format("Program was not added.{0}The maximum number of programs is {1}.", Environment.NewLine, MaxNumberOfPrograms));
				return;
			}

			var newProgram = CreatePredefinedProgram(programIndex);
			// The default is the top of the list. With a selected program at index 2, for example,
			// the new one goes to index 3.
			var indexToInsert = 0;
			var selectedProgram = base.View.SelectedProgram;
			if (selectedProgram != null && this.experimentDefinition.Programs.Contains(selectedProgram))
			{
				indexToInsert = this.experimentDefinition.IndexOfProgram(selectedProgram) + 1;
			}

			this.experimentDefinition.AddProgram(indexToInsert, newProgram);

			// Gives any touchdown steps of the new program a landing temperature within the
			// configured bounds.
			UpdateProgramTouchDownAction(newProgram);

			this.programBindingSource.DataSource = this.experimentDefinition.Programs;

			// Looked up again after insertion, so the view selects the new program wherever it
			// ended up.
			var newIndex = this.experimentDefinition.IndexOfProgram(newProgram);
			base.View.SelectProgram(newIndex);

			HandleStateOfContextMenus();
			HandleStateOfMoveButtons();

			ValidateExperimentDefinition(String.Empty);
			CalculateThermalProfileChart();

			// Set before UpdateDomainModel because that method pushes only while the flag is
			// raised, and it clears the flag afterwards.
			this.isDirty = true;
			this.SetDirtyStateOfRunEditor(true);
			this.UpdateDomainModel();
		}

		/// <summary>
		/// Inserts a clone of the first predefined step after the selected step of the given
		/// program. A null program is ignored.
		/// </summary>
		public void AddPredefinedStep(ExperimentDefinition.Program selectedProgram)
		{
			if (selectedProgram != null)
			{
				if (selectedProgram.NumberOfSteps >= MaxNumberOfSteps)
				{
					base.View.ShowInformationMessage(String.Format("Step was not added.{0}The maximum number of steps is {1}.", Environment.NewLine, MaxNumberOfSteps));
					return;
				}

				Step newStep = CreatePredefinedStep();
				var indexToInsert = 0;
				var selectedStep = base.View.SelectedStep;
				// Without a selected step that belongs to this program, the new step goes to
				// position 0.
				if (this.experimentDefinition.Programs.Contains(selectedProgram) && (selectedStep != null && selectedProgram.Steps.Contains(selectedStep)))
				{
					indexToInsert = selectedProgram.IndexOfStep(selectedStep) + 1;
				}

				selectedProgram.AddStep(indexToInsert, newStep);

				UpdateStepTouchDownAction(newStep);

				this.stepListBindingSource.DataSource = selectedProgram.Steps;

				var newIndex = selectedProgram.IndexOfStep(newStep);
				base.View.SelectStep(newIndex);

				HandleStateOfContextMenus();
				HandleStateOfMoveButtons();

				ValidateExperimentDefinition(String.Empty);
				CalculateThermalProfileChart();

				this.isDirty = true;
				this.SetDirtyStateOfRunEditor(true);
				this.UpdateDomainModel();
			}
		}

		/// <summary>
		/// Chooses which of up to four series to hand to the view: all cycles and single cycle,
		/// each in a normal and a gradient variant. The gradient series are passed only when they
		/// differ from the normal ones.
		/// </summary>
		public void CalculateThermalProfileChart()
		{
			var result = ThermalProfileChartCalculator.Calculate(this.experimentDefinition, this.constraintsConfig);

			if (result == null)
			{
				// remove the thermal chart form UI when RE nothing to show
				base.View.SetThermalProfileChartDataSource(null, null, null, null);
				return;
			}

			// This stays true only when single-cycle data exist and every single-cycle series
			// matches its gradient counterpart point for point.
			var gradientOnly = true;
			if (result.ChartDataSingle != null)
			{
				// we have the result in the true cycler mode
				for (var i = 0; i < result.ChartDataSingle.Count(); i++)
				{
					// This assumes ChartDataGradientSingle is non-null whenever ChartDataSingle is.
					if (!result.ChartDataSingle[i].SequenceEqual(result.ChartDataGradientSingle[i], new DoublePointComparer()))
					{
						// some data is not gradient cycle ==> the flag will be reset to normal to be displayed correctly in the RE chart
						gradientOnly = false;
						break;
					}
				}
			}
			else
			{
				gradientOnly = false;
			}

			// Compared with exact X and Y equality through DoublePointComparer.
			if (result.ChartData.SequenceEqual(result.ChartDataGradient, new DoublePointComparer()))
			{
				// no independent calculations for TD or Gradient
				base.View.SetThermalProfileChartDataSource(result.ChartData, result.ChartDataSingle, null, null);
			}
			else
			{
				// When some single-cycle series differs from its gradient version, both
				// single-cycle variants are shown. Otherwise only the all-cycles gradient series
				// is added.
				if (!gradientOnly)
				{
					// independet gradient cycle exists and shall be displayed with a different color
					base.View.SetThermalProfileChartDataSource(result.ChartData, result.ChartDataSingle, result.ChartDataGradient, result.ChartDataGradientSingle);
				}
				else
				{
					// all cycles are gradient or td cycle data
					base.View.SetThermalProfileChartDataSource(result.ChartData, result.ChartDataSingle, result.ChartDataGradient, null);
				}
			}
		}

		/// <summary>
		/// Removes the program and keeps the selection at the same position where possible. A null
		/// program, or one not in the definition, is ignored.
		/// </summary>
		public void DeleteProgram(ExperimentDefinition.Program selectedProgram)
		{
			if (selectedProgram == null)
			{
				return;
			}

			if (this.experimentDefinition.Programs.Contains(selectedProgram))
			{
				// The index is taken before removal, because afterwards the program can no longer
				// be found.
				var index = this.experimentDefinition.IndexOfProgram(selectedProgram);
				this.experimentDefinition.RemoveProgram(selectedProgram);
				if (this.experimentDefinition.Programs.Length != 0)
				{
					this.programBindingSource.DataSource = this.experimentDefinition.Programs;
					// When the last program was removed, the selection moves back by one. With
					// three programs and index 2 deleted, two remain, Length equals 2, and index 1
					// is selected.
					if (this.experimentDefinition.Programs.Length == index)
					{
						index--;
					}

					base.View.SelectProgram(index);
					// The step list is rebound to the newly selected program, or reset to the Step
					// type when that program has no steps.
					if (base.View.SelectedProgram.Steps.Length != 0)
					{
						this.stepListBindingSource.DataSource = base.View.SelectedProgram.Steps;
					}
					else
					{
						this.stepListBindingSource.DataSource = typeof(Step);
					}
				}
				else
				{
					// Binding to the type empties the list but keeps its columns.
					this.programBindingSource.DataSource = typeof(ExperimentDefinition.Program);
				}

				HandleStateOfContextMenus();
				HandleStateOfMoveButtons();

				ValidateExperimentDefinition(String.Empty);
				CalculateThermalProfileChart();
				// The gradient chart is refreshed as well, because the selected step may have
				// changed with the selected program.
				CalculateGradientChart();

				this.isDirty = true;
				this.SetDirtyStateOfRunEditor(true);
				this.UpdateDomainModel();
			}
		}

		/// <summary>
		/// Removes the step from the given program and reselects a neighbour. Null arguments, or a
		/// program not in the definition, are ignored.
		/// </summary>
		public void DeleteStep(ExperimentDefinition.Program program, Step step)
		{
			if ((program == null) || (step == null))
			{
				return;
			}

			if (this.experimentDefinition.Programs.Contains(program))
			{
				// Taken before RemoveStep for the same reason as in DeleteProgram. Removing the
				// last of three steps (index 2) then selects index 1.
				var index = program.IndexOfStep(step);
				program.RemoveStep(step);
				if ((program.Steps != null) && (program.Steps.Length != 0))
				{
					this.stepListBindingSource.DataSource = program.Steps;
					if (program.Steps.Length == index)
					{
						index--;
					}

					base.View.SelectStep(index);
				}
				else
				{
					// Resetting to the type leaves an empty step grid that still has its columns.
					this.stepListBindingSource.DataSource = typeof(Step);
				}

				HandleStateOfContextMenus();
				HandleStateOfMoveButtons();

				ValidateExperimentDefinition(String.Empty);
				CalculateThermalProfileChart();

				this.isDirty = true;
				this.SetDirtyStateOfRunEditor(true);
				this.UpdateDomainModel();
			}
		}

		/// <summary>
		/// Called through the event broker on the thread that publishes the saving topic.
		/// </summary>
		[EventSubscription("topic://ExperimentSaving", ThreadOption.Caller)]
		public void ExperimentSavingHandler(object sender, EventArgs<string> e)
		{
			String warnings;
			// Ramp-rate violations are shown as a warning only and do not stop the save.
			warnings = this.ValidateRunProfileRampRates();
			if (!String.IsNullOrEmpty(warnings))
			{
				base.View.ShowWarningMessage(warnings);
			}

			this.ValidateExperimentDefinition(String.Empty);
			this.UpdateDomainModel();
			// Clears the editor's dirty flag in the parent even when UpdateDomainModel found
			// nothing to push.
			this.SetDirtyStateOfRunEditor(false);
		}

		public void MoveProgram(bool moveUp)
		{
			var selProgram = base.View.SelectedProgram;
			if (selProgram == null)
			{
				//nothing selected
				return;
			}

			// The move changes the program array, so the source is rebound and the moved program
			// is reselected by its new index.
			this.experimentDefinition.MoveProgram(selProgram, moveUp);
			this.isDirty = true;
			this.SetDirtyStateOfRunEditor(true);
			this.programBindingSource.DataSource = this.experimentDefinition.Programs;
			//set the index of the program that was moved up or down
			base.View.SelectProgram(this.experimentDefinition.IndexOfProgram(selProgram));

			ValidateExperimentDefinition(String.Empty);
			CalculateThermalProfileChart();

			this.UpdateDomainModel();
		}

		public void MoveStep(bool moveUp)
		{
			var selProgram = base.View.SelectedProgram;
			var selStep = base.View.SelectedStep;
			if ((selProgram == null) || (selStep == null))
			{
				//nothing selected
				return;
			}

			// The step list is rebound afterwards, and UpdateStepListDataSource selects step 0.
			// The next call puts the selection back on the moved step.
			selProgram.MoveStep(selStep, moveUp);
			this.isDirty = true;
			this.SetDirtyStateOfRunEditor(true);
			UpdateStepListDataSource();
			//set the index of the step that was moved up or down
			base.View.SelectStep(selProgram.IndexOfStep(selStep));
			ValidateExperimentDefinition(String.Empty);
			CalculateThermalProfileChart();

			this.UpdateDomainModel();
		}

		/// <summary>
		/// Wraps the given array without copying it.
		/// </summary>
		public void SetCategories(DimCategory[] predefinedCategories)
		{
			if (predefinedCategories == null)
			{
				throw new ArgumentNullException("predefinedCategories");
			}

			this.categories = new ReadOnlyCollection<DimCategory>(predefinedCategories);
		}

		public void SetDetectionFormat()
		{
			// The view returns the chosen format. A null return means no change, and then nothing
			// is updated.
			var detectionFormatSelection = base.View.SetDetectionFormat(this.experimentDefinition.DetectionFormat);
			if (detectionFormatSelection != null)
			{
				try
				{
					base.View.ShowWaitCursor(true);
					this.experimentDefinition.DetectionFormat = detectionFormatSelection;
					this.isDirty = true;
					this.SetDirtyStateOfRunEditor(true);

					// The dye names depend on the detection format's channels, so they are rebuilt
					// before validation and charting.
					UpdateDyeList();
					ValidateExperimentDefinition(String.Empty);
					this.CalculateThermalProfileChart();

					this.UpdateDomainModel();
				}
				finally
				{
					// Runs in finally, so the wait cursor is cleared even if one of the updates
					// throws.
					base.View.ShowWaitCursor(false);
				}
			}
		}

		public void SetExperiment(DimExperiment predefinedExperiment)
		{
			if (predefinedExperiment == null)
			{
				throw new ArgumentNullException("predefinedExperiment");
			}

			this.experimentField = predefinedExperiment;
		}

		public void SetGlobalConfig(GlobalConfigurationContainer globalConfiguration)
		{
			if (globalConfiguration == null)
			{
				throw new ArgumentNullException("globalConfiguration");
			}

			this.globalConfig = globalConfiguration;
		}

		/// <summary>
		/// Applies a measurement mode to the selected step and then enforces the rule of one
		/// acquiring step per program. It does nothing when no step is selected.
		/// </summary>
		public void StepAcquisitionModeHandling(AcquisitionMode acquisitionMode)
		{
			if (base.View.SelectedStep == null)
			{
				return;
			}

			base.View.SetAcquisitionMode(acquisitionMode);
			if (base.View.SelectedStep.AcquisitionMode != acquisitionMode)
			{
				base.View.SelectedStep.AcquisitionMode = acquisitionMode;
			}

			// May switch other steps to None and rebind the step grid.
			CheckAcquisitionModes(base.View.SelectedProgram, base.View.SelectedStep);
		}

		/// <summary>
		/// Refreshes the touchdown and gradient editors to match the selected step's mode.
		/// CheckModesCoexistence runs first because it may reset that mode to Normal.
		/// </summary>
		public void UpdateStepMode()
		{
			if (base.View.SelectedStep == null)
			{
				return;
			}

			CheckModesCoexistence();
			// Gives a touchdown step a landing temperature within bounds before its editors are
			// enabled.
			UpdateStepTouchDownAction(base.View.SelectedStep);

			switch (base.View.SelectedStep.StepMode)
			{
				case StepMode.Normal:
					base.View.SetTouchdownPropertiesEnabled(false);
					base.View.SetGradientMode(false);
					break;

				case StepMode.Gradient:
					base.View.SetTouchdownPropertiesEnabled(false);
					base.View.SetGradientMode(true);
					break;

				case StepMode.TouchDown:
					base.View.SetTouchdownPropertiesEnabled(true);
					base.View.SetGradientMode(false);
					break;
			}

			// Shows the gradient chart only when the step is in Gradient mode.
			CalculateGradientChart();
		}

		/// <summary>
		/// Binds the step detail editors to the view's selected step. Handlers are detached for the
		/// duration so that the reset and the mode updates do not start validation.
		/// </summary>
		public void UpdateStepDetailDataSource()
		{
			this.UnsubscribeToEvents();

			if (this.stepDetailPropertiesBindingSource != null)
			{
				var selectedStep = base.View.SelectedStep;
				if (selectedStep != null)
				{
					this.stepDetailPropertiesBindingSource.DataSource = selectedStep;
					// Called only with a selected step, which UpdateRampRateConfig needs.
					this.UpdateRampRateConfig();
					this.UpdateStepMode();
					base.View.EnableStepDetailPropertiesControls(true);
				}
				else
				{
					this.stepDetailPropertiesBindingSource.DataSource = typeof(Step);
					base.View.EnableStepDetailPropertiesControls(false);
				}
			}
			else
			{
				base.View.EnableStepDetailPropertiesControls(false);
			}

			CalculateGradientChart();
			this.HandleStateOfMoveButtons();

			// Reattaches all three list-change handlers.
			this.SubscribeToEvents();
		}

		/// <summary>
		/// Rebinds the step grid to the selected program and selects its first step. With no
		/// program or no steps, both step sources fall back to the empty Step type.
		/// </summary>
		public void UpdateStepListDataSource()
		{
			var selectedProgram = base.View.SelectedProgram;
			if (selectedProgram != null && selectedProgram.Steps != null && selectedProgram.Steps.Length > 0)
			{
				this.stepListBindingSource.DataSource = selectedProgram.Steps;
				base.View.SelectStep(0);
			}
			else
			{
				this.stepListBindingSource.DataSource = typeof(Step);
				this.stepDetailPropertiesBindingSource.DataSource = typeof(Step);
			}

			this.HandleStateOfContextMenus();
			this.HandleStateOfMoveButtons();
			// Returns early when no step ends up selected.
			this.UpdateStepMode();
		}

		/// <summary>
		/// Runs the rules in a fixed order: mode coexistence, then ramp rates for every step, then
		/// gradient bounds for the selected step. The name of the changed property decides which
		/// gradient column is adjusted.
		/// </summary>
		public void ValidateExperimentDefinition(string changedPropertyName = "")
		{
			this.CheckModesCoexistence();
			this.CheckAllRampRates();

			if (!String.IsNullOrEmpty(changedPropertyName))
			{
				// When the last column was edited, CheckGradientValues moves the first column to
				// fit. In every other case the last column moves.
				if (changedPropertyName == "GradientTempLastColumn")
				{
					this.CheckGradientValues(true);
					return;
				}

				if (changedPropertyName == "StepMode")
				{
					var step = base.View.SelectedStep;
					if (step != null)
					{
						// A step that has just switched to Gradient starts with the first column
						// at its target and the last column 10 degrees higher, capped at the
						// maximum. With target 60 the columns are 60 and 70. With target 95 and a
						// maximum of 99 they are 95 and 99.
						if (step.StepMode == StepMode.Gradient)
						{
							step.GradientTempFirstColumn = step.TargetTemperature;
							step.GradientTempLastColumn = this.constraintsConfig.StepMaxTargetTemp < step.TargetTemperature + 10 ? this.constraintsConfig.StepMaxTargetTemp : step.TargetTemperature + 10;
						}
					}
				}

				this.CheckGradientValues(false);
			}
			else
			{
				this.CheckGradientValues(false);
			}
		}

		/// <summary>
		/// Pushes the definition through the adapter only when it exists, there are unsaved edits
		/// and the view allows modification. It then tells the parent controller that the thermal
		/// profile changed.
		/// </summary>
		public void UpdateDomainModel()
		{
			if (this.experimentDefinitionAdapter != null && this.isDirty && !base.View.RunEditorModificationDisabled)
			{
				this.experimentDefinitionAdapter.UpdateDomainModel();
				this.isDirty = false;
				if (this.experimentWorkItem != null && this.experimentWorkItem.Controller != null)
				{
					this.experimentWorkItem.Controller.DomainModelChanged(base.WorkItem, ScopeOfChanges.ThermalProfileChanged);
				}
			}
		}

		#region Private methods

		/// <summary>
		/// Checks acquisition mode, step mode coexitence with gradien and touchdown and program steps number.
		/// </summary>
		private void CheckModesCoexistence()
		{
			// Applies the mode rules to the selected program. With one cycle, Single acquisition,
			// touchdown and gradient steps are reset. With more cycles, the selected step loses
			// modes it cannot have and Continuous acquisition is removed. A zero cycle count
			// changes nothing.
			var selectedStep = base.View.SelectedStep;
			var selectedProgram = base.View.SelectedProgram;
			if ((selectedStep == null) || (selectedProgram == null) || base.View.RunEditorModificationDisabled)
			{
				return;
			}

			var messages = new List<string>();
			// Change events are muted while step fields are rewritten, so
			// StepDetailPropertiesBindingSourceListChanged does not re-enter validation in the
			// middle of this check. They are turned back on after the editors are updated.
			this.stepDetailPropertiesBindingSource.RaiseListChangedEvents = false;
			if (selectedProgram.NumberOfCycles == 1)
			{
				// only one program cycle
				// all Steps acquisition mode Cycle is changed to None
				// single step mode != normal is changed to normal
				if (selectedProgram.Steps.Any(x => x.AcquisitionMode == AcquisitionMode.Single))
				{
					this.DisableAcquisition(selectedProgram, AcquisitionMode.Single);
					messages.Add(this.constraintsConfig.NotificationMeasurementChangedSingleToNone);
				}

				if (selectedProgram.Steps.Any(x => x.StepMode == StepMode.TouchDown))
				{
					selectedProgram.Steps.Where(x => x.StepMode == StepMode.TouchDown).ToList().ForEach(x => x.StepMode = StepMode.Normal);
					this.UpdateProgramTouchDownAction(selectedProgram);
					messages.Add(this.constraintsConfig.NotificationTouchDownDisabled);
				}

				if (selectedProgram.Steps.Count(x => x.StepMode == StepMode.Gradient) > 0)
				{
					selectedProgram.Steps.Where(x => x.StepMode == StepMode.Gradient).ToList().ForEach(x => x.StepMode = StepMode.Normal);
					messages.Add(this.constraintsConfig.NotificationGradientDisabled);
				}
			}
			else if (selectedProgram.NumberOfCycles > 1)
			{
				// more than one program cycle
				// selected step with acquisition mode cycle: step mode != normal is changed to normal and a warning will appear
				// touchdown and gradient steps can not coexist in the program
				// all Steps acquisition mode Continuous is changed to None
				if (selectedStep.AcquisitionMode == AcquisitionMode.Single)
				{
					if (selectedStep.StepMode == StepMode.TouchDown)
					{
						selectedStep.StepMode = StepMode.Normal;
						messages.Add(Telvimex.LC120.RunEditor.Properties.Resources.TouchDownNotAvailableWarning);
					}

					if (selectedStep.StepMode == StepMode.Gradient)
					{
						selectedStep.StepMode = StepMode.Normal;
						messages.Add(Telvimex.LC120.RunEditor.Properties.Resources.GradientNotAvailableWarning);
					}
				}

				// Touchdown and gradient cannot both appear in one program. The selected step is
				// the one set back to Normal.
				if (selectedProgram.Steps.Any(x => x.StepMode == StepMode.Gradient) && (selectedStep.StepMode == StepMode.TouchDown))
				{
					selectedStep.StepMode = StepMode.Normal;
					messages.Add(Telvimex.LC120.RunEditor.Properties.Resources.TouchDownNotAvailableWarning);
				}

				if (selectedProgram.Steps.Any(x => x.StepMode == StepMode.TouchDown) && selectedStep.StepMode == StepMode.Gradient)
				{
					selectedStep.StepMode = StepMode.Normal;
					messages.Add(Telvimex.LC120.RunEditor.Properties.Resources.GradientNotAvailableWarning);
				}

				if (selectedProgram.Steps.Any(x => x.AcquisitionMode == AcquisitionMode.Continuous))
				{
					this.DisableAcquisition(selectedProgram, AcquisitionMode.Continuous);
					messages.Add(this.constraintsConfig.NotificationMeasurementChangedContinuousToNone);
				}
			}

			this.UpdateStepDetailEditors();
			this.stepDetailPropertiesBindingSource.RaiseListChangedEvents = true;

			// if changes were made on one of the StepDetail editors we need to update the view (selectionChanges bacause the step will loose the focus)
			if (messages.Count > 0)
			{
				// Rebinding the step grid moves the selection to the first step, so the index is
				// captured first and restored afterwards. The detail editors are then rebound to
				// that step.
				var selectedIndex = base.View.SelectedProgram.IndexOfStep(base.View.SelectedStep);
				this.UpdateStepListDataSource();
				base.View.SelectStep(selectedIndex);
				this.UpdateStepDetailDataSource();

				// Each notification appears on its own line in a single message.
				base.View.ShowInformationMessage(String.Join($"{Environment.NewLine}", messages));
			}
		}

		/// <summary>
		/// Programs with one cycle use the melting minimum for target temperature and hide the
		/// touchdown and gradient editors. Programs with more cycles use the normal minimum and
		/// show those editors according to the step mode.
		/// </summary>
		private void UpdateStepDetailEditors()
		{
			if (base.View.SelectedProgram == null || base.View.SelectedStep == null)
			{
				return;
			}

			var program = base.View.SelectedProgram;
			var step = base.View.SelectedStep;

			if (program.NumberOfCycles == 1)
			{
				base.View.SetProgramMode(true);
				base.View.SetTargetTempConfig(this.constraintsConfig.StepMaxTargetTemp, this.constraintsConfig.StepMinTargetTempMelting, this.constraintsConfig.StepIncrementTargetTemp);
				base.View.SetTouchdownPropertiesEnabled(false);
				base.View.SetGradientMode(false);
			}
			else if (program.NumberOfCycles > 1)
			{
				base.View.SetProgramMode(false);
				base.View.SetTargetTempConfig(this.constraintsConfig.StepMaxTargetTemp, this.constraintsConfig.StepMinTargetTemp, this.constraintsConfig.StepIncrementTargetTemp);
				base.View.SetTouchdownPropertiesEnabled(step.StepMode == StepMode.TouchDown);
				base.View.SetGradientMode(step.StepMode == StepMode.Gradient);
			}
		}

		/// <summary>
		/// Disables the acquisition for every step in program, where the acquisition is the same as given mode parameter.
		/// </summary>
		/// <param name="program">The program in which the changes have to be done.</param>
		/// <param name="mode">The requested aquisition mode as current.</param>
		private void DisableAcquisition(ExperimentDefinition.Program program, AcquisitionMode mode)
		{
			if (program == null)
			{
				throw new ArgumentNullException("program");
			}

			// Only steps whose mode equals the given one become None. Other modes are left as they
			// are.
			if (program.Steps.Length > 0)
			{
				foreach (var step in program.Steps)
				{
					if (step.AcquisitionMode == mode)
					{
						step.AcquisitionMode = AcquisitionMode.None;
					}
				}
			}
		}

		/// <summary>
		/// Item1 lists one "Column n:" label per point, and Item2 lists the matching temperatures
		/// with one decimal, both in invariant culture. A point at X 3 and Y 62.46 gives "Column
		/// 3:" and "62.5 °C".
		/// </summary>
		private Tuple<string, string> BuildGradientDescription(IEnumerable<DoublePoint> points)
		{
			var columns = from point in points select string.Format("Column {0}:", point.X.ToString("N0", CultureInfo.InvariantCulture));
			var temperatures = from point in points select string.Format("{0} \u00b0C", point.Y.ToString("N1", CultureInfo.InvariantCulture));
			return new Tuple<string, string>(string.Join(Environment.NewLine, columns), string.Join(Environment.NewLine, temperatures));
		}

		private void CalculateGradientChart()
		{
			var step = base.View.SelectedStep;
			if (gradientCalculator != null && step != null && step.StepMode == StepMode.Gradient)
			{
				// The last column's temperature is passed first, then the first column's. The
				// result is materialized once so the same points feed both the tooltip and the
				// chart.
				var pointsToSet = gradientCalculator.CalculateGradient((double)step.GradientTempLastColumn, (double)step.GradientTempFirstColumn).ToArray();
				this.gradientToolTipText = this.BuildGradientDescription(pointsToSet);
				base.View.SetGradientChartDataSource(pointsToSet);
			}
			else
			{
				this.gradientToolTipText = new Tuple<string, string>(String.Empty, String.Empty);
				base.View.SetGradientChartDataSource(null);
			}
		}

		/// <summary>
		/// Checks the all steps of the program.
		/// If a step's acquisition mode is not none, then all other steps mode is set to none.
		/// </summary>
		/// <param name="program">The selected step's parent program.</param>
		/// <param name="selectedStep">The currently selected step in the grid.</param>
		private void CheckAcquisitionModes(ExperimentDefinition.Program program, Step selectedStep)
		{
			// Keeps at most one step per program with a measurement mode. Arguments that are null,
			// or a step outside the program, throw.
			if (program == null)
			{
				throw new ArgumentNullException("program");
			}

			if (selectedStep == null)
			{
				throw new ArgumentNullException("selectedStep");
			}

			if (!program.Steps.Contains(selectedStep))
			{
				throw new ArgumentException("program's steps has to contain selectedStep object");
			}

			// When the selected step measures, every other measuring step is switched to None. A
			// Continuous selected step also has its interval raised to the configured minimum.
			// With a minimum of 5 and an interval of 2, the interval becomes 5.
			if (selectedStep.AcquisitionMode != AcquisitionMode.None)
			{
				bool stepListDataSourceUpdated = false;
				foreach (var step in program.Steps)
				{
					if (selectedStep != step && step.AcquisitionMode != AcquisitionMode.None)
					{
						step.AcquisitionMode = AcquisitionMode.None;
						stepListDataSourceUpdated = true;
					}
					else if (selectedStep == step && step.AcquisitionMode == AcquisitionMode.Continuous && step.AcquisitionInterval < constraintsConfig.StepMinAcquisitionInterval)
					{
						//change and update acq interval in RE grid as well
						step.AcquisitionInterval = constraintsConfig.StepMinAcquisitionInterval;
						stepListDataSourceUpdated = true;
					}
				}

				// The grid is rebound only when something changed, and the selection is restored
				// by index.
				if (stepListDataSourceUpdated)
				{
					var selectedIndex = base.View.SelectedProgram.IndexOfStep(base.View.SelectedStep);
					this.UpdateStepListDataSource();
					base.View.SelectStep(selectedIndex);
				}
			}
		}

		/// <summary>
		/// Walks every step in program order and tracks the temperature reached after the previous
		/// step, starting from the experiment's starting temperature. Continuous steps receive the
		/// calculated ramp rate. Other steps are clamped to the cooling or heating maximum,
		/// depending on whether their target is below that temperature, or raised to the minimum.
		/// </summary>
		private void CheckAllRampRates()
		{
			if (this.experimentDefinition == null || this.experimentDefinition.Programs == null)
			{
				return;
			}

			// Requires the first program to have steps. Otherwise nothing is checked.
			if (this.experimentDefinition.Programs.Length > 0 && this.experimentDefinition.Programs[0].Steps.Length > 0)
			{
				TimingCalculator calc = new TimingCalculator(this.experimentDefinition, this.constraintsConfig);
				Decimal lastTemperature = (Decimal)this.constraintsConfig.ExperimentStartingTemperature;

				foreach (var program in this.experimentDefinition.Programs)
				{
					foreach (var step in program.Steps)
					{
						if (step.AcquisitionMode == AcquisitionMode.Continuous)
						{
							var rampRate = (Decimal)calc.CalculateRampRate(step);
							// Set only when it changes: the change of the selected step comes back here
							// through StepDetailPropertiesBindingSourceListChanged (Mono's BindingSource
							// passes on the item change raised while it reports one).
							if (step.RampRate != rampRate)
							{
								step.RampRate = rampRate;
							}
						}
						else if (step.TargetTemperature < lastTemperature && step.RampRate > this.constraintsConfig.StepMaxRampRateDown)
						{
							step.RampRate = this.constraintsConfig.StepMaxRampRateDown;
						}
						else if (step.TargetTemperature >= lastTemperature && step.RampRate > this.constraintsConfig.StepMaxRampRateUp)
						{
							step.RampRate = this.constraintsConfig.StepMaxRampRateUp;
						}
						else if (step.RampRate < this.constraintsConfig.StepMinRampRate)
						{
							step.RampRate = this.constraintsConfig.StepMinRampRate;
						}

						// The temperature is taken at the last cycle of the program, which is
						// where the next step starts.
						lastTemperature = (Decimal)calc.GetTemperature(this.experimentDefinition.IndexOfProgram(program), program.IndexOfStep(step), program.NumberOfCycles - 1);
					}
				}
			}
		}

		/// <summary>
		/// Keeps the first column at or below the last one, with a gap of at most the configured
		/// maximum. With a maximum of 20, editing the last column to 80 while the first is 50
		/// raises the first to 60. Editing the first column under the same values instead lowers
		/// the last to 70.
		/// </summary>
		private void CheckGradientValues(bool lastGradientColumnChanged)
		{
			var step = base.View.SelectedStep;
			if (step != null)
			{
				if (lastGradientColumnChanged)
				{
					if (step.GradientTempFirstColumn > step.GradientTempLastColumn)
					{
						// FirstColumn has bigger value than LastColumn so set FirstColumn to the value of LastColumn
						step.GradientTempFirstColumn = step.GradientTempLastColumn;
					}

					if (step.GradientTempLastColumn - step.GradientTempFirstColumn > (Decimal)this.constraintsConfig.StepGradientMaxDifference)
					{
						step.GradientTempFirstColumn = step.GradientTempLastColumn - (Decimal)this.constraintsConfig.StepGradientMaxDifference;
					}
				}
				else
				{
					if (step.GradientTempFirstColumn > step.GradientTempLastColumn)
					{
						step.GradientTempLastColumn = step.GradientTempFirstColumn;
					}

					if (step.GradientTempLastColumn - step.GradientTempFirstColumn > (Decimal)this.constraintsConfig.StepGradientMaxDifference)
					{
						step.GradientTempLastColumn = step.GradientTempFirstColumn + (Decimal)this.constraintsConfig.StepGradientMaxDifference;
					}
				}
			}
		}

		/// <summary>
		/// Relies on SetGlobalConfig having been called, since it reads the configured number of
		/// samples.
		/// </summary>
		private ExperimentDef CreateEmptyExperimentDefinition()
		{
			ExperimentDef emptyExperimentDefinition = new ExperimentDef(Guid.NewGuid(), string.Empty);

			emptyExperimentDefinition.NrOfWells = this.globalConfig.NumberOfSamples;
			emptyExperimentDefinition.Volume = this.constraintsConfig.DefaultSampleVolume;

			return emptyExperimentDefinition;
		}

		private ExperimentDefinition.Program CreatePredefinedProgram(int predefinedProgramId)
		{
			// Looks up the template by Id. SingleOrDefault throws if two templates share an Id.
			var predefinedProgram = (this.predefinedThermalProfiles.PredefinedProgramDefinition.PredefinedPrograms.SingleOrDefault(x => x.Id == predefinedProgramId)).Clone() as PredefinedProgram;
			if (predefinedProgram == null)
			{
				return null;
			}

			var newProgram = new ExperimentDefinition.Program
			{
				Name = predefinedProgram.Name,
				NumberOfCycles = predefinedProgram.NumberOfCycles,
				Steps = predefinedProgram.Steps.Select(x => x.Clone() as Step).ToArray()
			};

			return newProgram;
		}

		private Step CreatePredefinedStep()
		{
			// New steps are based on the first predefined step.
			return this.predefinedThermalProfiles.PredefinedStepDefinition.PredefinedSteps.FirstOrDefault().Step.Clone() as Step;
		}

		/// <summary>
		/// Fills four dye positions. When the dye categories have exactly four distinct
		/// descriptions, the channel whose wavelength equals the description at each position
		/// provides that position's name. Positions with no matching channel, or any other count of
		/// descriptions, keep the placeholder.
		/// </summary>
		private string[] GetDyeNameForEachPosition()
		{
			var positions = new string[] { NOTUSED, NOTUSED, NOTUSED, NOTUSED };

			var waveLenghts = categories.Where(x => x.QualifierKey == (int)CategoryQualifier.Dye).Select(x => x.Description).Distinct().ToArray();

			if (this.experimentDefinition != null && this.experimentDefinition.DetectionFormat != null && waveLenghts.Length == 4)
			{
				// select name of chanel with same wavelength (position by position)
				for (var i = 0; i < 4; i++)
				{
					Telvimex.LC120.RunEditor.Interface.ExperimentDefinition.Channel[] chanel = this.experimentDefinition.DetectionFormat.Channels;
					var positionDescription = chanel.Where(chann => chann.WaveLength == waveLenghts[i]).Select(
						chann => chann.Name).FirstOrDefault();
					if (!String.IsNullOrEmpty(positionDescription))
					{
						positions[i] = positionDescription;
					}
				}
			}

			return positions;
		}

		/// <summary>
		/// Handles the state of context menus.
		/// </summary>
		private void HandleStateOfContextMenus()
		{
			// While modification is disabled, the menus are left as they are.
			if (base.View.RunEditorModificationDisabled)
			{
				return;
			}

			// With no programs, a program can be added but not removed, and step add and remove
			// are both off.
			if (this.experimentDefinition.Programs == null || this.experimentDefinition.Programs.Length == 0)
			{
				base.View.SetAddRemoveProgramMode(true, false);
				base.View.SetAddRemoveStepMode(false, false);
			}
			else
			{
				base.View.SetAddRemoveProgramMode(true, true);

				// if there is only one step in the selected program then step can not be remove
				if (base.View.SelectedProgram.Steps == null || base.View.SelectedProgram.Steps.Length <= 1)
				{
					base.View.SetAddRemoveStepMode(true, false);
				}
				else
				{
					base.View.SetAddRemoveStepMode(true, true);
				}
			}
		}

		/// <summary>
		/// The first flag of each pair is set when the selection is not the first item, and the
		/// second when it is not the last. With three programs and the first selected, the program
		/// flags are false and true. Everything is off when modification is disabled or no programs
		/// exist.
		/// </summary>
		private void HandleStateOfMoveButtons()
		{
			if (this.experimentDefinition == null || this.experimentDefinition.Programs == null || this.experimentDefinition.Programs.Length == 0 || base.View.RunEditorModificationDisabled)
			{
				base.View.SetMoveProgramMode(false, false);
				base.View.SetMoveStepMode(false, false);
				return;
			}

			var programIndex = this.experimentDefinition.IndexOfProgram(base.View.SelectedProgram);
			var programsCount = this.experimentDefinition.Programs.Length;

			var moveProgramDown = false;
			var moveProgramUp = false;
			if (programIndex > 0)
			{
				moveProgramDown = true;
			}

			if (programIndex < programsCount - 1)
			{
				moveProgramUp = true;
			}

			// Set the move up/down buttons enabled/disabled for programs
			base.View.SetMoveProgramMode(moveProgramDown, moveProgramUp);

			// Set the move up/down buttons enabled/disabled for steps
			moveProgramDown = false;
			moveProgramUp = false;

			if (base.View.SelectedProgram != null && base.View.SelectedProgram.Steps != null && base.View.SelectedProgram.Steps.Length > 0 && base.View.SelectedStep != null)
			{
				var stepIndex = base.View.SelectedProgram.IndexOfStep(base.View.SelectedStep);
				var stepsCount = base.View.SelectedProgram.Steps.Length;

				if (stepIndex > 0)
				{
					moveProgramDown = true;
				}

				if (stepIndex < stepsCount - 1)
				{
					moveProgramUp = true;
				}
			}

			base.View.SetMoveStepMode(moveProgramDown, moveProgramUp);
		}

		/// <summary>
		/// Initializes the binding source.
		/// </summary>
		private void InitBindingSource()
		{
			// init experiment instance
			this.experimentBindingSource = new BindingSource();
			this.experimentBindingSource.DataSource = typeof(ExperimentDef);
			base.View.SetExperimentBindingSource(this.experimentBindingSource);

			//init program instance
			this.programBindingSource = new BindingSource();
			this.programBindingSource.DataSource = typeof(ExperimentDefinition.Program);
			base.View.SetProgramBindingSource(this.programBindingSource);

			//init step list instance
			this.stepListBindingSource = new BindingSource();
			this.stepListBindingSource.DataSource = typeof(Step);
			base.View.SetStepDefinitionBindingSource(this.stepListBindingSource);

			//init step detail instance
			this.stepDetailPropertiesBindingSource = new BindingSource();
			this.stepDetailPropertiesBindingSource.DataSource = typeof(Step);
			base.View.SetStepDetailPropertiesBindingSource(this.stepDetailPropertiesBindingSource);
		}

		/// <summary>
		/// Initializes the view controls properties changing their configurations.
		/// </summary>
		[SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope", Justification = "Disposable item assigned to other object.")]
		private void InitRunEditorView()
		{
			// Each editor gets a maximum, a minimum and an increment. The ramp-rate editor starts
			// with the heating maximum, and UpdateRampRateConfig switches it for cooling steps.
			base.View.SetSampleVolumeConfig(this.constraintsConfig.MaxSampleVolume, this.constraintsConfig.MinSampleVolume, this.constraintsConfig.IncrementSampleVolume);

			base.View.SetTargetTempConfig(this.constraintsConfig.StepMaxTargetTemp, this.constraintsConfig.StepMinTargetTemp, this.constraintsConfig.StepIncrementTargetTemp);
			base.View.SetRampRateConfig(this.constraintsConfig.StepMaxRampRateUp, this.constraintsConfig.StepMinRampRate, this.constraintsConfig.StepIncrementRampRate);
			base.View.SetDurationConfig(this.constraintsConfig.StepMaxDuration, this.constraintsConfig.StepMinDuration, this.constraintsConfig.StepIncrementDuration);
			base.View.SetMeasurementConfig(this.constraintsConfig.StepMaxAcquisitionInterval, this.constraintsConfig.StepMinAcquisitionInterval, this.constraintsConfig.StepIncrementAcquisitionInterval);

			base.View.SetTouchdownTempChangeConfig(this.constraintsConfig.StepTouchDownMaxTempChange, this.constraintsConfig.StepTouchDownMinTempChange, this.constraintsConfig.StepTouchDownIncrementTempChange);
			base.View.SetTouchdownLandingTempConfig(this.constraintsConfig.StepTouchDownMaxSecondaryTargetTemp, this.constraintsConfig.StepTouchDownMinSecondaryTargetTemp, this.constraintsConfig.StepTouchDownIncrementSecondaryTargetTemp);
			base.View.SetTouchdownDelayConfig(this.constraintsConfig.StepTouchDownMaxDelay, this.constraintsConfig.StepTouchDownMinDelay, this.constraintsConfig.StepTouchDownIncrementDelay);
		}

		/// <summary>
		/// Initializes the view of the Run Editor.
		/// </summary>
		private void InitView()
		{
			this.InitBindingSource();
			this.InitRunEditorView();
		}

		private void SetDirtyStateOfRunEditor(bool dirty)
		{
			// Skipped when the parent is not the expected work item. The editor reports under the
			// key "RunEditor".
			if (this.experimentWorkItem != null && this.experimentWorkItem.Controller != null)
			{
				this.experimentWorkItem.Controller.SetDirtyFlag("RunEditor", dirty);
			}
		}

		/// <summary>
		/// The cooling and heating configurations differ only in their maximum ramp rate.
		/// </summary>
		private void SetPlateCoolingConfig()
		{
			base.View.SetRampRateConfig(this.constraintsConfig.StepMaxRampRateDown,
										this.constraintsConfig.StepMinRampRate, this.constraintsConfig.StepIncrementRampRate);
		}

		private void SetPlateHeatingConfig()
		{
			base.View.SetRampRateConfig(this.constraintsConfig.StepMaxRampRateUp,
										this.constraintsConfig.StepMinRampRate, this.constraintsConfig.StepIncrementRampRate);
		}

		private void SubscribeToEvents()
		{
			// Nothing is attached before InitBindingSource has created the sources.
			if (this.stepDetailPropertiesBindingSource == null)
			{
				return;
			}

			this.experimentBindingSource.ListChanged += ExperimentBindingSourceListChanged;
			this.programBindingSource.ListChanged += this.ProgramBindingSourceListChanged;
			this.stepDetailPropertiesBindingSource.ListChanged += this.StepDetailPropertiesBindingSourceListChanged;
		}

		private void UnsubscribeToEvents()
		{
			if (this.stepDetailPropertiesBindingSource != null)
			{
				this.stepDetailPropertiesBindingSource.ListChanged -= this.StepDetailPropertiesBindingSourceListChanged;
			}

			if (this.experimentBindingSource != null)
			{
				this.experimentBindingSource.ListChanged -= this.ExperimentBindingSourceListChanged;
			}

			if (this.programBindingSource != null)
			{
				this.programBindingSource.ListChanged -= this.ProgramBindingSourceListChanged;
			}
		}

		private void UpdateDyeList()
		{
			var dyeNames = this.GetDyeNameForEachPosition();
			// The dye list always has four entries, so all four indexes exist.
			base.View.UpdateDyeNames(dyeNames[0], dyeNames[1], dyeNames[2], dyeNames[3]);
		}

		/// <summary>
		/// For a step that does not use Continuous acquisition, picks heating limits when its
		/// temperature change in cycle 0 is zero or positive and cooling limits otherwise.
		/// Continuous steps keep the current limits. A selected program and step are required.
		/// </summary>
		private void UpdateRampRateConfig()
		{
			var calc = new TimingCalculator(this.experimentDefinition, this.constraintsConfig);
			var prgIndex = this.experimentDefinition.IndexOfProgram(base.View.SelectedProgram);

			if (base.View.SelectedStep.AcquisitionMode != AcquisitionMode.Continuous)
			{
				var stepIndex = base.View.SelectedProgram.IndexOfStep(base.View.SelectedStep);
				var tempDif = calc.GetTemperatureDifference(prgIndex, stepIndex, 0);
				if (tempDif >= 0)
				{
					SetPlateHeatingConfig();
				}
				else
				{
					SetPlateCoolingConfig();
				}
			}
		}

		/// <summary>
		/// Lists each step whose ramp rate exceeds the cooling maximum in any cycle where it cools.
		/// Program and step numbers are 1-based, for example "Ramp rate violation in program 2
		/// 'Name', step 3", one line per step. It returns an empty string when there are no
		/// violations.
		/// </summary>
		private string ValidateRunProfileRampRates()
		{
			var calc = new TimingCalculator(this.experimentDefinition, this.constraintsConfig);
			string oneViolationFormat = "Ramp rate violation in program {0} '{1}', step {2}{3}";
			StringBuilder warnings = new StringBuilder();

			if (this.experimentDefinition != null)
			{
				foreach (var program in this.experimentDefinition.Programs)
				{
					foreach (var step in program.Steps)
					{
						for (var i = 0; i < program.NumberOfCycles; i++)
						{
							var tempDif = calc.GetTemperatureDifference(this.experimentDefinition.IndexOfProgram(program), program.IndexOfStep(step), i);
							if (tempDif < 0 && step.RampRate > this.constraintsConfig.StepMaxRampRateDown)
							{
								warnings.AppendFormat(oneViolationFormat, this.experimentDefinition.IndexOfProgram(program) + 1, program.Name, program.IndexOfStep(step) + 1, Environment.NewLine);
								// Stops after the first violating cycle, so a step is reported
								// only once.
								break;
							}
						}
					}
				}
			}

			return warnings.ToString();
		}

		private void UpdateProgramTouchDownAction(ExperimentDefinition.Program program)
		{
			if (program == null || program.Steps == null)
			{
				return;
			}

			foreach (var step in program.Steps)
			{
				this.UpdateStepTouchDownAction(step);
			}
		}

		/// <summary>
		/// For a touchdown step without Continuous acquisition, an unset (zero) landing temperature
		/// takes the target and is then clamped. With target 60 and bounds of 40 to 55, the landing
		/// temperature becomes 55.
		/// </summary>
		private void UpdateStepTouchDownAction(Step step)
		{
			// update step only where acquisition mode != continuous and step mode = TD
			if (step.AcquisitionMode != AcquisitionMode.Continuous && step.StepMode == StepMode.TouchDown)
			{
				// ste the landing temperature if it isn't set yet
				if (step.LandingTemperature == 0)
				{
					step.LandingTemperature = step.TargetTemperature;
				}

				// check the bounds
				if (step.LandingTemperature > this.constraintsConfig.StepTouchDownMaxSecondaryTargetTemp)
				{
					step.LandingTemperature = this.constraintsConfig.StepTouchDownMaxSecondaryTargetTemp;
				}
				else if (step.LandingTemperature < this.constraintsConfig.StepTouchDownMinSecondaryTargetTemp)
				{
					step.LandingTemperature = this.constraintsConfig.StepTouchDownMinSecondaryTargetTemp;
				}
			}
		}

		private void ExperimentBindingSourceListChanged(object sender, ListChangedEventArgs e)
		{
			// Only edits to a field mark the editor dirty. Resets from rebinding do not, and
			// nothing is pushed to the domain model from here.
			if (e.ListChangedType == ListChangedType.ItemChanged)
			{
				this.isDirty = true;
				this.SetDirtyStateOfRunEditor(true);
			}
		}

		private void ProgramBindingSourceListChanged(object sender, ListChangedEventArgs e)
		{
			// The chart is recomputed on every change type, including the resets from rebinding.
			// Validation and the dirty flag follow only for item edits.
			this.CalculateThermalProfileChart();

			if (e.ListChangedType == ListChangedType.ItemChanged)
			{
				this.ValidateExperimentDefinition();
				this.isDirty = true;
				this.SetDirtyStateOfRunEditor(true);
			}
		}

		private void StepDetailPropertiesBindingSourceListChanged(object sender, ListChangedEventArgs e)
		{
			// A reset means the source was rebound. The editors are enabled when it now holds a
			// Step and disabled when it holds only the type.
			if (e.ListChangedType == ListChangedType.Reset)
			{
				var source = sender as BindingSource;
				if (source == null)
				{
					return;
				}

				var data = source.DataSource as Step;
				if (data != null)
				{
					// valid datasource
					base.View.EnableStepDetailPropertiesControls(true);
				}
				else
				{
					// datasource become invalid
					base.View.EnableStepDetailPropertiesControls(false);
				}
			}
			else if (e.ListChangedType == ListChangedType.ItemChanged)
			{
				if (e.PropertyDescriptor != null)
				{
					// Passing the property name lets validation react to StepMode and
					// GradientTempLastColumn changes.
					this.ValidateExperimentDefinition(e.PropertyDescriptor.Name);
				}
				else
				{
					this.ValidateExperimentDefinition();
				}

				// Ramp limits, mode editors and both charts are refreshed after validation,
				// because validation may have changed the step.
				this.UpdateRampRateConfig();
				this.UpdateStepMode();
				this.CalculateGradientChart();
				this.CalculateThermalProfileChart();
				this.isDirty = true;
				this.SetDirtyStateOfRunEditor(true);

				// Mono's bindings follow a reset of the source but not an item change: the detail
				// editors show the values validation wrote only after this reset.
				this.stepDetailPropertiesBindingSource.ResetBindings(false);
			}
		}

		#endregion Private methods

		#region Internal methods

		/// <summary>
		/// Returns null when no definition is loaded. The report is written to the file named by
		/// name inside path, while the navigation item links to run_editor.html in that same
		/// folder.
		/// </summary>
		internal INavigationItem ReportInHTML(string path, string name)
		{
			NavigationItem nav = null;

			if (this.experimentDefinition != null)
			{
				using (RunEditorReport report = new RunEditorReport())
				{
					report.SetData(this.experimentDefinition);
					// The chart image is taken from the view, so the report shows the chart as
					// currently drawn.
					report.SetTemperatureChart(this.View.GetTemperatureProfileImage());

					report.ExportToHtml(Path.Combine(path, name));

					nav = new NavigationItem("Run Profile", new Uri(Path.Combine(path, "run_editor.html"), UriKind.Absolute));
				}
			}

			return nav;
		}

		#endregion Internal methods

		#region Nested Types

		/// <summary>
		/// Compares chart points by exact X and Y values. CalculateThermalProfileChart uses it with
		/// SequenceEqual to detect identical series.
		/// </summary>
		private class DoublePointComparer : EqualityComparer<DoublePoint>
		{
			public override bool Equals(DoublePoint x, DoublePoint y)
			{
				// A null point throws instead of comparing as equal.
				if (x == null)
				{
					throw new ArgumentNullException("x");
				}

				if (y == null)
				{
					throw new ArgumentNullException("y");
				}

				if ((x.X == y.X) && (x.Y == y.Y))
				{
					return true;
				}
				else
				{
					return false;
				}
			}

			public override int GetHashCode(DoublePoint obj)
			{
				if (obj == null)
				{
					return 0;
				}

				// XOR of the coordinate hashes. Equal points therefore always get equal hashes, as
				// Equals requires.
				return obj.X.GetHashCode() ^ obj.Y.GetHashCode();
			}
		}

		#endregion Nested Types
	}
}
