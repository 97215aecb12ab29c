/*
 * Main application window that shows open experiments as tabs and passes menu, toolbar,
 * drag-and-drop and dialog actions on to its presenter. Each experiment tab page stores its
 * experiment id in Tag and holds a tabbed workspace, and every lookup by id goes through that Tag.
 * Commands are looked up by name in the root work item and bound to bar items, and the CompositeUI
 * command handlers on this class mostly hand the work to LC120ShellFormPresenter, which drives the
 * view back through the ILC120ShellForm members. The code expects this order: construction,
 * Presenter injection, Initialize with the root work item, then OnLoad. Toolbar buttons added
 * before load are queued and appended once the form has loaded.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using CABDevExpress.Workspaces;
using DevExpress.Utils;
using DevExpress.Utils.Menu;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Drawing;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraTab;
using DevExpress.XtraTab.ViewInfo;
using log4net;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.Collections;
using Microsoft.Practices.CompositeUI.Commands;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.ObjectBuilder;
using Microsoft.VisualBasic.FileIO;
using Telvimex.DMCore.CUI;
using Telvimex.LC120.ControlKit;
using Telvimex.LC120.Infrastructure.Common.Utils;
using Telvimex.LC120.Infrastructure.Interface;
using Telvimex.LC120.Infrastructure.Interface.DomainModel;
using Telvimex.LC120.Infrastructure.Interface.Services;
using Telvimex.LC120.Infrastructure.Shell.Controls;
using Telvimex.LC120.Infrastructure.Shell.Dialogs;
using Telvimex.LC120.Infrastructure.Shell.Properties;
using LC_Path = System.IO.Path;

namespace Telvimex.LC120.Infrastructure.Shell
{
	[SmartPart]
	public partial class LC120ShellForm : XtraForm, ILC120ShellForm
	{
		private static readonly ILog log = LogManager.GetLogger( typeof( LC120ShellForm ) );
		/// <summary>
		/// Largest width in pixels for a recent-file caption; longer paths are shortened with
		/// Extensions.ShortPath to fit this width in the menu font.
		/// </summary>
		private const int RecentFilePathTextMaxWidth = 250;
		/// <summary>
		/// One About box serves every request; ShowDialog does not dispose a modal form when it
		/// closes, so the same instance can be shown again.
		/// </summary>
		private Telvimex.LC120.Infrastructure.Shell.Dialogs.AboutBox aboutDialog = new Telvimex.LC120.Infrastructure.Shell.Dialogs.AboutBox();
		/// <summary>
		/// Created in Initialize as a smart part of the presenter's work item, so it is null until
		/// Initialize has run.
		/// </summary>
		private StartupWizardDialog startupWizardDialog;
		/// <summary>
		/// Toolbar buttons added through AddToolBarItem before OnLoad; OnLoad adds them to the bar
		/// manager and the toolbar in the order they were queued.
		/// </summary>
		private List<BarButtonItem> toolBarButtonsBeforeLoad = new List<BarButtonItem>();
		/// <summary>
		/// Lower-case file extensions, each with its leading dot, that drag and drop will accept;
		/// filled by the constructor from settings.
		/// </summary>
		private string[] supportedExtensions;
		/// <summary>
		/// True when the next toolbar button added after load is the first one since
		/// ClearContextSensitiveToolBarItems ran, so it must start a new group.
		/// </summary>
		private bool isFirstItemAfterClearing = true;
		/// <summary>
		/// Set at the end of OnLoad; AddToolBarItem uses it to choose between adding a button now
		/// and queueing it.
		/// </summary>
		private bool loaded = false;
		private LC120ShellFormPresenter presenter;

		/// <summary>
		/// Raised with an EventArgs&lt;string&gt; carrying the selected experiment id, or an empty
		/// string once no experiment tab is selected.
		/// </summary>
		public event EventHandler ActiveExperimentChanged;

		public Size ShellFormSize
		{
			get { return this.Size; }
		}

		/// <summary>
		/// The presenter implements this service, so callers reach the presenter through this view.
		/// </summary>
		internal IShellExtensionService ShellExtensionService
		{
			get { return this.presenter; }
		}

		/// <summary>
		/// Returns the same presenter instance as ShellExtensionService, seen through its other
		/// interface.
		/// </summary>
		internal IShellInformationProviderService ShellInformationProviderService
		{
			get { return this.presenter; }
		}

		/// <summary>
		/// Only valid after Initialize has given the presenter the root work item; RegisterCommands
		/// depends on it.
		/// </summary>
		private WorkItem RootWorkItem
		{
			get { return this.presenter.RootWorkItem; }
		}

		public LC120ShellForm()
		{
			this.InitializeComponent();

			// Turns on double buffering with user painting so the form paints off-screen and does
			// not flicker.
			this.SetStyle( System.Windows.Forms.ControlStyles.DoubleBuffer
						   | System.Windows.Forms.ControlStyles.UserPaint
						   | System.Windows.Forms.ControlStyles.AllPaintingInWmPaint,
						   true );
			this.UpdateStyles();

			// Sets the grid localizer for the whole process, so it applies to every XtraGrid
			// control and not just to this form.
			DevExpress.XtraGrid.Localization.GridLocalizer.Active = new GridControlLocalizer();

			// Runs during construction, before the presenter is injected, so the default directory
			// is ready before any file dialog can open.
			this.InitDefaultDirectory();

			// Swaps between the tab control and the startup control whenever tab pages are added
			// or removed; see ExperimentsTabPagesChanged.
			this.xtbExperiments.TabPages.CollectionChanged += this.ExperimentsTabPagesChanged;
			this.xtbExperiments.DragEnter += this.ExperimentsDragEnter;
			this.xtbExperiments.DragDrop += this.ExperimentsDragDrop;

			// The form itself is also a drop target, so files dropped while no experiment tab is
			// visible still open.
			this.DragEnter += this.ExperimentsDragEnter;
			this.DragDrop += this.ExperimentsDragDrop;

			// Splits the configured extension list on the configured separator and drops empty
			// entries. For example " .LC96 ; .rdml" split on ";" gives " .LC96 " and " .rdml", and
			// the loop then turns these into ".lc96" and ".rdml". FileInfo.Extension returns the
			// dot, so an entry configured without one never matches.
			this.supportedExtensions = Telvimex.LC120.Infrastructure.Shell.Properties.Settings.Default.SuportedExrensions.Split( new[] { Telvimex.LC120.Infrastructure.Shell.Properties.Settings.Default.SuportedExtensionSeparator }, StringSplitOptions.RemoveEmptyEntries );
			for( int i = 0; i < this.supportedExtensions.Length; i++ )
			{
				this.supportedExtensions[i] = this.supportedExtensions[i].Trim().ToLower( CultureInfo.InvariantCulture );
			}
		}

		/// <summary>
		/// Needs Presenter to be set already. The root work item is set before RegisterCommands,
		/// which reads commands from it, and the wizard dialog must exist before OnLoad hands the
		/// presenter to it.
		/// </summary>
		internal void Initialize( WorkItem rootWorkItem )
		{
			this.presenter.RootWorkItem = rootWorkItem;
			// The dialog is created through the presenter's own work item and not the root one, so
			// it is built and owned inside that work item.
			this.startupWizardDialog = this.Presenter.WorkItem.SmartParts.AddNew<StartupWizardDialog>();
			this.RegisterCommands();
		}

		/// <summary>
		/// Finds the default experiment directory and creates it if needed. An empty setting is
		/// replaced by a folder under the user's Documents directory and stored.
		/// </summary>
		private void InitDefaultDirectory()
		{
			string directory = Telvimex.LC120.Infrastructure.Shell.Properties.Settings.Default.DefaultExperimentDirectory;

			if( string.IsNullOrEmpty( directory ) )
			{
				directory = LC_Path.Combine( Environment.GetFolderPath( Environment.SpecialFolder.Personal ), "LightCycler 96" );
				Telvimex.LC120.Infrastructure.Shell.Properties.Settings.Default.DefaultExperimentDirectory = directory;
			}

			// If the folder cannot be created, each of the four caught exception types is logged
			// the same way and the user is asked whether to restore the default path; other
			// exceptions are not caught.
			if( !Directory.Exists( directory ) )
			{
				try
				{
					Directory.CreateDirectory( directory );
				}
				catch( IOException ioException )
				{
					LC120ShellForm.log.Error( "Could not create default directory (" + directory + ").", ioException );
					this.HandleInitialDirectoryNotAvailable( directory );
				}
				catch( UnauthorizedAccessException uaException )
				{
					LC120ShellForm.log.Error( "Could not create default directory (" + directory + ").", uaException );
					this.HandleInitialDirectoryNotAvailable( directory );
				}
				catch( ArgumentException argException )
				{
					LC120ShellForm.log.Error( "Could not create default directory (" + directory + ").", argException );
					this.HandleInitialDirectoryNotAvailable( directory );
				}
				catch( System.NotSupportedException argException )
				{
					LC120ShellForm.log.Error( "Could not create default directory (" + directory + ").", argException );
					this.HandleInitialDirectoryNotAvailable( directory );
				}
			}

			// The remembered last directory is overwritten with the default at every start, so a
			// remembered folder only lasts for one session. Save writes both changes to the user
			// settings.
			Telvimex.LC120.Infrastructure.Shell.Properties.Settings.Default.LastDirectory = Telvimex.LC120.Infrastructure.Shell.Properties.Settings.Default.DefaultExperimentDirectory;
			Telvimex.LC120.Infrastructure.Shell.Properties.Settings.Default.Save();
		}

		/// <summary>
		/// On "Yes", only the setting is changed back to the Documents-based path; the folder is
		/// not created here, and on "No" the setting stays as it was.
		/// </summary>
		private void HandleInitialDirectoryNotAvailable( string experimentDirectory )
		{
			if( XtraMessageBox.Show( string.Format( CultureInfo.CurrentCulture, Resources.DefaultExperimentDirectoryRestoreQuestionFormat, experimentDirectory ),
								 Resources.WarningCaption,
								 MessageBoxButtons.YesNo,
								 MessageBoxIcon.Warning,
								 MessageBoxDefaultButton.Button1 ) == DialogResult.Yes )
			{
				Telvimex.LC120.Infrastructure.Shell.Properties.Settings.Default.DefaultExperimentDirectory = LC_Path.Combine( Environment.GetFolderPath( Environment.SpecialFolder.Personal ), "LightCycler 96" );
			}
		}

		#region Explorer related code begin here
		/// <summary>
		/// Get the start folder for using in file open / save dialogs.
		/// </summary>
		/// <param name="notifyUser">If true, notify user that the selected start folder is not available.</param>
		/// <returns>The full path of start folder to open/save.</returns>
		private string GetInitialDirectory( bool notifyUser = true )
		{
			// Picks the directory in this order. With RememberLastDirectory on, it uses
			// LastDirectory if it exists and otherwise the default; with it off, it uses the
			// default if it is set. If the result does not exist, even when it is empty, the user
			// is warned (when notifyUser is true) and the Documents-based path is returned without
			// checking that it exists.
			string directory = string.Empty;
			if( Telvimex.LC120.Infrastructure.Shell.Properties.Settings.Default.RememberLastDirectory )
			{
				if( Directory.Exists( Telvimex.LC120.Infrastructure.Shell.Properties.Settings.Default.LastDirectory ) )
				{
					directory = Telvimex.LC120.Infrastructure.Shell.Properties.Settings.Default.LastDirectory;
				}
				else
				{
					directory = Telvimex.LC120.Infrastructure.Shell.Properties.Settings.Default.DefaultExperimentDirectory;
				}
			}
			else if( !string.IsNullOrEmpty( Telvimex.LC120.Infrastructure.Shell.Properties.Settings.Default.DefaultExperimentDirectory ) )
			{
				directory = Telvimex.LC120.Infrastructure.Shell.Properties.Settings.Default.DefaultExperimentDirectory;
			}

			if( !Directory.Exists( directory ) )
			{
				if( notifyUser )
				{
					this.presenter.ShowWarning( "The path \"" + directory + "\" does not exist." );
				}
				directory = LC_Path.Combine( Environment.GetFolderPath( Environment.SpecialFolder.Personal ), "LightCycler 96" );
			}
			return directory;
		}

		#endregion Explorer related code ends here

		/// <summary>
		/// Every command name here must match a registered command and the CommandHandler string on
		/// the handler below exactly, spelling included ("SaveCommmand", "CloseCommmand"). A menu
		/// item and a toolbar button share one command, so a click on either one runs the same
		/// handler.
		/// </summary>
		private void RegisterCommands()
		{
			Command openCommand = this.RootWorkItem.Commands[ "OpenCommand" ];
			openCommand.AddInvoker( this.bbiOpen, "ItemClick" );
			openCommand.AddInvoker( this.bbOpen, "ItemClick" );

			Command saveCommand = this.RootWorkItem.Commands[ "SaveCommmand" ];
			saveCommand.AddInvoker( this.bbiSave, "ItemClick" );
			saveCommand.AddInvoker( this.bbSave, "ItemClick" );

			Command saveAsCommand = this.RootWorkItem.Commands[ "SaveAsCommand" ];
			saveAsCommand.AddInvoker( this.bbiSaveAs, "ItemClick" );

			Command closeCommand = this.RootWorkItem.Commands[ "CloseCommmand" ];
			closeCommand.AddInvoker( this.bbiClose, "ItemClick" );
			closeCommand.AddInvoker( this.bbClose, "ItemClick" );
			// The context menu entry for an experiment tab shares the close command, so closing
			// from the right-click menu follows the same path.
			closeCommand.AddInvoker( this.bbiContextCloseExperiment, "ItemClick" );

			Command newExperimentCommand = this.RootWorkItem.Commands[ "NewExperimentCommand" ];
			newExperimentCommand.AddInvoker( this.bbiNewExperiment, "ItemClick" );
			newExperimentCommand.AddInvoker( this.bbNewExperiment, "ItemClick" );

			Command newFromExistingCommand = this.RootWorkItem.Commands[ "NewFromExistingCommand" ];
			newFromExistingCommand.AddInvoker( this.bbiNewFromExisting, "ItemClick" );
			newFromExistingCommand.AddInvoker( this.bbOpenFromExisting, "ItemClick" );

			Command newFromTemplateCommand = this.RootWorkItem.Commands[ "NewFromTelvimexTemplate" ];
			newFromTemplateCommand.AddInvoker( this.bbiExperimentFromTemplate, "ItemClick" );

			Command experimentPropertiesCommand = this.RootWorkItem.Commands[ "ExperimentPropertiesCommand" ];
			experimentPropertiesCommand.AddInvoker( this.bbiExperimentProperties, "ItemClick" );
			experimentPropertiesCommand.AddInvoker( this.bbProperties, "ItemClick" );

			Command preferencesCommand = this.RootWorkItem.Commands[ "PreferencesCommand" ];
			preferencesCommand.AddInvoker( this.bbiPreferences, "ItemClick" );

			Command exitCommand = this.RootWorkItem.Commands[ "ExitCommand" ];
			exitCommand.AddInvoker( this.bbiExit, "ItemClick" );

			Command showStartupWizardCommand = this.RootWorkItem.Commands[ "ShowStartupWizard" ];
			showStartupWizardCommand.AddInvoker( this.bbiShowStartupWizard, "ItemClick" );
			showStartupWizardCommand.AddInvoker( this.bbShowStartupWizard, "ItemClick" );

			// Automated export has separate menu and toolbar commands. Both are handled by
			// AutomatedModeExportItemClick, so their status can be set on its own while they do
			// the same work.
			Command automatedExportMenuCommand = this.RootWorkItem.Commands[ "AutomatedExportMenuItemCommand" ];
			automatedExportMenuCommand.AddInvoker( this.bbiAutomatedExport, "ItemClick" );

			Command automatedExportToolBarCommand = this.RootWorkItem.Commands[ "AutomatedExportToolBarItemCommand" ];
			automatedExportToolBarCommand.AddInvoker( this.bbAutomatedExport, "ItemClick" );
		}

		protected override void OnLoad( EventArgs e )
		{
			// The designer sets ShellPresenter to null on the startup control, so it is set here.
			// OnViewReady runs before base.OnLoad, so presenter setup is done before any Load
			// event subscriber runs.
			this.startupDialogControl.ShellPresenter = Presenter;
			this.startupWizardDialog.ShellPresenter = Presenter;
			this.presenter.OnViewReady();

			base.OnLoad( e );
			LC120ShellForm.log.Info( "Application shell form loaded." );

			// Set before the queued buttons are flushed, so buttons added from now on go straight
			// onto the toolbar.
			this.loaded = true;

			// Index 7 is the eighth designer link, the startup wizard button. It is removed here
			// and added again below after the queued buttons, so it always stays last among the
			// standard buttons.
			this.mainToolBar.ItemLinks.RemoveAt( 7 );

			foreach( BarButtonItem button in toolBarButtonsBeforeLoad )
			{
				this.barManager.Items.Add( button );
				this.mainToolBar.AddItem( button );
			}

			this.mainToolBar.AddItem( this.bbShowStartupWizard );
		}

		[CommandHandler( "CloseCommmand" )]
		public void CloseItemClick( object sender, EventArgs e )
		{
			LC120ShellForm.log.Debug( "Initiating experiment closing." );
			if( this.xtbExperiments.SelectedTabPage != null )
			{
				this.FocusExperimentsTabControl();
				this.presenter.CloseExperiment( true );
			}
			else
			{
				LC120ShellForm.log.Debug( "No experiment to close." );
			}
		}

		[CommandHandler( "ExitCommand" )]
		public void ExitItemClick( object sender, EventArgs e )
		{
			LC120ShellForm.log.Debug( "Initiating application exit." );
			// Goes through the normal form closing path, so LC120ShellFormFormClosing can still
			// cancel the exit.
			this.Close();
		}

		[CommandHandler( "NewExperimentCommand" )]
		public void NewExperimentItemClick( object sender, EventArgs e )
		{
			LC120ShellForm.log.Debug( "Initiating new experiment creation." );
			this.presenter.NewExperiment();
		}

		[CommandHandler( "NewFromExistingCommand" )]
		[SuppressMessage( "Microsoft.Globalization", "CA1303:Do not pass literals as localized parameters", MessageId = "System.Windows.Forms.FileDialog.set_Filter(System.String)", Justification = "Filter stored as a constant." )]
		public void NewFromExistingItemClick( object sender, EventArgs e )
		{
			LC120ShellForm.log.Debug( "Initiating new experiment creation from existing file." );

			// Only the presenter's NewExperimentFromExisting gets the chosen file; the dialog
			// starts in the directory from GetInitialDirectory.
			if( this.ShowOpenFileDialog( "LC96 Experiments (*.lc96; *.lc96u; *.lc96p)|*.lc96; *.lc96u; *.lc96p|RDML files (*.rdml; *.rdm)|*.rdml; *.rdm" ) == DialogResult.OK )
			{
				LC120ShellForm.log.InfoFormat( CultureInfo.CurrentCulture, "Creating new experiment from file \"{0}\".", this.openFileDialog.FileName );
				this.presenter.NewExperimentFromExisting( this.openFileDialog.FileName );
			}
			else
			{
				LC120ShellForm.log.Debug( "Open file dialog canceled by the user." );
			}
		}

		[CommandHandler( "NewFromTelvimexTemplate" )]
		public void NewFromTelvimexTemplateItemClick( object sender, EventArgs e )
		{
			using( ExperimentFromTemplateDialog templateSelectionDialog = new ExperimentFromTemplateDialog() )
			{
				if( templateSelectionDialog.ShowDialog() == DialogResult.OK )
				{
					if( !string.IsNullOrEmpty( templateSelectionDialog.SelectedTemplate ) )
					{
						this.presenter.NewExperimentFromExisting( templateSelectionDialog.SelectedTemplate );
					}
					else
					{
						LC120ShellForm.log.Debug( "The creation of the new experiment from telvimex template was not successful." );
					}
				}
			}

		}


		[CommandHandler( "OpenDemoExperimentCommand" )]
		[SuppressMessage( "Microsoft.Globalization", "CA1303:Do not pass literals as localized parameters", MessageId = "System.Windows.Forms.FileDialog.set_Filter(System.String)", Justification = "Filter stored as a constant." )]
		public void OpenDemoExperiment( object sender, EventArgs e )
		{
			LC120ShellForm.log.Debug( "Initiating experiment demo file opening." );

			// Goes to the parent of the startup folder and then into the configured demo folder;
			// for example a startup path "X\bin" gives "X" joined with that setting.
			var demoExperimentsFolder = LC_Path.Combine( LC_Path.GetDirectoryName( System.Windows.Forms.Application.StartupPath ), Telvimex.LC120.Infrastructure.Shell.Properties.Settings.Default.DemoExperimentsFolder );

			// An explicit initial directory skips GetInitialDirectory, so no missing-folder
			// warning is shown if the demo folder does not exist.
			if( this.ShowOpenFileDialog( "LC96 Experiments (*.lc96; *.lc96u; *.lc96p)|*.lc96; *.lc96u; *.lc96p|RDML files (*.rdml; *.rdm)|*.rdml; *.rdm", demoExperimentsFolder ) == DialogResult.OK )
			{
				LC120ShellForm.log.InfoFormat( CultureInfo.CurrentCulture, "Opening file \"{0}\".", this.openFileDialog.FileName );
				this.presenter.LoadFile( this.openFileDialog.FileName );
			}
			else
			{
				LC120ShellForm.log.Debug( "Open file dialog canceled by the user." );
			}
		}

		[CommandHandler( "OpenCommand" )]
		[SuppressMessage( "Microsoft.Globalization", "CA1303:Do not pass literals as localized parameters", MessageId = "System.Windows.Forms.FileDialog.set_Filter(System.String)", Justification = "Filter stored as a constant." )]
		public void OpenItemClick( object sender, EventArgs e )
		{
			LC120ShellForm.log.Debug( "Initiating experiment file opening." );

			if( this.ShowOpenFileDialog( "LC96 Experiments (*.lc96; *.lc96u; *.lc96p)|*.lc96; *.lc96u; *.lc96p|RDML files (*.rdml; *.rdm)|*.rdml; *.rdm" ) == DialogResult.OK )
			{
				LC120ShellForm.log.InfoFormat( CultureInfo.CurrentCulture, "Opening file \"{0}\".", this.openFileDialog.FileName );
				this.presenter.LoadFile( this.openFileDialog.FileName );
			}
			else
			{
				LC120ShellForm.log.Debug( "Open file dialog canceled by the user." );
			}
		}

		[CommandHandler( "PreferencesCommand" )]
		public void PreferencesItemClick( object sender, EventArgs e )
		{
			this.ShowPreferencesDialog();
		}

		[CommandHandler( "SaveAsCommand" )]
		public void SaveAsItemClick( object sender, EventArgs e )
		{
			LC120ShellForm.log.Debug( "Initiating experiment saving as." );
			// Focus is moved before saving so no editor inside the experiment keeps focus while
			// the presenter saves; passing null lets the presenter choose the file name.
			this.FocusExperimentsTabControl();
			this.presenter.SaveAs( null );
		}

		[CommandHandler( "SaveCommmand" )]
		public void SaveItemClick( object sender, EventArgs e )
		{
			LC120ShellForm.log.Debug( "Initiating experiment saving." );
			this.FocusExperimentsTabControl();
			this.presenter.Save();
		}

		[CommandHandler( "ShowStartupWizard" )]
		public void ShowStartupWizardItemClick( object sender, EventArgs e )
		{
			// The wizard is modeless and owned by this form; the check stops a second Show call on
			// a window that is already visible.
			if( !this.startupWizardDialog.Visible )
			{
				this.startupWizardDialog.Show( this );
			}
		}

		[CommandHandler( "AutomatedExportMenuItemCommand" )]
		[CommandHandler( "AutomatedExportToolBarItemCommand" )]
		public void AutomatedModeExportItemClick( object sender, EventArgs e )
		{
			LC120ShellForm.log.Debug( "Starting the automated mode export." );
			this.presenter.ExportActiveExperiment();
		}

		private void About_ItemClick( object sender, ItemClickEventArgs e )
		{
			LC120ShellForm.log.Info( "Showing the application about dialog." );
			this.aboutDialog.ShowDialog();
		}

		/// <summary>
		/// Menu items whose Tag holds a string get that text as a tooltip. Other items show nothing
		/// extra, and a null link hides any hint still showing.
		/// </summary>
		private void BarManagerHighlightedLinkChanged( object sender, HighlightedLinkChangedEventArgs e )
		{
			if( e.Link == null )
			{
				this.barManager.GetToolTipController().HideHint();
				return;
			}

			if( e.Link.IsLinkInMenu )
			{
				if( e.Link.Item.Tag is string )
				{
					string text = e.Link.Item.Tag as string;
					var positionArgs = new ToolTipControllerShowEventArgs();
					positionArgs.ToolTipLocation = ToolTipLocation.Fixed;
					positionArgs.SuperTip = new SuperToolTip();
					var itemInfo = positionArgs.SuperTip.Items.Add( text );
					// The tooltip is made as wide as the measured text, so the text stays on one
					// line.
					positionArgs.SuperTip.MaxWidth = TextRenderer.MeasureText( text, itemInfo.Font ).Width;

					// The hint is anchored at the bottom-right corner of the highlighted link,
					// turned into screen coordinates.
					this.barManager.GetToolTipController().ShowHint( positionArgs, e.Link.LinkPointToScreen( new Point( e.Link.Bounds.Right, e.Link.Bounds.Bottom ) ) );
				}
			}
		}

		private void LC120ShellFormFormClosing( object sender, FormClosingEventArgs e )
		{
			LC120ShellForm.log.InfoFormat( CultureInfo.CurrentCulture, "Closing application shell form ({0}).", e.CloseReason );

			// Only a close started by Application.Exit counts as not user-initiated. Every other
			// reason, the window's close button included, counts as user-initiated, and only then
			// is focus moved to the tab control.
			bool userInitiated = e.CloseReason != CloseReason.ApplicationExitCall;

			if( userInitiated )
			{
				this.FocusExperimentsTabControl();
			}

			// The presenter returns false when experiments could not all be closed, for example if
			// the user cancels a save prompt, and that cancels the form closing.
			e.Cancel = !this.presenter.CloseAllExperiments( userInitiated );

			if( e.Cancel )
			{
				LC120ShellForm.log.Info( "Application shell form closing canceled by the user." );
			}
		}

		/// <summary>
		/// Switches the inner tab of the selected experiment to the one whose text equals the
		/// clicked item's Tag, compared by ordinal. Nothing happens if the experiment id is not in
		/// the presenter's opened experiments or its workspace is not an XtraTabWorkspace.
		/// </summary>
		private void ModuleReferenceItemClick( object sender, ItemClickEventArgs e )
		{
			if( this.xtbExperiments.SelectedTabPage != null
			    && this.xtbExperiments.SelectedTabPage.Tag != null
			    && this.xtbExperiments.SelectedTabPage.Tag is string )
			{
				string experimentId = this.xtbExperiments.SelectedTabPage.Tag as string;
				string moduleName = e.Item.Tag as string;

				LC120ShellForm.log.DebugFormat( "Switching to module \"{0}\".", moduleName );

				if( !string.IsNullOrEmpty( moduleName )
				    && this.presenter.OpenedExperiments.ContainsKey( experimentId ) )
				{
					IWorkspace mainWorkspace = this.presenter.OpenedExperiments[ experimentId ].Workspace;

					if( mainWorkspace is XtraTabWorkspace )
					{
						foreach( XtraTabPage page in ( (XtraTabWorkspace)mainWorkspace ).TabPages )
						{
							if( string.Compare( page.Text, moduleName, StringComparison.Ordinal ) == 0 )
							{
								( (XtraTabWorkspace)mainWorkspace ).SelectedTabPage = page;
								break;
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Each time a smart part is activated in an experiment workspace, the content-sensitive
		/// toolbar is rebuilt for it.
		/// </summary>
		private void NewExperimentWorkspaceSmartPartActivated( object sender, WorkspaceEventArgs e )
		{
			this.UpdateContentSensitiveToolBar( e.SmartPart as IToolBoxSensitiveItemsManager );
		}

		private void OperatorsGuideItemClick( object sender, ItemClickEventArgs e )
		{
			this.presenter.ShowOperatorsGuide();
		}

		/// <summary>
		/// The Tag holds the full path set in BuildRecentlyOpenedFilesMenu; the caption is only the
		/// shortened version of it.
		/// </summary>
		private void RecentFileItemClick( object sender, ItemClickEventArgs e )
		{
			string filePath = e.Item.Tag as string;
			if( !string.IsNullOrEmpty( filePath ) )
			{
				this.presenter.LoadExperimentFromRecentFilesList( filePath );
			}
		}

		/// <summary>
		/// Raised before the recent-files submenu opens, so its entries are rebuilt from the
		/// presenter every time.
		/// </summary>
		private void RecentFilesGetItemData( object sender, System.EventArgs e )
		{
			this.presenter.BuildRecentOpenedFilesMenu();
		}

		/// <summary>
		/// Overload for callers that do not need the file name returned; they read
		/// openFileDialog.FileName after an OK result.
		/// </summary>
		private DialogResult ShowOpenFileDialog( string fileFilter, string initialDirectory = null )
		{
			string fileName = string.Empty;
			return this.ShowOpenFileDialog( fileFilter, ref fileName, initialDirectory );
		}

		private void SaveFileDialogFileOk( object sender, CancelEventArgs e )
		{
			// The designer turns off the dialog's own name validation, so this presenter check
			// decides. Setting Cancel keeps the save dialog open so the user can enter another
			// name.
			if( !this.presenter.ValidateExperimentFileName( this.saveFileDialog.FileName ) )
			{
				e.Cancel = true;
				this.presenter.ShowWarning( Telvimex.LC120.Infrastructure.Shell.Properties.Resources.InvalidExperimentFileNameWarning );
			}
		}

		private void ExperimentWorkspaceSelectedPageChanged( object sender, TabPageChangedEventArgs e )
		{
			if( e.Page != null )
			{
				bool isCurrentModuleExperiment = string.IsNullOrEmpty( e.Page.Text );
			}
		}

		private void ExperimentsTabPagesChanged( object sender, CollectionChangeEventArgs e )
		{
			// Skipped while the tab control is being disposed. Otherwise the tab control shows
			// only when it has pages, and the startup control shows exactly when it does not.
			if( !this.xtbExperiments.Disposing )
			{
				this.xtbExperiments.Visible = ( this.xtbExperiments.TabPages.Count != 0 );
				this.startupDialogControl.Visible = !this.xtbExperiments.Visible;
			}
		}

		private void NewExperimentWorkspaceSelectedPageChanging( object sender, TabPageChangingEventArgs e )
		{
			// Only tab pages with a caption are checked. If the presenter's TabChanging returns
			// true, the switch is cancelled and the current tab stays selected.
			if( e.Page != null && !string.IsNullOrEmpty( e.Page.Text ) )
			{
				e.Cancel = this.presenter.TabChanging();
			}
		}

		private void UpdateContentSensitiveToolBar()
		{
			// Finds the active smart part in the active experiment's main workspace. With no
			// workspace, or a part that does not implement IToolBoxSensitiveItemsManager, the
			// toolbar is only reset.
			IWorkspace mainWorkspace = this.presenter.GetMainWorkspaceForExperiment( this.presenter.ActiveExperimentId );

			object content = null;
			if( mainWorkspace != null )
			{
				content = mainWorkspace.ActiveSmartPart;
			}

			this.UpdateContentSensitiveToolBar( content as IToolBoxSensitiveItemsManager );
		}

		private void UpdateContentSensitiveToolBar( IToolBoxSensitiveItemsManager manager )
		{
			IShellExtensionService service = this.Presenter;
			// The reset always happens first, so a manager adds its buttons onto an already
			// cleared toolbar and buttons from the last content do not pile up.
			service.ResetToolBar();

			if( manager != null )
			{
				manager.ManageContentSensitiveItems();
			}
		}

		private void XtbExperimentsMouseUp( object sender, MouseEventArgs e )
		{
			if( e.Button == MouseButtons.Right )
			{
				// The context menu appears only for a right click on a tab header, not on the page
				// body.
				XtraTabHitInfo hitInfo = this.xtbExperiments.CalcHitInfo( e.Location );

				if( hitInfo.HitTest == XtraTabHitTest.PageHeader )
				{
					// show the experiment context menu next to the click
					this.pmExperiment.ShowPopup( Cursor.Position );
				}
			}
		}

		private void XtbExperimentsSelectedPageChanged( object sender, TabPageChangedEventArgs e )
		{
			// Only a selected page whose Tag is a string counts as an experiment. Subscribers get
			// the id, and after that the toolbar is rebuilt for that experiment's active content.
			if( this.xtbExperiments.SelectedTabPage != null
			    && this.xtbExperiments.SelectedTabPage.Tag != null
			    && this.xtbExperiments.SelectedTabPage.Tag is string )
			{
				log.DebugFormat( "Switching to experiment tab \"{0}\" ({1}).", this.xtbExperiments.SelectedTabPage.Text, this.xtbExperiments.SelectedTabPage.Tag );

				if( this.ActiveExperimentChanged != null )
				{
					this.ActiveExperimentChanged( this, new Telvimex.LC120.Infrastructure.Interface.EventArgs<string>( this.xtbExperiments.SelectedTabPage.Tag as string ) );
					this.UpdateContentSensitiveToolBar();
				}
			}
			else
			{
				LC120ShellForm.log.Debug( "Switching experiment tab - no experiment to switch to." );

				if( this.ActiveExperimentChanged != null )
				{
					this.ActiveExperimentChanged( this, new Telvimex.LC120.Infrastructure.Interface.EventArgs<string>( string.Empty ) );
				}
			}

			// Runs in both branches, so with no experiment selected the toolbar is still reset.
			this.UpdateContentSensitiveToolBar();
		}

		private void ExperimentsDragDrop( object sender, DragEventArgs e )
		{
			// Every dropped file whose lowercased extension is in supportedExtensions is opened,
			// in drop order; other files are ignored without a message.
			if( e.Data.GetDataPresent( DataFormats.FileDrop ) )
			{
				string[] fileNames = (string[])e.Data.GetData( DataFormats.FileDrop );

				foreach( string fileName in fileNames )
				{
					FileInfo info = new FileInfo( fileName );

					if( this.supportedExtensions.Contains( info.Extension.ToLower( CultureInfo.InvariantCulture ) ) )
					{
						LC120ShellForm.log.InfoFormat( CultureInfo.CurrentCulture, "Opening file \"{0}\".", info.FullName );
						this.presenter.LoadFile( info.FullName );
					}
				}
			}
		}

		private void ExperimentsDragEnter( object sender, DragEventArgs e )
		{
			// The drop is accepted if even one file is supported, so a mixed drop shows the
			// allowed cursor and ExperimentsDragDrop then skips the others.
			DragDropEffects effect = DragDropEffects.None;

			if( e.Data.GetDataPresent( DataFormats.FileDrop ) )
			{
				string[] fileNames = (string[])e.Data.GetData( DataFormats.FileDrop );
				bool legalFilesToOpen = false;

				foreach( string fileName in fileNames )
				{
					FileInfo info = new FileInfo( fileName );

					if( this.supportedExtensions.Contains( info.Extension.ToLower( CultureInfo.InvariantCulture ) ) )
					{
						legalFilesToOpen = true;
					}
				}

				if( legalFilesToOpen )
				{
					effect = DragDropEffects.All;
				}
			}

			e.Effect = effect;
		}

		#region ILC120ShellForm Members

		/// <summary>
		/// Creating the item with the bar manager registers it there, so the popup menu can show
		/// it; a click runs the given command.
		/// </summary>
		public void AddExperimentContextMenuItem( string caption, Command command )
		{
			BarButtonItem item = new BarButtonItem( this.barManager, caption );
			this.pmExperiment.AddItem( item );
			command.AddInvoker( item, "ItemClick" );
		}

		[SuppressMessage( "Microsoft.Reliability", "CA2000:Dispose objects before losing scope", Justification = "Disposable item assigned to other object." )]
		public void AddExperimentTab( string tabName, string experimentFilePath, string experimentId, XtraTabWorkspace newExperimentWorkspace )
		{
			// A null workspace adds nothing. Otherwise the page Tag holds the experiment id that
			// later lookups by id compare against, and the tooltip shows the file path.
			if( newExperimentWorkspace != null )
			{
				newExperimentWorkspace.Dock = DockStyle.Fill;
				newExperimentWorkspace.BackColor = Color.White;
				XtraTabPage experimentTabPage = new XtraTabPage()
				{
					Text = tabName,
					Tag = experimentId,
					BackColor = Color.White,
					Tooltip = experimentFilePath
				};

				newExperimentWorkspace.LookAndFeel.UseDefaultLookAndFeel = false;
				newExperimentWorkspace.LookAndFeel.SkinName = "CUI 30";

				CUIColorScheme colors = new CUIColorScheme();
				colors.Config = "Control.GroupLevel1";
				colors.BackColor = CUIColor.BackgroundBlue;
				this.cuiStyleProvider.SetCUIColorScheme( newExperimentWorkspace, colors );

				newExperimentWorkspace.AppearancePage.Header.Font = new Font( "Tahoma", 9.75F );

				experimentTabPage.Controls.Add( newExperimentWorkspace );
				this.xtbExperiments.TabPages.Add( experimentTabPage );

				// These three handlers are removed again in CloseExperimentTab before the page is
				// taken away.
				newExperimentWorkspace.SelectedPageChanging += this.NewExperimentWorkspaceSelectedPageChanging;
				newExperimentWorkspace.SelectedPageChanged += this.ExperimentWorkspaceSelectedPageChanged;
				newExperimentWorkspace.SmartPartActivated += this.NewExperimentWorkspaceSmartPartActivated;

				// Selecting the new last page raises SelectedPageChanged, which raises
				// ActiveExperimentChanged and rebuilds the toolbar for the new experiment.
				this.xtbExperiments.SelectedTabPageIndex = this.xtbExperiments.TabPages.Count - 1;
			}
		}

		[SuppressMessage( "Microsoft.Reliability", "CA2000:Dispose objects before losing scope", Justification = "Disposable item assigned to other object." )]
		public void AddShortcutToWorkspaceMenu( string caption, string tabName )
		{
		}

		public void AddStartupWizardQuickStartLink( string text, Command command )
		{
			// The same quick-start link goes on both the embedded startup control and the wizard
			// dialog, so Initialize must have created the dialog first.
			this.startupDialogControl.AddQuickStartLink( text, command );			
			this.startupWizardDialog.AddStartupWizardQuickStartLink(text,command);			
		}

		/// <summary>
		/// The caption is used only as the button's tooltip; the button itself shows just the icon.
		/// </summary>
		public void AddToolBarItem( string caption, Bitmap icon, Command command )
		{
			BarButtonItem item = new BarButtonItem() { Glyph = icon };
			BarItem button = item;
			//Tip del boton en el toolbar
			SuperToolTip superTipItem = new SuperToolTip();
			ToolTipItem ituptipItem = new ToolTipItem();
			ituptipItem.Text = caption;
			superTipItem.Items.Add( ituptipItem );
			button.SuperTip = superTipItem;

			// Before load the button is only queued, and OnLoad adds it later without setting
			// BeginGroup.
			if( this.loaded )
			{
				this.barManager.Items.Add( button );
				this.mainToolBar.AddItem( button );
			}
			else
			{
				this.toolBarButtonsBeforeLoad.Add( item );
			}

			// Only after load does the button have a link on the toolbar, so Links[0] exists. The
			// first button after a clear starts a new group, and that group mark is where
			// ClearContextSensitiveToolBarItems later starts removing.
			if( this.isFirstItemAfterClearing && this.loaded )
			{
				button.Links[ 0 ].BeginGroup = true;
				this.isFirstItemAfterClearing = false;
			}

			command.AddInvoker( button, "ItemClick" );
			// After the invoker is attached, the status is set to Enabled and then back to its
			// earlier value, so the status is applied again now that the new button is attached.
			CommandStatus currentState = command.Status;
			command.Status = CommandStatus.Enabled;
			command.Status = currentState;
		}

		public void AddToolsMenuItem( string caption, Command command )
		{
			// The item is registered with the bar manager and appended to the Tools submenu, which
			// the designer leaves empty.
			BarButtonItem item = new BarButtonItem( this.barManager, caption );
			this.bsiTools.AddItem( item );
			command.AddInvoker( item, "ItemClick" );
		}

		public DimCategory AskUserAboutDyeMapping( string storedDyeId, IEnumerable<DimCategory> availableDyes )
		{
			// The dialog is modal over this form and disposed after it closes; the result is
			// whatever ChosenDye holds then.
			using( ChooseDyeMapping dyeMappingDialog = new ChooseDyeMapping( storedDyeId, availableDyes ) )
			{
				dyeMappingDialog.ShowDialog( this );
				return dyeMappingDialog.ChosenDye;
			}
		}

		public DialogResult AskUserYesNoCancel( string message, string caption )
		{
			// Passing the form's LookAndFeel gives the message box the same skin as the shell.
			return XtraMessageBox.Show(LookAndFeel, message, caption, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1 );
		}

		[SuppressMessage( "Microsoft.Reliability", "CA2000:Dispose objects before losing scope", Justification = "Disposable item assigned to other object." )]
		public void BuildRecentlyOpenedFilesMenu( string[] recentFiles )
		{
			// A null list leaves the menu as it is, while an empty array clears it. Click handlers
			// are removed from the old items before their links are cleared.
			if( recentFiles != null )
			{
				foreach( BarItemLink link in this.blcRecentFiles.ItemLinks )
				{
					link.Item.ItemClick -= this.RecentFileItemClick;
				}
				this.blcRecentFiles.ItemLinks.Clear();

				List<BarItem> recentFileItems = new List<BarItem>();
				foreach( string filePath in recentFiles )
				{
					// The caption is shortened to fit 250 pixels in the container's font, and the
					// full path stays in Tag for RecentFileItemClick.
					BarButtonItem item = new BarButtonItem() { Caption = Extensions.ShortPath( filePath, new Size( RecentFilePathTextMaxWidth, 0 ), this.blcRecentFiles.Font ), Tag = filePath };
					item.ItemClick += this.RecentFileItemClick;
					recentFileItems.Add( item );
				}

				this.blcRecentFiles.ItemLinks.AddRange( recentFileItems.ToArray() );
			}
		}

		public void ClearContextSensitiveToolBarItems()
		{
			// Finds the first link marked BeginGroup and removes it and every link after it. For
			// example, with 8 standard links and 3 added links starting at index 8, links 10, 9
			// and 8 are removed. With no group mark, clearFromIndex stays equal to Count and
			// nothing is removed.
			int clearFromIndex = this.mainToolBar.ItemLinks.Count;

			foreach( BarItemLink link in this.mainToolBar.ItemLinks )
			{
				if( link.BeginGroup )
				{
					clearFromIndex = this.mainToolBar.ItemLinks.IndexOf( link );
					break;
				}
			}

			if( clearFromIndex < this.mainToolBar.ItemLinks.Count )
			{
				// Removing from the end keeps the lower indices valid while the loop runs.
				for( int index = this.mainToolBar.ItemLinks.Count - 1; index >= clearFromIndex; index-- )
				{
					this.mainToolBar.ItemLinks.RemoveAt( index );
				}
			}
			// Set even when nothing was removed, so the next button added after load starts a new
			// group.
			this.isFirstItemAfterClearing = true;
		}

		public void CloseExperimentTab( string experimentId )
		{
			XtraTabPage page = null;

			// Finds the first page whose Tag text equals the id exactly. A page is removed only if
			// its first control is an XtraTabWorkspace, and its workspace handlers are removed
			// first.
			foreach( XtraTabPage tabPage in this.xtbExperiments.TabPages )
			{
				if( tabPage.Tag != null && tabPage.Tag.ToString() == experimentId )
				{
					page = tabPage;
					break;
				}
			}

			if( page != null && page.Controls.Count > 0 )
			{
				XtraTabWorkspace newExperimentWorkspace = page.Controls[ 0 ] as XtraTabWorkspace;

				if( newExperimentWorkspace != null )
				{
					newExperimentWorkspace.SelectedPageChanging -= this.NewExperimentWorkspaceSelectedPageChanging;
					newExperimentWorkspace.SelectedPageChanged -= this.ExperimentWorkspaceSelectedPageChanged;
					newExperimentWorkspace.SmartPartActivated -= this.NewExperimentWorkspaceSmartPartActivated;

					// Removing the page raises the tab collection change, which shows the startup
					// control again once the last experiment is gone.
					this.xtbExperiments.TabPages.Remove( page );
				}
			}
		}

		public string GetExperimentTabName( string experimentId )
		{
			// A null id throws; an id with no matching page returns null.
			if( experimentId == null ) throw new ArgumentNullException( "experimentId" );

			foreach( XtraTabPage tabPage in this.xtbExperiments.TabPages )
			{
				if( tabPage.Tag != null && tabPage.Tag.ToString() == experimentId )
				{
					return tabPage.Text;
				}
			}

			return null;
		}

		public void SelectExperimentTab( string experimentId )
		{
			foreach( XtraTabPage tabPage in this.xtbExperiments.TabPages )
			{
				// Case-sensitive ordinal match on a string Tag; the first match is selected, which
				// raises SelectedPageChanged.
				if( tabPage.Tag != null
					&& tabPage.Tag is string
				    && string.Compare( tabPage.Tag as string, experimentId, StringComparison.Ordinal ) == 0 )
				{
					this.xtbExperiments.SelectedTabPage = tabPage;
					break;
				}
			}
		}

		private void FocusExperimentsTabControl()
		{
			// CanFocus is false while the control is hidden or disabled, for example when no
			// experiment is open, so Focus is only called when it can succeed.
			if ( this.xtbExperiments.CanFocus )
			{
				this.xtbExperiments.Focus();
			}
		}

		public void ShowDefaultCursor()
		{
			// Hourglass.Enabled is a static switch, so this changes the cursor for the whole
			// application and not only for this form.
			Hourglass.Enabled = false;
		}

		public DialogResult ShowOpenFileDialog( string filter, ref string fileName, string initialDirectory = null )
		{
			// The file name is cleared every time, so an earlier choice is not filled in. With no
			// initial directory given, GetInitialDirectory is used and may warn the user about a
			// missing folder.
			this.openFileDialog.Filter = filter;
			this.openFileDialog.FileName = string.Empty;

			if ( initialDirectory != null )
			{
				this.openFileDialog.InitialDirectory = initialDirectory;
			}
			else
			{
				this.openFileDialog.InitialDirectory = this.GetInitialDirectory();
			}

			DialogResult result = this.openFileDialog.ShowDialog();

			// fileName is only written on OK; on cancel the caller's value is left as it was.
			if( result == DialogResult.OK )
			{
				fileName = this.openFileDialog.FileName;

				// With RememberLastDirectory on, the folder of the chosen file is saved right
				// away, so the next open or save dialog starts there.
				if( Telvimex.LC120.Infrastructure.Shell.Properties.Settings.Default.RememberLastDirectory )
				{
					string directory = LC_Path.GetDirectoryName( this.openFileDialog.FileName );
					Telvimex.LC120.Infrastructure.Shell.Properties.Settings.Default.LastDirectory = directory;
					Telvimex.LC120.Infrastructure.Shell.Properties.Settings.Default.Save();
				}
			}
			else
			{
				LC120ShellForm.log.Debug( "Open file dialog canceled by the user." );
			}
			return result;
		}

		public DialogResult ShowPreferencesDialog()
		{
			return presenter.ShowPreferencesDialog();
		}

		[SuppressMessage( "Microsoft.Globalization", "CA1303:Do not pass literals as localized parameters", MessageId = "System.Windows.Forms.FileDialog.set_Filter(System.String)", Justification = "Filter stored as constant." )]
		public string ShowSaveFileDialog( string fileName, string filter )
		{
			// Returns an empty string when the user cancels. On OK the name has already passed
			// SaveFileDialogFileOk, since that handler keeps the dialog open until the name is
			// accepted.
			string fullName = string.Empty;

			this.saveFileDialog.Filter = filter;
			this.saveFileDialog.FileName = fileName;
			this.saveFileDialog.InitialDirectory = this.GetInitialDirectory();

			if( this.saveFileDialog.ShowDialog() == DialogResult.OK )
			{
				fullName = this.saveFileDialog.FileName;

				if( Telvimex.LC120.Infrastructure.Shell.Properties.Settings.Default.RememberLastDirectory )
				{
					string directory = LC_Path.GetDirectoryName( this.saveFileDialog.FileName );
					Telvimex.LC120.Infrastructure.Shell.Properties.Settings.Default.LastDirectory = directory;
					Telvimex.LC120.Infrastructure.Shell.Properties.Settings.Default.Save();
				}
			}

			return fullName;
		}

		public void ShowWaitCursor()
		{
			Hourglass.Enabled = true;
		}

		public void UpdateExperimentTabName( string experimentId, string tabName, string experimentFilePath )
		{
			foreach( XtraTabPage tabPage in this.xtbExperiments.TabPages )
			{
				// Unlike the other lookups by id, this one ignores case and updates every matching
				// page instead of stopping at the first.
				if( tabPage.Tag != null
					&& tabPage.Tag is string
				    && string.Compare( tabPage.Tag as string, experimentId, StringComparison.OrdinalIgnoreCase ) == 0 )
				{
					tabPage.Text = tabName;
					tabPage.Tooltip = experimentFilePath;
				}
			}
		}

		#endregion ILC120ShellForm Members

		/// <summary>
		/// CreateNew has CompositeUI build a new presenter and inject it here. A null value is
		/// ignored, and the setter links the presenter back to this view through its View property.
		/// </summary>
		[CreateNew]
		public LC120ShellFormPresenter Presenter
		{
			get { return this.presenter; }
			set
			{
				if( value != null )
				{
					this.presenter = value;
					this.presenter.View = this;
				}
			}
		}

		protected override void Dispose( bool disposing )
		{
			// The presenter is disposed together with the designer components, so the form owns
			// the presenter's lifetime.
			if( disposing )
			{
				if( presenter != null )
					presenter.Dispose();
				
				if( components != null )
					components.Dispose();
			}
			base.Dispose( disposing );
		}
	}
}
