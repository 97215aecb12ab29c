/*
 * Runs the main window: it opens, creates, saves, exports and closes experiments, each held as a
 * child work item under RootWorkItem with its own tab workspace, and keeps shell command states in
 * step with the active experiment. The view reports tab switches through ActiveExperimentChanged,
 * which sets activeExperimentId, and save, close and command-state members act on that id.
 * Services are fetched in OnViewReady, so those members need it to have run first. Saving fires
 * ExperimentSaving into the experiment's child work items so their edits reach the model, then
 * writes the container and clears the dirty flag.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Xml.Schema;

using log4net;

using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.Commands;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.CompositeUI.Utility;
using Microsoft.Practices.CompositeUI.WinForms;

using Telvimex.LC120.Infrastructure.Interface;
using Telvimex.LC120.Infrastructure.Interface.BusinessEntities;
using Telvimex.LC120.Infrastructure.Interface.Constants;
using Telvimex.LC120.Infrastructure.Interface.DomainModel;
using Telvimex.LC120.Infrastructure.Interface.Exceptions;
using Telvimex.LC120.Infrastructure.Interface.FileConversion;
using Telvimex.LC120.Infrastructure.Interface.Services;
using Telvimex.LC120.Infrastructure.Shell.Dialogs;
using Telvimex.LC120.Infrastructure.Shell.Properties;
using Telvimex.LC120.InstrumentManagerModule.Interface;

using CabWorkspace = CABDevExpress.Workspaces;

namespace Telvimex.LC120.Infrastructure.Shell
{
	/// <summary>
	/// Each experiment is keyed by a generated GUID string, and the same string names its child
	/// work item under RootWorkItem, which UpdateSaveCommandStates and TabChanging use to look that
	/// work item up.
	/// </summary>
	public class LC120ShellFormPresenter : Presenter<ILC120ShellForm>, IShellExtensionService, IShellInformationProviderService
	{
		/// <summary>
		/// Allows letters, digits, space, hyphen, dot, underscore and parentheses, 1 to 100
		/// characters, applied to the name without extension; "Run (2)_a" matches, "Run#2" does
		/// not.
		/// </summary>
		private const string ValidExperimentFileNameExpression = @"^[-a-zA-Z0-9 ._()]{1,100}$";
		/// <summary>
		/// Checked before the pattern in ValidateExperimentFileName and equal to the pattern's
		/// upper bound, so both reject the same lengths.
		/// </summary>
		private const int MaxExperimentFileNameLength = 100;
		private static readonly ILog log = LogManager.GetLogger(typeof (LC120ShellFormPresenter));
		/// <summary>
		/// Empty means no active experiment; it changes only in View_ActiveExperimentChanged, and
		/// Save, SaveAs, CloseExperiment and the command updaters read it instead of taking an id.
		/// </summary>
		private string activeExperimentId = string.Empty;
		private IDefaultModelFactoryService defaultModelFactoryService;
		private IExperimentInformationService experimentInformationService;
		/// <summary>
		/// Counts created experiments; NewExperiment resets it to zero before it could pass
		/// int.MaxValue. The generated experiment names are built from the current time, not from
		/// this value.
		/// </summary>
		private int newExperimentCounter;
		/// <summary>
		/// Experiment id to its file path, tab workspace, new flag and work item; an entry is added
		/// in CreateNewExperiment and removed in CloseExperiment(string).
		/// </summary>
		private readonly Dictionary<string, ExperimentInfo> openedExperiments = new Dictionary<string, ExperimentInfo>();
		private IRecentlyOpenedFilesService recentlyOpenedFilesService;
		private WorkItem rootWorkItem;
		private IWindowsProviderService windowsProviderService;
		private IUserConfigurationService userConfigService;

		public WorkItem RootWorkItem
		{
			get { return rootWorkItem; }
			set { rootWorkItem = value; }
		}

		/// <summary>
		/// A new read-only wrapper over the live dictionary is made on each access, so callers see
		/// later opens and closes but cannot add or remove entries through it.
		/// </summary>
		internal ReadOnlyDictionary<string, ExperimentInfo> OpenedExperiments
		{
			get { return new ReadOnlyDictionary<string, ExperimentInfo>(openedExperiments); }
		}

		#region Overrides of ShellPresenter

		/// <summary>
		/// The recent-files list is persisted before the view closes, so paths added during this
		/// session are kept.
		/// </summary>
		public override void OnCloseView()
		{
			recentlyOpenedFilesService.Save();

			CloseView();
		}

		/// <summary>
		/// Services are resolved here, so members that use them (loading, saving, the recent-files
		/// menu, preferences) depend on the view having become ready first.
		/// </summary>
		public override void OnViewReady()
		{
			base.OnViewReady();

			recentlyOpenedFilesService = RootWorkItem.Services.Get<IRecentlyOpenedFilesService>();
			userConfigService = RootWorkItem.Services.Get<IUserConfigurationService>();
			windowsProviderService = rootWorkItem.Services.Get<IWindowsProviderService>();
			experimentInformationService = rootWorkItem.Services.Get<IExperimentInformationService>();
			defaultModelFactoryService = RootWorkItem.Services.Get<IDefaultModelFactoryService>();

			// From here on, every tab switch in the view updates activeExperimentId and refreshes
			// save and export states.
			View.ActiveExperimentChanged += View_ActiveExperimentChanged;

			// No experiment is active yet, so this first pass disables close, startup wizard,
			// properties, save and save-as commands.
			UpdateCommandStates();
			UpdateSaveCommandStates();
			UpdateAutomatedExportCommandStates();
		}

		#endregion

		/// <summary>
		/// Subscribed to every controller in CreateNewExperiment; a controller's Loaded flag
		/// decides whether Save and Save As are enabled, so each change re-evaluates them.
		/// </summary>
		private void ExperimentLoadedStateChanged(object sender, EventArgs e)
		{
			UpdateSaveCommandStates();
			UpdateAutomatedExportCommandStates();
		}

		/// <summary>
		/// Runs on the publisher's thread and opens each file through LoadFile, so a file already
		/// open only gets its tab selected with a notice, and a load error handled in
		/// LoadDomainModel is shown before the next file is tried.
		/// </summary>
		[EventSubscription("OpenExperimentsFromInstrument", ThreadOption.Publisher)]
		public void OpenExperimentsFromInstrumentManagerHandler(object sender,
			Telvimex.LC120.Infrastructure.Interface.EventArgs<OpenExperiementsFromInstrumentManagerEventArgs> e)
		{
			if (e.Data != null && e.Data.ExperimentFiles != null)
			{
				foreach (var file in e.Data.ExperimentFiles)
				{
					LoadFile(file.FullName);
				}
			}
		}

		/// <summary>
		/// Only EventArgs&lt;string&gt; carries the new id; any other argument type leaves
		/// activeExperimentId unchanged but still refreshes the save and export commands.
		/// </summary>
		private void View_ActiveExperimentChanged(object sender, EventArgs e)
		{
			var args = e as Telvimex.LC120.Infrastructure.Interface.EventArgs<string>;
			if (args != null)
				activeExperimentId = args.Data;

			UpdateSaveCommandStates();
			UpdateAutomatedExportCommandStates();
		}

		#region Events declaration

		[EventPublication("topic://ExperimentClosing", PublicationScope.Global)]
		public event EventHandler<Telvimex.LC120.Infrastructure.Interface.EventArgs<string>> ExperimentClosing;

		[EventPublication("topic://ExperimentClosed", PublicationScope.Global)]
		public event EventHandler<Telvimex.LC120.Infrastructure.Interface.EventArgs<string>> ExperimentClosed;

		[EventPublication("topic://ExperimentOpened", PublicationScope.Global)]
		public event EventHandler<Telvimex.LC120.Infrastructure.Interface.EventArgs<string>> ExperimentOpened;

		[EventPublication("topic://ExperimentOpening", PublicationScope.Global)]
		public event EventHandler<Telvimex.LC120.Infrastructure.Interface.EventArgs<string>> ExperimentOpening;

		[EventPublication("topic://ExperimentCommit", PublicationScope.Global)]
		public event EventHandler<Telvimex.LC120.Infrastructure.Interface.EventArgs<string>> ExperimentCommit;
		
		#endregion

		#region Mehods

		#region Common methods

		/// <summary>
		/// The tab is closed first, then ExperimentClosing lets subscribers act while the work item
		/// still exists; the workspace is detached, the model disposed and the work item
		/// terminated, and ExperimentClosed is published last, after command states reflect the
		/// removal.
		/// </summary>
		private void CloseExperiment(string experimentId)
		{
			View.CloseExperimentTab(experimentId);

			ExperimentClosing(this, new Telvimex.LC120.Infrastructure.Interface.EventArgs<string>(experimentId));

			RootWorkItem.Workspaces.Remove(openedExperiments[experimentId].Workspace);

			if (openedExperiments.ContainsKey(experimentId))
			{
				// The workspace was registered on the experiment work item in CreateNewExperiment,
				// so it is detached there too before termination.
				openedExperiments[experimentId].ExperimentWorkItem.Workspaces.Remove(openedExperiments[experimentId].Workspace);

				var domainModelContainer =
					openedExperiments[experimentId].ExperimentWorkItem.State["ExperimentDomainModel"] as DomainModelContainer;

				// Domain model (entire experiment) is not persisted outside of memory - dispose on closing.
				if (domainModelContainer != null)
					domainModelContainer.Dispose();

				// The dictionary entry is removed only after Terminate, so the lookups above stay
				// valid throughout.
				openedExperiments[experimentId].ExperimentWorkItem.Terminate();

				openedExperiments.Remove(experimentId);
			}

			log.InfoFormat(CultureInfo.CurrentCulture, "Experiment \"{0}\" closed.", experimentId);

			UpdateCommandStates();
			UpdateSaveCommandStates();
			UpdateAutomatedExportCommandStates();

			ExperimentClosed(this, new Telvimex.LC120.Infrastructure.Interface.EventArgs<string>(experimentId));
		}

		/// <summary>
		/// Creates the child work item under workItem keyed by a fresh GUID, stores the model in
		/// its state, adds a tab workspace and a tab, runs the controller and returns it.
		/// ExperimentOpening subscribers fill the workspace before the first tab is selected and
		/// before the controller runs; ExperimentOpened follows once command states are updated.
		/// </summary>
		[SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope",
			Justification = "Disposable item assigned to other object.")]
		private ExperimentWorkItemController CreateNewExperiment(string filePath, WorkItem workItem,
			DomainModelContainer domainModelContainer, bool createAsDirty = false)
		{
			// Two separate GUIDs are generated: one is the experiment id and dictionary key, the
			// other only names the workspace.
			string experimentId = Guid.NewGuid().ToString();
			string workspaceName = Guid.NewGuid().ToString();

			// New way of creating ExperimentController work item.
			var experimentWorkItem = new ControlledWorkItem<ExperimentWorkItemController>();
			workItem.WorkItems.Add(experimentWorkItem, experimentId);

			// Stored under the key that CloseExperiment, Save, GetValidFileExtensionsForExperiment
			// and the other lookups read back from the work item's state.
			experimentWorkItem.State["ExperimentDomainModel"] = domainModelContainer;

			experimentWorkItem.Controller.LoadedStateChanged += ExperimentLoadedStateChanged;

			// Create shared workspace, planned to be the central part of the experiment window.
			var workspace = new CabWorkspace.XtraTabWorkspace {Name = workspaceName};
			experimentWorkItem.Workspaces.Add(workspace, workspace.Name);

			// Creat instance of utility class to handle the experiment workspace and other features.
			var experimentInfo = new ExperimentInfo {FilePath = filePath, Workspace = workspace, IsNew = false, ExperimentWorkItem = experimentWorkItem};
			openedExperiments.Add(experimentId, experimentInfo);

			// ReSharper disable once UseNullPropagation
			if (ExperimentOpening != null)
			{
				ExperimentOpening(View, new Telvimex.LC120.Infrastructure.Interface.EventArgs<string>(experimentId));
			}

			// Tabs exist only if ExperimentOpening subscribers added smart parts; with none,
			// nothing is selected.
			if (workspace.TabPages.Count > 0)
				workspace.SelectedTabPageIndex = 0;

			// The title is the file name without extension, so a path ending in "run1" plus an
			// extension shows "run1"; models exported from the exchange format get the configured
			// read-only prefix in front.
			string title = Path.GetFileNameWithoutExtension(filePath);
			if (domainModelContainer.ExperimentOrigin == ExperimentOriginOption.ExportedFromRdml)
			{
				title = Settings.Default.ReadOnlyFilePrefix + Path.GetFileNameWithoutExtension(filePath);
			}

			View.AddExperimentTab(title, filePath, experimentId, workspace);

			// LoadFile passes true when calculations were just performed, so the newly computed
			// values count as unsaved changes under the "Shell" key.
			if (createAsDirty)
				experimentWorkItem.Controller.SetDirtyFlag("Shell", true);

			// Initialize control of work item.
			experimentWorkItem.Controller.Run();

			UpdateCommandStates();
			UpdateSaveCommandStates();
			UpdateAutomatedExportCommandStates();

			// ReSharper disable once UseNullPropagation
			if (ExperimentOpened != null)
			{
				ExperimentOpened(View, new Telvimex.LC120.Infrastructure.Interface.EventArgs<string>(experimentId));
			}

			return experimentWorkItem.Controller;
		}

		/// <summary>
		/// Fires DomainModelChanged into each direct child of the experiment work item except the
		/// initiator, scoped to that child's descendants, so the initiator does not react to its
		/// own change.
		/// </summary>
		private void FireModelChangedEventExcpetInitiating(WorkItem experimentWorkItem, WorkItem initiatingWorkItem)
		{
			// Inform about model changed.
			foreach (var childWorkItem in experimentWorkItem.WorkItems)
			{
				if (childWorkItem.Value != initiatingWorkItem)
					childWorkItem.Value.EventTopics["topic://DomainModelChanged"].Fire(this, EventArgs.Empty, childWorkItem.Value, PublicationScope.Descendants);
			}
		}

		/// <summary>
		/// Returns the container for the first id only: the loop breaks after one pass, so an empty
		/// array yields null and further ids are ignored. Before the container is read,
		/// ExperimentSaving is fired into the experiment's child work items so they write their
		/// state into the model.
		/// </summary>
		private DomainModelContainer GetFileData(string[] experimentIds, WorkItem initiatingModule = null)
		{
			DomainModelContainer result = null;
			foreach (string experimentId in experimentIds)
			{
				// By initiating the save process with the specific module, we allow for the retrieval of data from (parent) module, which are in ExperimentSaved state not valid for
				// serialization.
				if (initiatingModule != null)
				{
					// Start from the top of the experimene workitem hierarchy
					foreach (var childWorkItem in openedExperiments[experimentId].ExperimentWorkItem.WorkItems)
					{
						if (childWorkItem.Value != initiatingModule)
							childWorkItem.Value.FireEventInDescendants("topic://ExperimentSaving", this, new Telvimex.LC120.Infrastructure.Interface.EventArgs<string>(experimentId));
					}
				}
				else
				{
					// The analysis host (its analyses are work items under it) is sent ExperimentSaving
					// after the editors: an editor writes its edits into the model on saving and announces
					// them, the analyses rebuild on that, and only then are their data collected.
					foreach (var childWorkItem in openedExperiments[experimentId].ExperimentWorkItem.WorkItems.OrderBy(w => w.Value.WorkItems.Count > 0))
						childWorkItem.Value.FireEventInDescendants("topic://ExperimentSaving", this, new Telvimex.LC120.Infrastructure.Interface.EventArgs<string>(experimentId));
				}

				// Read from the controller after the saving topic has run, so it includes what the
				// modules wrote during ExperimentSaving.
				result = openedExperiments[experimentId].ExperimentWorkItem.Controller.GetDomainModelContainer();
				break;
			}

			return result;
		}

		/// <summary>
		/// Returns true only when calculations ran. Third-party files go to
		/// ResolveThirdPartyCalculations unless the setting allows calculating them; otherwise only
		/// the first project's first experiment is checked for raw data. With no calculated values
		/// it calculates without asking, with a changed calculation signature it asks first, and
		/// otherwise it leaves the model as loaded.
		/// </summary>
		private bool ResolveCalculations(DomainModelContainer domainModelContainer)
		{
			var performedCalculations = false;
			if (domainModelContainer.IsThirdParty && !Settings.Default.ThirdPartyFilesCalculation)
			{
				ResolveThirdPartyCalculations(domainModelContainer);
			}
			else if (domainModelContainer != null)
			{
				var experimentModel =
					domainModelContainer.DimStudy.DimProject.First().DimExperiment.FirstOrDefault();
				if (experimentModel != null && experimentModel.HasRawData)
				{
					var calculationService = RootWorkItem.Services.Get<ICalculationService>();
					if (!domainModelContainer.CalculationPerformed)
					{
						log.Info("Recalculating experiment file and analysis - calculated values are not present...");
						calculationService.PerformCalculations(domainModelContainer,
							domainModelContainer.ExperimentOrigin == ExperimentOriginOption.ExpectedMelting);

						// LoadFile uses the true result to open the experiment as dirty, and the
						// container flag records that its values are new.
						performedCalculations = true;
						domainModelContainer.HasNewCalculatedValues = true;
					}
					else if (calculationService.NeedsRecalculation(domainModelContainer))
					{
						log.Info("Experiment file calculation definition signature is different from current adf signature.");

						// Open activation popup - ask the user what to do.
						View.ShowDefaultCursor();
						// The default cursor is shown for the question, and the wait cursor is
						// restored whichever answer is given, since loading continues afterwards.
						if (
							windowsProviderService.ShowQuestion(Resources.RecalculationSuggestionMessage,
								Resources.RecalculationMessageCaption))
						{
							log.Info("Recalculating experiment file and existing analysis...");
							View.ShowWaitCursor();

							calculationService.PerformCalculations(domainModelContainer,
								domainModelContainer.ExperimentOrigin == ExperimentOriginOption.ExpectedMelting);

							performedCalculations = true;
							domainModelContainer.HasNewCalculatedValues = true;
						}
						else
						{
							View.ShowWaitCursor();
						}
					}
				}
			}

			return performedCalculations;
		}

		/// <summary>
		/// No recalculation for third-party files: if the first experiment has no melting steps yet
		/// the calculation service assigns them, otherwise nothing changes.
		/// </summary>
		private void ResolveThirdPartyCalculations(DomainModelContainer domainModelContainer)
		{
			var experimentModel =
				domainModelContainer.DimStudy.DimProject.First().DimExperiment.FirstOrDefault();
			if (experimentModel.HasMeltingStepsAssigned)
			{
				log.Info(
					"Experiment file is third party and melting steps are assigned - no recalculation performed.");
				return;
			}

			var calculationService = RootWorkItem.Services.Get<ICalculationService>();
			calculationService.AssignMeltingSteps(experimentModel);
			log.Info("Experiment file is third party - no recalculation performed, beside the melting step assignment.");
		}

		/// <summary>
		/// Writes one file whose data come from the first id via GetFileData, then repoints each
		/// listed experiment to filePath, clears its dirty flag, renames its tab and adds the path
		/// to the recent list. On an access or IO error it logs, shows the message and returns with
		/// the dirty flag still set, which is how CloseExperiment tells a failed save from a
		/// successful one.
		/// </summary>
		private void SaveFile(string filePath, string[] experimentIds, WorkItem initiatingModule = null)
		{
			DomainModelContainer domainModelContainerData = GetFileData(experimentIds, initiatingModule);
			var fileHandlerService = RootWorkItem.Services.Get<IFileHandlerService>();

			View.ShowWaitCursor();
			// Every project is stamped with the running software version before writing.
			UpdateVersion(domainModelContainerData);
			// The finally restores the default cursor on every exit from this block, including the
			// early returns after an error.
			try
			{
				try
				{
					fileHandlerService.SaveFile(filePath, domainModelContainerData);
				}
				catch (UnauthorizedAccessException exc)
				{
					log.Error(string.Format(CultureInfo.CurrentCulture, "Error while saving to file \"{0}\".", filePath), exc);
					windowsProviderService.PerformWithoutWaitCursor(() =>
						windowsProviderService.ShowDetailedErrorMessage(exc.Message, UserMessages.FileHandlingErrorCaption));
					return;
				}
				catch (IOException exc)
				{
					log.Error(string.Format(CultureInfo.CurrentCulture, "Error while saving to file \"{0}\".", filePath), exc);
					windowsProviderService.PerformWithoutWaitCursor(() =>
						windowsProviderService.ShowDetailedErrorMessage(exc.Message, UserMessages.FileHandlingErrorCaption));
					return;
				}

				log.DebugFormat(CultureInfo.CurrentCulture, "Experiment \"{0}\" saved in file \"{1}\".",
					(experimentIds != null) ? experimentIds.FirstOrDefault() : null, filePath);

				foreach (var experimentId in experimentIds)
				{
					openedExperiments[experimentId].FilePath = filePath;
					openedExperiments[experimentId].IsNew = false;
					openedExperiments[experimentId].ExperimentWorkItem.Controller.ClearDirtyFlag();
					View.UpdateExperimentTabName(experimentId, Path.GetFileNameWithoutExtension(filePath), filePath);
					recentlyOpenedFilesService.Add(filePath);
				}
			}
			finally
			{
				View.ShowDefaultCursor();
			}
		}

		/// <summary>
		/// Current local time truncated to whole seconds for every project; 10:15:30.742 becomes
		/// 10:15:30.
		/// </summary>
		private void SetDateMade(DomainModelContainer domainModelContainer)
		{
			foreach (var project in domainModelContainer.DimStudy.DimProject)
			{
				var now = DateTime.Now;
				project.DateMade = new DateTime(now.Year, now.Month, now.Day, now.Hour, now.Minute, now.Second);
			}
		}

		/// <summary>
		/// Updates the close, startup wizard and experiment properties command states. 
		/// </summary>
		private void UpdateCommandStates()
		{
			// With an active experiment the three commands are enabled only when exactly one
			// experiment is open; with two or more they keep whatever status they had. With none
			// active all three are disabled.
			if (!string.IsNullOrEmpty(activeExperimentId))
			{
				if (openedExperiments.Count == 1)
				{
					RootWorkItem.Commands["CloseCommmand"].Status = CommandStatus.Enabled;
					RootWorkItem.Commands["ShowStartupWizard"].Status = CommandStatus.Enabled;
					RootWorkItem.Commands["ExperimentPropertiesCommand"].Status = CommandStatus.Enabled;
				}
			}
			else
			{
				RootWorkItem.Commands["CloseCommmand"].Status = CommandStatus.Disabled;
				RootWorkItem.Commands["ShowStartupWizard"].Status = CommandStatus.Disabled;
				RootWorkItem.Commands["ExperimentPropertiesCommand"].Status = CommandStatus.Disabled;
			}
		}

		/// <summary>
		/// Updates the state of the save command.
		/// </summary>
		private void UpdateSaveCommandStates()
		{
			if (!string.IsNullOrEmpty(activeExperimentId))
			{
				// The active id is also the work item's key under RootWorkItem; save commands
				// follow the controller's Loaded flag.
				var experimentWorkItem = RootWorkItem.WorkItems.Get<ControlledWorkItem<ExperimentWorkItemController>>(activeExperimentId);
				if (experimentWorkItem.Controller.Loaded)
				{
					RootWorkItem.Commands["SaveCommmand"].Status = CommandStatus.Enabled;
					RootWorkItem.Commands["SaveAsCommand"].Status = CommandStatus.Enabled;
				}
				else
				{
					RootWorkItem.Commands["SaveCommmand"].Status = CommandStatus.Disabled;
					RootWorkItem.Commands["SaveAsCommand"].Status = CommandStatus.Disabled;
				}
			}
			else
			{
				RootWorkItem.Commands["SaveCommmand"].Status = CommandStatus.Disabled;
				RootWorkItem.Commands["SaveAsCommand"].Status = CommandStatus.Disabled;
			}
		}

		private void UpdateVersion(DomainModelContainer domainModelContainer)
		{
			var softwareVersion = Assembly.GetExecutingAssembly().GetName().Version.ToString();
			foreach (var project in domainModelContainer.DimStudy.DimProject)
			{
				project.Version = softwareVersion;
			}
		}

		/// <summary>
		/// True at once when the controller is loaded; otherwise each retry the user chooses calls
		/// this again to recheck Loaded, and declining returns false.
		/// </summary>
		private bool ValidateSaveAvailability(ExperimentWorkItemController experimentWorkItemController)
		{
			var result = true;
			if (!experimentWorkItemController.Loaded)
			{
				if (windowsProviderService.ShowRetryWarning(Resources.SavingNotPossibleWarningMessage,
					Resources.WarningCaption))
				{
					result = ValidateSaveAvailability(experimentWorkItemController);
				}
				else
				{
					result = false;
				}
			}

			return result;
		}

		/// <summary>
		/// Looks only at the first run of the first experiment. When it has measurement events and
		/// its warning flag is set, a warning is shown; a true result from the option dialog clears
		/// the flag and marks the experiment dirty so the choice is saved with the file.
		/// </summary>
		private void CheckForMeasurementEvents(DomainModelContainer domainModelContainer, ExperimentWorkItemController experimentWorkItemController)
		{
			var experimentModel = domainModelContainer.DimStudy.DimProject.First().DimExperiment.First();
			var run = experimentModel.DimRun.FirstOrDefault();
			if (run != null && run.FactRunEvents != null && run.FactRunEvents.Count > 0 && run.ShowMeasurementEventsWarning)
				windowsProviderService.PerformWithoutWaitCursor(() =>
				{
					if (windowsProviderService.ShowOptionWarning(Resources.MeasurementEventsWarningMessage,
						Resources.WarningCaption, Resources.MeasurementEventsMessageOption, false))
					{
						run.ShowMeasurementEventsWarning = false;
						experimentWorkItemController.SetDirtyFlag("Shell", true);
					}
				});
		}

		/// <summary>
		/// Returns null after logging and showing a message for each listed exception type; other
		/// types reach the caller. A schema validation error wrapped in InvalidOperationException
		/// is reported by its inner message, and version, hash and conversion failures get fixed
		/// user messages instead of the raw text.
		/// </summary>
		private DomainModelContainer LoadDomainModel(string filePath)
		{
			var fileHandlerService = RootWorkItem.Services.Get<IFileHandlerService>();
			DomainModelContainer loadedDomainModel = null;
			try
			{
				loadedDomainModel = fileHandlerService.LoadFile(filePath,
					new RdmlMappingResolver(View), false);
			}
			catch (IOException exc)
			{
				HandleFileLoadingException(exc, filePath, exc.Message, loadedDomainModel);
			}
			catch (ArgumentException exc)
			{
				HandleFileLoadingException(exc, filePath, exc.Message, loadedDomainModel);
			}
			catch (InvalidOperationException exc)
			{
				if (exc.InnerException != null && exc.InnerException is XmlSchemaValidationException)
				{
					HandleFileLoadingException(exc.InnerException, filePath, exc.InnerException.Message, loadedDomainModel);
				}
				else
				{
					HandleFileLoadingException(exc, filePath, exc.Message, loadedDomainModel);
				}
			}
			catch (UnauthorizedAccessException exc)
			{
				HandleFileLoadingException(exc, filePath, exc.Message, loadedDomainModel);
			}
			catch (System.Security.SecurityException exc)
			{
				HandleFileLoadingException(exc, filePath, exc.Message, loadedDomainModel);
			}
			catch (NotSupportedException exc)
			{
				HandleFileLoadingException(exc, filePath,
					string.Format(CultureInfo.InvariantCulture, UserMessages.NotSupportedVersionErrorMessage, exc.Message),
					loadedDomainModel);
			}
			catch (InvalidHashKeyException exc)
			{
				HandleFileLoadingException(exc, filePath, UserMessages.InvalidExperimentFileErrorText, loadedDomainModel);
			}
			catch (FileConversionException exc)
			{
				HandleFileLoadingException(exc, filePath, UserMessages.ExperimentConversionErrorMessage, loadedDomainModel);
			}

			return loadedDomainModel;
		}

		/// <summary>
		/// If a container is given, its source stream is closed before the error is logged and
		/// shown.
		/// </summary>
		private void HandleFileLoadingException(Exception exception, string filePath, string message, DomainModelContainer loadedDomainModel)
		{
			if (loadedDomainModel != null && loadedDomainModel.SourceStream != null)
				loadedDomainModel.SourceStream.Close();

			log.Error(string.Format(CultureInfo.CurrentCulture, "Error while loading file \"{0}\".", filePath), exception);
			windowsProviderService.PerformWithoutWaitCursor(() =>
				windowsProviderService.ShowDetailedErrorMessage(message, UserMessages.FileHandlingErrorCaption));
		}

		/// <summary>
		/// Reads through LoadDefinitionFromFile with the same error handling as LoadDomainModel,
		/// except that InvalidOperationException is always reported by its own message and there is
		/// no stream to close.
		/// </summary>
		private DomainModelContainer LoadDomainModelDefinition(string filePath)
		{
			var fileHandlerService = RootWorkItem.Services.Get<IFileHandlerService>();
			DomainModelContainer domainModelContainer = null;
			try
			{
				domainModelContainer = fileHandlerService.LoadDefinitionFromFile(filePath,
					new RdmlMappingResolver(View));
			}
			catch (IOException exc)
			{
				HandleFileDefinitionLoadingException(exc, filePath, exc.Message);
			}
			catch (ArgumentException exc)
			{
				HandleFileDefinitionLoadingException(exc, filePath, exc.Message);
			}
			catch (InvalidOperationException exc)
			{
				HandleFileDefinitionLoadingException(exc, filePath, exc.Message);
			}
			catch (UnauthorizedAccessException exc)
			{
				HandleFileDefinitionLoadingException(exc, filePath, exc.Message);
			}
			catch (System.Security.SecurityException exc)
			{
				HandleFileDefinitionLoadingException(exc, filePath, exc.Message);
			}
			catch (NotSupportedException exc)
			{
				HandleFileDefinitionLoadingException(exc, filePath,
					string.Format(CultureInfo.InvariantCulture, UserMessages.NotSupportedVersionErrorMessage, exc.Message));
			}
			catch (InvalidHashKeyException exc)
			{
				HandleFileDefinitionLoadingException(exc, filePath, UserMessages.InvalidExperimentFileErrorText);
			}
			catch (FileConversionException exc)
			{
				HandleFileDefinitionLoadingException(exc, filePath, UserMessages.ExperimentConversionErrorMessage);
			}

			return domainModelContainer;
		}

		private void HandleFileDefinitionLoadingException(Exception exception, string filePath, string message)
		{
			log.Error(string.Format(CultureInfo.CurrentCulture, "Error while creating experiment from file \"{0}\".", filePath), exception);
			windowsProviderService.PerformWithoutWaitCursor(() =>
				windowsProviderService.ShowDetailedErrorMessage(message, UserMessages.FileHandlingErrorCaption));
		}

		/// <summary>
		/// Two filter entries: the native extension chosen by whether the model has raw data, then
		/// the exchange format. Keep these in step with GetValidFileExtensionsForExperiment, which
		/// SaveAs uses to decide whether to append an extension. An unknown id or missing container
		/// returns null.
		/// </summary>
		private string GetSaveDialogFilterForExperiment(string experimentId)
		{
			string result = null;
			if (openedExperiments.ContainsKey(experimentId))
			{
				var domainModelContainer = openedExperiments[experimentId].ExperimentWorkItem.State["ExperimentDomainModel"] as DomainModelContainer;
				if (domainModelContainer != null)
				{
					if (domainModelContainer.HasRawData)
					{
						result = "LC96 Experiment - processed (*.lc96p)|*.lc96p|RDML file (*.rdml; *.rdm)|*.rdml; *.rdm";
					}
					else
					{
						result = "LC96 Experiment - unprocessed (*.lc96u)|*.lc96u|RDML file (*.rdml; *.rdm)|*.rdml; *.rdm";
					}
				}
			}

			return result;
		}

		#endregion

		#region ShellPresenter methods

		/// <summary>
		/// Does nothing until OnViewReady has fetched the service.
		/// </summary>
		public void BuildRecentOpenedFilesMenu()
		{
			if(recentlyOpenedFilesService != null && recentlyOpenedFilesService.RecentlyOpenedFiles != null)
				View.BuildRecentlyOpenedFilesMenu(recentlyOpenedFilesService.RecentlyOpenedFiles.ToArray());
		}

		/// <summary>
		/// Closes the active experiment repeatedly; the loop ends only when activeExperimentId
		/// becomes empty, which happens through the view's ActiveExperimentChanged event as tabs
		/// close. A close returning false (cancelled, or the save did not complete) stops the loop
		/// and returns false, leaving the rest open.
		/// </summary>
		public bool CloseAllExperiments(bool askUser)
		{
			while(!string.IsNullOrEmpty(activeExperimentId))
			{
				// Close current experiment - check the returning value.
				bool closedExperiment = !CloseExperiment(askUser);
				// Unless some problem happended - closed experiment returns true.
				if (closedExperiment)
					// Something happened - i.e. user clicked Cancel - break loop of closing experiments.
					return false;
			}

			return true;
		}

		/// <summary>
		/// Returns false only when the user cancels or a requested save does not complete; an empty
		/// or unknown active id returns true without doing anything. ExperimentCommit is fired
		/// first so modules push pending edits before the dirty flag is read. A newly created
		/// experiment is offered saving even if untouched.
		/// </summary>
		public bool CloseExperiment(bool askUser)
		{
			if (!string.IsNullOrEmpty(activeExperimentId) && openedExperiments.ContainsKey(activeExperimentId))
			{
				var experimentInfo = openedExperiments[activeExperimentId];
				var experimentWorkItem = openedExperiments[activeExperimentId].ExperimentWorkItem;
				var domainModelContainer =
					experimentWorkItem.State["ExperimentDomainModel"] as DomainModelContainer;

				log.InfoFormat(CultureInfo.CurrentCulture, "Closing experiment \"{0}\" ({1}).", experimentInfo.FilePath, activeExperimentId);

				experimentWorkItem.FireEventInDescendants("topic://ExperimentCommit", this, new Telvimex.LC120.Infrastructure.Interface.EventArgs<string>(activeExperimentId));

				if (askUser)
				{
					if (experimentInfo.ExperimentWorkItem.Controller.IsDirty || domainModelContainer.ExperimentOrigin == ExperimentOriginOption.NewlyCreatedExperiment)
					{
						DialogResult dialogResult = View.AskUserYesNoCancel(
							string.Format(CultureInfo.CurrentCulture, UserMessages.UnsavedExperiment,
								View.GetExperimentTabName(activeExperimentId)), UserMessages.UnsavedExperimentCaption);

						switch (dialogResult)
						{
							case DialogResult.Yes:
								if (!ValidateSaveAvailability(experimentInfo.ExperimentWorkItem.Controller))
									return false;
								// The experiment is marked dirty so that a successful save, which
								// clears the flag, can be told apart from a cancelled or failed one.
								experimentInfo.ExperimentWorkItem.Controller.SetDirtyFlag("Shell", true);
								// Save may route to SaveAs, whose dialog the user can cancel; that
								// leaves the flag set and the close is abandoned below.
								Save();
								if (experimentInfo.ExperimentWorkItem.Controller.IsDirty)
								{
									log.Info("Experiment closing canceled - experiment was not saved.");
									return false;
								}
								CloseExperiment(activeExperimentId);
								return true;
							case DialogResult.No:
								CloseExperiment(activeExperimentId);
								return true;
							case DialogResult.Cancel:
								log.Info("Experiment closing canceled by the user.");
								return false;
							default:
								throw new InvalidOperationException("Unexpected dialog result.");
						}
					}
				}
				// Experiment not changed, close directly.
				CloseExperiment(activeExperimentId);
			}
			return true;
		}

		/// <summary>
		/// A missing file is not opened; the user is asked whether to drop it from the recent list,
		/// and it stays there if they decline.
		/// </summary>
		public void LoadExperimentFromRecentFilesList(string experimentFilePath)
		{
			if (string.IsNullOrEmpty(experimentFilePath))
				throw new ArgumentException("Experiment file path cannot be null or empty.", "experimentFilePath");

			log.DebugFormat(@"Initiating opening experiment ""{0}"" from list of recent files.", experimentFilePath);
			if (File.Exists(experimentFilePath))
			{
				LoadFile(experimentFilePath);
			}
			else
			{
				log.DebugFormat(@"File ""{0}"" does not exist.", experimentFilePath);
				if (windowsProviderService.ShowQuestion(string.Format(CultureInfo.CurrentCulture, Resources.RecentFileNotFoundMessageFormat, experimentFilePath)))
				{
					recentlyOpenedFilesService.Remove(experimentFilePath);
					log.DebugFormat(@"File ""{0}"" removed from the list of recent experiment files.", experimentFilePath);
				}
			}
		}

		/// <summary>
		/// Compares the path case-insensitively against every open experiment; a match only selects
		/// its tab and shows a notice. Otherwise the model is loaded, marked third-party or not,
		/// calculated as needed and opened, dirty when calculations ran. A null model means the
		/// error was already shown and nothing opens.
		/// </summary>
		public void LoadFile(string filePath)
		{
			var experimentId = openedExperiments.Where(e => string.Compare(e.Value.FilePath, filePath, StringComparison.OrdinalIgnoreCase) == 0).Select(e => e.Key).FirstOrDefault();
			if (!string.IsNullOrEmpty(experimentId))
			{
				// The experiment is already open.
				View.SelectExperimentTab(experimentId);
				windowsProviderService.ShowInformation(string.Format(CultureInfo.CurrentCulture, Resources.ExperimentAlreadyOpenMessage, filePath), Resources.ExperimentAlreadyOpenCaption);
			}
			else
			{
				// The finally below resets the wait cursor even when loading throws.
				windowsProviderService.ShowWaitCursor = true;
				var vPath = filePath;

				try
				{
					var loadedDomainModel = LoadDomainModel(filePath);
					if (loadedDomainModel != null)
					{
						loadedDomainModel.IsThirdParty = experimentInformationService.IsThirdParty(loadedDomainModel, filePath);

						var performedCalculations = ResolveCalculations(loadedDomainModel);

						var experimentWorkItem = CreateNewExperiment(vPath, RootWorkItem, loadedDomainModel,
							performedCalculations);
						// The path enters the recent list only after the experiment has been
						// opened.
						recentlyOpenedFilesService.Add(filePath);

						CheckForMeasurementEvents(loadedDomainModel, experimentWorkItem);
					}
				}
				finally
				{
					windowsProviderService.ShowWaitCursor = false;
				}
			}
		}

		/// <summary>
		/// The default model is marked newly created, so Save goes to Save As and closing asks to
		/// save; the creator e-mail is filled only when the user configuration has a non-blank one.
		/// </summary>
		public void NewExperiment()
		{
			View.ShowWaitCursor();
			try
			{
				DomainModelContainer domainModelContainer = defaultModelFactoryService.CreateDefaultModel();
				domainModelContainer.ExperimentOrigin = ExperimentOriginOption.NewlyCreatedExperiment;
				if (!string.IsNullOrWhiteSpace(userConfigService.CreatorEmail))
				{
					domainModelContainer.Experiment.DimProject.CreatorEmail = userConfigService.CreatorEmail;
				}

				UpdateVersion(domainModelContainer);
				SetDateMade(domainModelContainer);

				if (newExperimentCounter >= int.MaxValue)
					newExperimentCounter = 0;
				newExperimentCounter++;
				// Named "New Experiment " plus the time formatted "dd-MM-yyyy HH.mm.ss" in the
				// invariant culture; two created within the same second share a name but still get
				// separate GUID ids.
				string experimentFilePath = @"New Experiment " +
				                            DateTime.Now.ToString(@"dd-MM-yyyy HH.mm.ss", CultureInfo.InvariantCulture);

				CreateNewExperiment(experimentFilePath, RootWorkItem, domainModelContainer);
				log.InfoFormat(@"New experiment ""{0}"" (""{1}"") created.", experimentFilePath, activeExperimentId);
			}
			finally
			{
				View.ShowDefaultCursor();
			}
		}

		/// <summary>
		/// Opens a file's definition as a new experiment: it is marked newly created and
		/// date-stamped, and the source path is not kept, so saving it always goes through Save As.
		/// </summary>
		public void NewExperimentFromExisting(string filePath)
		{
			windowsProviderService.ShowWaitCursor = true;
			try
			{
				DomainModelContainer loadedDomainModel = LoadDomainModelDefinition(filePath);
				if (loadedDomainModel != null)
				{
					loadedDomainModel.ExperimentOrigin = ExperimentOriginOption.NewlyCreatedExperiment;
					SetDateMade(loadedDomainModel);

					newExperimentCounter++;
					string experimentFilePath = @"New Experiment " + DateTime.Now.ToString(@"dd-MM-yyyy HH.mm.ss", CultureInfo.InvariantCulture);

					CreateNewExperiment(experimentFilePath, RootWorkItem, loadedDomainModel);
					log.InfoFormat(@"New experiment ""{0}"" (""{1}"") created.", experimentFilePath, activeExperimentId);
				}
			}
			finally
			{
				windowsProviderService.ShowWaitCursor = false;
			}
		}

		/// <summary>
		/// Writes straight to the current path only when that file exists, the origin is
		/// ImportedFromLightCycler and the extension is one of GetValidFileExtensionsForExperiment;
		/// e.g. a model with raw data stored under the unprocessed extension goes to Save As. Every
		/// other origin always goes to Save As.
		/// </summary>
		public void Save()
		{
			if (!string.IsNullOrEmpty(activeExperimentId))
			{
				var experimentFilePath = openedExperiments[activeExperimentId].FilePath;
				DomainModelContainer domainModelContainer =
					openedExperiments[activeExperimentId].ExperimentWorkItem.State["ExperimentDomainModel"] as
						DomainModelContainer;

				// Check if extension suits the content and settings of the experiment.
				var validFileExtensions =
					GetValidFileExtensionsForExperiment(activeExperimentId);
				if (!string.IsNullOrEmpty(experimentFilePath) && File.Exists(experimentFilePath) &&
					domainModelContainer != null &&
					// Only experiments loaded from existing files are taken into consideration.
					domainModelContainer.ExperimentOrigin == ExperimentOriginOption.ImportedFromLightCycler &&
					Path.GetExtension(experimentFilePath) != null &&
					(validFileExtensions.Any(e => e.ToLowerInvariant() == Path.GetExtension(experimentFilePath).ToLowerInvariant())))
				{
					SaveFile(experimentFilePath, new[] {activeExperimentId});
				}
				else
				{
					log.Debug("Saving new experiment - initializing \"Saving as\".");
					SaveAs();
				}
			}
		}

		/// <summary>
		/// The dialog is seeded with the current file name and the filter from
		/// GetSaveDialogFilterForExperiment; an empty result means cancel. initiatingModule is
		/// passed to GetFileData so that work item is left out of ExperimentSaving.
		/// </summary>
		public void SaveAs(WorkItem initiatingModule = null)
		{
			if (!string.IsNullOrEmpty(activeExperimentId))
			{
				string experimentFileName =
					Path.GetFileNameWithoutExtension(openedExperiments[activeExperimentId].FilePath);
				string validSaveDialogFilter = GetSaveDialogFilterForExperiment(activeExperimentId);
				var experimentFilePath = View.ShowSaveFileDialog(experimentFileName, validSaveDialogFilter);

				var validFileExtensions =
					GetValidFileExtensionsForExperiment(activeExperimentId);
				if (!string.IsNullOrEmpty(experimentFilePath))
				{
					if (!(Path.GetExtension(experimentFilePath) != null &&
					      (validFileExtensions.Any(
							e => e.ToLowerInvariant() == Path.GetExtension(experimentFilePath).ToLowerInvariant()))))
					{
						// A path without a valid extension gets the first valid one appended;
						// "run1" for a model with raw data becomes "run1" plus the processed
						// extension.
						experimentFilePath += validFileExtensions.FirstOrDefault();
					}

					// A name failing the check only produces a warning; the file is still saved.
					if(!ValidateExperimentFileName(experimentFilePath))
					{
						log.WarnFormat(CultureInfo.CurrentCulture, "Saving experiment under invalid file name: '{0}'.", experimentFilePath);
						windowsProviderService.ShowWarning(Resources.InvalidExperimentFileNameWarning, Resources.WarningCaption);
					}
					SaveFile(experimentFilePath, new[] {activeExperimentId}, initiatingModule);
				}
				else
				{
					log.Debug("Experiment \"Saving as\" canceled by the user.");
				}
			}
		}

		/// <summary>
		/// Writes the active experiment to the configured export folder as name_plateId plus
		/// extension. It stops with a message when HasExperimentData is true, when the user
		/// declines or cancels configuring a missing folder, or when no plate id is set.
		/// GetFileData also fires ExperimentSaving, so modules write their state before these
		/// checks.
		/// </summary>
		public void ExportActiveExperiment()
		{
			var containerData = GetFileData(new[] {activeExperimentId});
			var plateId = experimentInformationService.GetPlateId(containerData);
			DialogResult? preferencesDialogResult = null;

			if (experimentInformationService.HasExperimentData(containerData))
			{
				windowsProviderService.ShowWarning(UserMessages.AutomatedExportExperimentWasAlreadyExecuted,
					UserMessages.AutomatedExportWarningCaption);
				return;
			}

			if (string.IsNullOrEmpty(Settings.Default.AutomatedExportNetworkPath))
			{
				if (windowsProviderService.ShowWarningQuestion(UserMessages.AutomatedExportNoLocationDefined,
					UserMessages.AutomatedExportWarningCaption))
				{
					preferencesDialogResult = View.ShowPreferencesDialog();
				}
				else
				{
					windowsProviderService.ShowInformation(UserMessages.AutomatedExportExportCanceled,
						UserMessages.AutomatedExportWarningCaption);
					return;
				}
			}

			if (string.IsNullOrEmpty(plateId))
			{
				windowsProviderService.ShowWarning(UserMessages.AutomatedExportNoPlatiIdEntered,
					UserMessages.AutomatedExportWarningCaption);
				return;
			}

			if (preferencesDialogResult != null && preferencesDialogResult == DialogResult.Cancel)
			{
				windowsProviderService.ShowInformation(UserMessages.AutomatedExportExportCanceled,
					UserMessages.AutomatedExportWarningCaption);
				return;
			}

			var fileHandlerService = RootWorkItem.Services.Get<IFileHandlerService>();
			UpdateVersion(containerData);
			try
			{
				var filePath = BuildExportFilePath(plateId);

				// An empty path right after the preferences dialog was confirmed means the folder
				// is still missing or the experiment has no name, so the export ends with the
				// cancel notice.
				if (string.IsNullOrEmpty(filePath) && preferencesDialogResult != null && preferencesDialogResult == DialogResult.OK)
				{
					windowsProviderService.ShowInformation(UserMessages.AutomatedExportExportCanceled,
						UserMessages.AutomatedExportWarningCaption);
					return;
				}

				bool saveFile = true;

				// An existing target is overwritten only if the user agrees.
				if (File.Exists(filePath))
				{
					saveFile = windowsProviderService.ShowWarningQuestion(string.Format(CultureInfo.InvariantCulture, UserMessages.AutomatedExportOverwriteFile, filePath), UserMessages.AutomatedExportWarningCaption);
				}

				if (saveFile)
				{
					View.ShowWaitCursor();
					// save file to network location
					Stream sourceStream = containerData.SourceStream;
					ExperimentOriginOption backupOrigin = containerData.ExperimentOrigin;
					try
					{
						containerData.SourceStream = null;
						fileHandlerService.SaveFile(filePath, containerData);
					}
					finally
					{
						if (containerData.SourceStream != null)
							containerData.SourceStream.Close();
						containerData.SourceStream = sourceStream;
						containerData.ExperimentOrigin = backupOrigin;
					}

					View.ShowDefaultCursor();
					windowsProviderService.ShowInformation(
						string.Format(CultureInfo.InvariantCulture, UserMessages.AutomatedExportSucceeded, filePath),
						UserMessages.AutomatedExportWarningCaption);
				}
			}
			catch (UnauthorizedAccessException exc)
			{
				View.ShowDefaultCursor();
				log.Error(string.Format(CultureInfo.CurrentCulture, "Error during automated export."), exc);
				windowsProviderService.ShowErrorMessage(exc.Message, UserMessages.FileHandlingErrorCaption);
			}
			catch (IOException exc)
			{
				View.ShowDefaultCursor();
				log.Error(string.Format(CultureInfo.CurrentCulture, "Error during automated export."), exc);
				windowsProviderService.ShowDetailedErrorMessage(exc.Message, UserMessages.FileHandlingErrorCaption);
			}
			finally
			{
				View.ShowDefaultCursor();
			}
		}

		/// <summary>
		/// Returns empty unless the configured folder exists and the experiment has a name. The
		/// name takes the first valid extension and the plate id goes before it: name "run1.x",
		/// plate "P7", raw data present gives "run1_P7" plus the processed extension, combined with
		/// the folder.
		/// </summary>
		private string BuildExportFilePath(string plateId)
		{
			var filePath = string.Empty;
			var networkDrive = Settings.Default.AutomatedExportNetworkPath;
			if (!string.IsNullOrEmpty(networkDrive) && Directory.Exists(networkDrive))
			{
				var experimentName = GetExperimentName(activeExperimentId);
				if (!string.IsNullOrEmpty(experimentName))
				{
					experimentName = Path.GetFileNameWithoutExtension(experimentName) + GetValidFileExtensionsForExperiment(activeExperimentId).FirstOrDefault();
					var fileName = string.Format("{0}_{1}{2}", Path.GetFileNameWithoutExtension(experimentName), plateId, Path.GetExtension(experimentName));

					filePath = Path.Combine(networkDrive, fileName);
				}
			}
			return filePath;
		}

		public void ShowOperatorsGuide()
		{
			log.Info("Showing the operator's guide PDF file.");

			try
			{
				// Path.GetDirectoryName of the startup path is the startup folder's parent, which
				// both candidate paths below start from.
				string appPath = Path.GetDirectoryName(Application.StartupPath);
				// Takes the fourth support-link setting and keeps the segment after its first '*',
				// trimmed.
				string path = Settings.Default.SupportLinks[3].Split('*')[1].Trim();

				// The path with a ".." segment is used when that file exists; otherwise the
				// setting is appended directly to the parent folder.
				if (File.Exists(appPath + Path.DirectorySeparatorChar + ".." + path))
				{
					path = appPath + Path.DirectorySeparatorChar + ".." + path;
				}
				else
				{
					path = appPath + path;
				}

				Process.Start(path);
			}
			catch (Win32Exception exc)
			{
				log.Error("Error while opening operator's guide PDF file.", exc);
				windowsProviderService.ShowDetailedErrorMessage(Resources.SupportLinkOpeningErrorMessage, Resources.ErrorCaption);
			}
		}

		public void ShowWarning(string text)
		{
			windowsProviderService.ShowWarning(text, Resources.WarningCaption);
		}

		public DialogResult ShowPreferencesDialog()
		{
			log.Info("Creating the preferences dialog.");
			var preferences = new Preferences(userConfigService);
			var dialogResult = preferences.ShowDialog();
			// Export command states are refreshed only when the dialog is confirmed.
			if (dialogResult == DialogResult.OK)
			{
				UpdateAutomatedExportCommandStates();
			}

			return dialogResult;
		}

		/// <summary>
		/// Returns true to cancel a tab change. It finds the child work item that owns the
		/// workspace's active smart part, fires LosingFocus into it and takes Cancel from the
		/// handlers; if they ask for Save As, the dialog opens with that work item as initiator.
		/// When no child owns the active smart part the change proceeds.
		/// </summary>
		public bool TabChanging()
		{
			bool cancel = false;

			var experimentWorkItem = RootWorkItem.WorkItems.Get<ControlledWorkItem<ExperimentWorkItemController>>(activeExperimentId);

			WorkItem activeWorkItem = null;
			foreach (KeyValuePair<string, WorkItem> childWorkItem in experimentWorkItem.WorkItems)
			{
				foreach (var smartPart in childWorkItem.Value.SmartParts)
				{
					if (smartPart.Value == openedExperiments[activeExperimentId].Workspace.ActiveSmartPart)
					{
						activeWorkItem = childWorkItem.Value;
						break;
					}
				}

				if (activeWorkItem != null)
					break;
			}

			if (activeWorkItem != null)
			{
				var args = new LosingFocusEventArgs {Cancel = false, InvokeSaveAsDialog = false};

				activeWorkItem.FireEventInDescendants("topic://LosingFocus", this, args);

				cancel = args.Cancel;

				if (args.InvokeSaveAsDialog)
				{
					SaveAs(activeWorkItem);
				}
			}

			return cancel;
		}

		public void UpdateAutomatedExportCommandStates()
		{
			// Both export commands are set to Unavailable whatever the experiment state, at every
			// point where save states are refreshed.
			RootWorkItem.Commands["AutomatedExportMenuItemCommand"].Status = CommandStatus.Unavailable;
			RootWorkItem.Commands["AutomatedExportToolBarItemCommand"].Status = CommandStatus.Unavailable;
		}

		public Size ShellFormSize
		{
			get { return View.ShellFormSize; }
		}

		public void AddExperimentContextMenuItem(string caption, Command command)
		{
			View.AddExperimentContextMenuItem(caption, command);
		}

		public void AddShortcutToWorkspaceMenu(string caption, string tabName)
		{
			View.AddShortcutToWorkspaceMenu(caption, tabName);
		}

		public void AddStartupWizardQuickStartLink(string text, Command command)
		{
			View.AddStartupWizardQuickStartLink(text, command);
		}

		public void AddToolBarItem(string caption, Bitmap icon, Command command)
		{
			View.AddToolBarItem(caption, icon, command);
		}

		public void AddToolsMenuItem(string caption, Command command)
		{
			View.AddToolsMenuItem(caption, command);
		}

		/// <summary>
		/// Null for an unknown id.
		/// </summary>
		public IWorkspace GetMainWorkspaceForExperiment(string experimentId)
		{
			if (openedExperiments.ContainsKey(experimentId))
			{
				return openedExperiments[experimentId].Workspace;
			}
			return null;
		}

		public void ResetToolBar()
		{
			View.ClearContextSensitiveToolBarItems();
		}

		/// <summary>
		/// True only for DialogResult.OK; fileName is updated through the view's ref parameter.
		/// </summary>
		public bool ShowOpenFileDialog(string filter, ref string fileName)
		{
			return View.ShowOpenFileDialog(filter, ref fileName, null) == DialogResult.OK;
		}

		public string ShowSaveFileDialog(string fileName, string filter)
		{
			return View.ShowSaveFileDialog(fileName, filter);
		}

		public void ShowWaitCursor()
		{
			View.ShowWaitCursor();
		}

		public void ShowDefaultCursor()
		{
			View.ShowDefaultCursor();
		}

		/// <summary>
		/// Empty when no experiment is active.
		/// </summary>
		public string ActiveExperimentId
		{
			get { return activeExperimentId; }
		}

		public string GetDefaultExperimentsDirectory()
		{
			return Settings.Default.DefaultExperimentDirectory;
		}

		/// <summary>
		/// File name with extension from the stored path, or null for an unknown id; for new
		/// experiments this is the generated name.
		/// </summary>
		public string GetExperimentName(string experimentId)
		{
			string result = null;
			if (openedExperiments.ContainsKey(experimentId))
			{
				var experimentInfo = openedExperiments[experimentId];
				result = Path.GetFileName(experimentInfo.FilePath);
			}
			return result;
		}

		/// <summary>
		/// For a known id the container is read without a null check, so the experiment must have
		/// one stored; an unknown id returns null.
		/// </summary>
		public string GetFilePathForExperiment(string experimentId)
		{
			string result = null;
			if (openedExperiments.ContainsKey(experimentId))
			{
				var domainModelContainer =
					openedExperiments[experimentId].ExperimentWorkItem.State["ExperimentDomainModel"] as
						DomainModelContainer;
				var experimentInfo = openedExperiments[experimentId];

				// Only valid for natively opened experiment from files, no newly created, RDML or data in external storage.
				if (domainModelContainer.ExperimentOrigin == ExperimentOriginOption.NewlyCreatedExperiment ||
					domainModelContainer.ExperimentOrigin == ExperimentOriginOption.ExportedFromRdml ||
					domainModelContainer.ExperimentOrigin == ExperimentOriginOption.ExpectedMelting)
				{
					// If the file origin is different then natively opened - no "Save" possible - "Save as" dialog will be invoked on save event.
					result = null;
				}
				else
				{
					result = experimentInfo.FilePath;
				}
			}
			return result;
		}
		
		/// <summary>
		/// Checks only the name without extension: "Run 1 (b).x" passes, "Run#1.x" and an empty
		/// name fail, and a name over 100 characters fails before the pattern runs.
		/// </summary>
		public bool ValidateExperimentFileName(string filePath)
		{
			bool isMatch = false;

			if (!string.IsNullOrEmpty(filePath))
			{
				var fileName = Path.GetFileNameWithoutExtension(filePath);
				if (!string.IsNullOrEmpty(fileName) && fileName.Length <= MaxExperimentFileNameLength)
				{
					isMatch = Regex.IsMatch(fileName, ValidExperimentFileNameExpression);
				}
			}

			return isMatch;
		}

		/// <summary>
		/// Always ends with the two exchange-format extensions; for a known id with a container the
		/// native one comes first, processed with raw data and unprocessed without. Callers use the
		/// first entry as the default, so for an unknown id that is an exchange-format extension.
		/// </summary>
		public IEnumerable<string> GetValidFileExtensionsForExperiment(string experimentId)
		{
			var result = new List<string>();

			if (openedExperiments.ContainsKey(experimentId))
			{
				var domainModelContainer =
					openedExperiments[experimentId].ExperimentWorkItem.State["ExperimentDomainModel"] as
						DomainModelContainer;
				if (domainModelContainer != null)
				{
					if (domainModelContainer.HasRawData)
					{
						result.Add(".lc96p");
					}
					else
					{
						result.Add(".lc96u");
					}

				}
			}

			result.Add(".rdml");
			result.Add(".rdm");
			return result;
		}

		#endregion

		#endregion
	}
}
