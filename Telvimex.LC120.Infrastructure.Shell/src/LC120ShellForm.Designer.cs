namespace Telvimex.LC120.Infrastructure.Shell
{
	partial class LC120ShellForm
	{
		private System.ComponentModel.IContainer components;
		private DevExpress.XtraTab.XtraTabControl xtbExperiments;
		private Telvimex.DMCore.CUI.CUIStyleProvider cuiStyleProvider;
		private DevExpress.XtraBars.BarManager barManager;
		private DevExpress.XtraBars.Bar mainToolBar;
		private DevExpress.XtraBars.Bar mainMenuBar;
		private DevExpress.XtraBars.BarSubItem bsiFile;
		private DevExpress.XtraBars.BarButtonItem bbiOpen;
		private DevExpress.XtraBars.BarButtonItem bbiSave;
		private DevExpress.XtraBars.BarDockControl barDockControlTop;
		private DevExpress.XtraBars.BarDockControl barDockControlBottom;
		private DevExpress.XtraBars.BarDockControl barDockControlLeft;
		private DevExpress.XtraBars.BarDockControl barDockControlRight;
		private DevExpress.XtraBars.BarButtonItem bbiSaveAs;
		private DevExpress.XtraBars.BarButtonItem bbiExit;
		private DevExpress.XtraBars.BarSubItem bsiTools;
		private DevExpress.XtraBars.BarSubItem bsiWindow;
		private DevExpress.XtraBars.BarSubItem bsiHelp;
		private DevExpress.XtraBars.BarAndDockingController barAndDockingController1;
		private DevExpress.XtraBars.BarSubItem barSubItem2;
		private DevExpress.XtraBars.BarButtonItem bbiNewExperiment;
		private DevExpress.XtraBars.BarButtonItem bbiNewFromExisting;
		private DevExpress.XtraBars.BarButtonItem bbiExperimentFromTemplate;
		private DevExpress.XtraBars.BarLinkContainerItem blcRecentFiles;
		private DevExpress.XtraBars.BarButtonItem bbiAbout;
		private DevExpress.XtraBars.BarButtonItem bbiClose;
		private DevExpress.XtraBars.BarSubItem bsiRecentFiles;
		private DevExpress.XtraEditors.PictureEdit pictureEdit1;
		private DevExpress.XtraBars.BarButtonItem bbOpen;
		private DevExpress.XtraBars.BarButtonItem bbSave;
		private DevExpress.XtraBars.BarButtonItem bbOpenFromExisting;
		private DevExpress.XtraBars.BarButtonItem bbNewExperiment;
		private Telvimex.LC120.ControlKit.LcPanel panel1;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel;
		private Telvimex.LC120.Infrastructure.Shell.Controls.StartupDialogControl startupDialogControl;
		private DevExpress.XtraBars.BarButtonItem bbiContextCloseExperiment;
		private DevExpress.XtraBars.PopupMenu pmExperiment;
		private DevExpress.XtraBars.BarButtonItem bbiExperimentProperties;
		private DevExpress.XtraBars.BarButtonItem bbiBatchExport;
		private DevExpress.XtraBars.BarButtonItem bbiShowStartupWizard;
		private DevExpress.XtraBars.BarButtonItem bbiInstrumentManager;
		private DevExpress.XtraBars.BarSubItem barSubItem1;
		private DevExpress.XtraBars.BarButtonItem bbiPreferences;
		private DevExpress.XtraBars.BarButtonItem bbiOperatorsGuide;
		private DevExpress.XtraBars.BarButtonItem barButtonItem3;
		private System.Windows.Forms.OpenFileDialog openFileDialog;
		private System.Windows.Forms.SaveFileDialog saveFileDialog;
		private DevExpress.XtraBars.BarButtonItem bbClose;
		private DevExpress.XtraBars.BarButtonItem bbProperties;
		private DevExpress.XtraBars.BarButtonItem bbShowStartupWizard;
		private DevExpress.XtraBars.BarButtonItem bbiAutomatedExport;
		private DevExpress.XtraBars.BarButtonItem bbAutomatedExport;

		#region Windows Form Designer generated code

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager( typeof( LC120ShellForm ) );
			Telvimex.DMCore.CUI.CUIColorScheme cuiColorScheme1 = new Telvimex.DMCore.CUI.CUIColorScheme();
			Telvimex.DMCore.CUI.CUIColorScheme cuiColorScheme2 = new Telvimex.DMCore.CUI.CUIColorScheme();
			Telvimex.DMCore.CUI.CUIColorScheme cuiColorScheme3 = new Telvimex.DMCore.CUI.CUIColorScheme();
			Telvimex.DMCore.CUI.CUIColorScheme cuiColorScheme4 = new Telvimex.DMCore.CUI.CUIColorScheme();
			Telvimex.DMCore.CUI.CUIColorScheme cuiColorScheme5 = new Telvimex.DMCore.CUI.CUIColorScheme();
			Telvimex.DMCore.CUI.CUIColorScheme cuiColorScheme6 = new Telvimex.DMCore.CUI.CUIColorScheme();
			Telvimex.DMCore.CUI.CUIColorScheme cuiColorScheme7 = new Telvimex.DMCore.CUI.CUIColorScheme();
			Telvimex.DMCore.CUI.CUIColorScheme cuiColorScheme8 = new Telvimex.DMCore.CUI.CUIColorScheme();
			Telvimex.DMCore.CUI.CUIColorScheme cuiColorScheme9 = new Telvimex.DMCore.CUI.CUIColorScheme();
			DevExpress.Utils.SuperToolTip superToolTip1 = new DevExpress.Utils.SuperToolTip();
			DevExpress.Utils.ToolTipItem toolTipItem1 = new DevExpress.Utils.ToolTipItem();
			DevExpress.Utils.SuperToolTip superToolTip2 = new DevExpress.Utils.SuperToolTip();
			DevExpress.Utils.ToolTipItem toolTipItem2 = new DevExpress.Utils.ToolTipItem();
			DevExpress.Utils.SuperToolTip superToolTip3 = new DevExpress.Utils.SuperToolTip();
			DevExpress.Utils.ToolTipItem toolTipItem3 = new DevExpress.Utils.ToolTipItem();
			DevExpress.Utils.SuperToolTip superToolTip4 = new DevExpress.Utils.SuperToolTip();
			DevExpress.Utils.ToolTipItem toolTipItem4 = new DevExpress.Utils.ToolTipItem();
			DevExpress.Utils.SuperToolTip superToolTip5 = new DevExpress.Utils.SuperToolTip();
			DevExpress.Utils.ToolTipItem toolTipItem5 = new DevExpress.Utils.ToolTipItem();
			DevExpress.Utils.SuperToolTip superToolTip6 = new DevExpress.Utils.SuperToolTip();
			DevExpress.Utils.ToolTipItem toolTipItem6 = new DevExpress.Utils.ToolTipItem();
			DevExpress.Utils.SuperToolTip superToolTip7 = new DevExpress.Utils.SuperToolTip();
			DevExpress.Utils.ToolTipItem toolTipItem7 = new DevExpress.Utils.ToolTipItem();
			DevExpress.Utils.SuperToolTip superToolTip8 = new DevExpress.Utils.SuperToolTip();
			DevExpress.Utils.ToolTipItem toolTipItem8 = new DevExpress.Utils.ToolTipItem();
			Telvimex.DMCore.CUI.CUIColorScheme cuiColorScheme10 = new Telvimex.DMCore.CUI.CUIColorScheme();
			this.xtbExperiments = new DevExpress.XtraTab.XtraTabControl();
			this.cuiStyleProvider = new Telvimex.DMCore.CUI.CUIStyleProvider();
			this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
			this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
			this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
			this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
			this.pictureEdit1 = new DevExpress.XtraEditors.PictureEdit();
			this.panel1 = new Telvimex.LC120.ControlKit.LcPanel();
			this.tableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
			this.startupDialogControl = new Telvimex.LC120.Infrastructure.Shell.Controls.StartupDialogControl();
			this.barManager = new DevExpress.XtraBars.BarManager( this.components );
			this.mainToolBar = new DevExpress.XtraBars.Bar();
			this.bbNewExperiment = new DevExpress.XtraBars.BarButtonItem();
			this.bbOpenFromExisting = new DevExpress.XtraBars.BarButtonItem();
			this.bbOpen = new DevExpress.XtraBars.BarButtonItem();
			this.bbSave = new DevExpress.XtraBars.BarButtonItem();
			this.bbClose = new DevExpress.XtraBars.BarButtonItem();
			this.bbProperties = new DevExpress.XtraBars.BarButtonItem();
			this.bbAutomatedExport = new DevExpress.XtraBars.BarButtonItem();
			this.bbShowStartupWizard = new DevExpress.XtraBars.BarButtonItem();
			this.mainMenuBar = new DevExpress.XtraBars.Bar();
			this.bsiFile = new DevExpress.XtraBars.BarSubItem();
			this.barSubItem2 = new DevExpress.XtraBars.BarSubItem();
			this.bbiNewExperiment = new DevExpress.XtraBars.BarButtonItem();
			this.bbiNewFromExisting = new DevExpress.XtraBars.BarButtonItem();
			this.bbiExperimentFromTemplate = new DevExpress.XtraBars.BarButtonItem();
			this.bbiOpen = new DevExpress.XtraBars.BarButtonItem();
			this.bbiClose = new DevExpress.XtraBars.BarButtonItem();
			this.bsiRecentFiles = new DevExpress.XtraBars.BarSubItem();
			this.blcRecentFiles = new DevExpress.XtraBars.BarLinkContainerItem();
			this.bbiSave = new DevExpress.XtraBars.BarButtonItem();
			this.bbiSaveAs = new DevExpress.XtraBars.BarButtonItem();
			this.bbiAutomatedExport = new DevExpress.XtraBars.BarButtonItem();
			this.bbiExperimentProperties = new DevExpress.XtraBars.BarButtonItem();
			this.bbiExit = new DevExpress.XtraBars.BarButtonItem();
			this.bsiTools = new DevExpress.XtraBars.BarSubItem();
			this.barSubItem1 = new DevExpress.XtraBars.BarSubItem();
			this.bbiPreferences = new DevExpress.XtraBars.BarButtonItem();
			this.bsiWindow = new DevExpress.XtraBars.BarSubItem();
			this.bbiShowStartupWizard = new DevExpress.XtraBars.BarButtonItem();
			this.bsiHelp = new DevExpress.XtraBars.BarSubItem();
			this.bbiOperatorsGuide = new DevExpress.XtraBars.BarButtonItem();
			this.bbiAbout = new DevExpress.XtraBars.BarButtonItem();
			this.barAndDockingController1 = new DevExpress.XtraBars.BarAndDockingController( this.components );
			this.bbiContextCloseExperiment = new DevExpress.XtraBars.BarButtonItem();
			this.bbiBatchExport = new DevExpress.XtraBars.BarButtonItem();
			this.bbiInstrumentManager = new DevExpress.XtraBars.BarButtonItem();
			this.barButtonItem3 = new DevExpress.XtraBars.BarButtonItem();
			this.pmExperiment = new DevExpress.XtraBars.PopupMenu( this.components );
			this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
			this.saveFileDialog = new System.Windows.Forms.SaveFileDialog();
			( (System.ComponentModel.ISupportInitialize)( this.xtbExperiments ) ).BeginInit();
			( (System.ComponentModel.ISupportInitialize)( this.pictureEdit1.Properties ) ).BeginInit();
			( (System.ComponentModel.ISupportInitialize)( this.panel1 ) ).BeginInit();
			this.tableLayoutPanel.SuspendLayout();
			( (System.ComponentModel.ISupportInitialize)( this.barManager ) ).BeginInit();
			( (System.ComponentModel.ISupportInitialize)( this.barAndDockingController1 ) ).BeginInit();
			( (System.ComponentModel.ISupportInitialize)( this.pmExperiment ) ).BeginInit();
			this.SuspendLayout();
			// 
			// xtbExperiments
			// 
			this.xtbExperiments.AllowDrop = true;
			this.xtbExperiments.Appearance.BackColor = System.Drawing.Color.FromArgb( 195, 213, 233 );
			this.xtbExperiments.Appearance.ForeColor = System.Drawing.Color.FromArgb( 0, 0, 0 );
			this.xtbExperiments.Appearance.Options.UseBackColor = true;
			this.xtbExperiments.Appearance.Options.UseForeColor = true;
			this.xtbExperiments.AppearancePage.Header.Font = new System.Drawing.Font( "Arial", 11F );
			this.xtbExperiments.AppearancePage.Header.Options.UseFont = true;
			resources.ApplyResources( this.xtbExperiments, "xtbExperiments" );
			cuiColorScheme1.Config = "Control.ActiveTab";
			this.cuiStyleProvider.SetCUIColorScheme( this.xtbExperiments, cuiColorScheme1 );
			this.xtbExperiments.LookAndFeel.SkinName = "CUI 30";
			this.xtbExperiments.LookAndFeel.UseDefaultLookAndFeel = false;
			this.xtbExperiments.Name = "xtbExperiments";
			this.xtbExperiments.SelectedPageChanged += new DevExpress.XtraTab.TabPageChangedEventHandler( this.XtbExperimentsSelectedPageChanged );
			this.xtbExperiments.MouseUp += new System.Windows.Forms.MouseEventHandler( this.XtbExperimentsMouseUp );
			// 
			// barDockControlTop
			// 
			this.barDockControlTop.Appearance.BackColor = System.Drawing.Color.White;
			this.barDockControlTop.Appearance.Options.UseBackColor = true;
			this.cuiStyleProvider.SetCUIColorScheme( this.barDockControlTop, cuiColorScheme2 );
			resources.ApplyResources( this.barDockControlTop, "barDockControlTop" );
			// 
			// barDockControlBottom
			// 
			this.cuiStyleProvider.SetCUIColorScheme( this.barDockControlBottom, cuiColorScheme3 );
			resources.ApplyResources( this.barDockControlBottom, "barDockControlBottom" );
			// 
			// barDockControlLeft
			// 
			this.cuiStyleProvider.SetCUIColorScheme( this.barDockControlLeft, cuiColorScheme4 );
			resources.ApplyResources( this.barDockControlLeft, "barDockControlLeft" );
			// 
			// barDockControlRight
			// 
			this.cuiStyleProvider.SetCUIColorScheme( this.barDockControlRight, cuiColorScheme5 );
			resources.ApplyResources( this.barDockControlRight, "barDockControlRight" );
			// 
			// pictureEdit1
			// 
			resources.ApplyResources( this.pictureEdit1, "pictureEdit1" );
			this.cuiStyleProvider.SetCUIColorScheme( this.pictureEdit1, cuiColorScheme6 );
			this.pictureEdit1.EditValue = global::Telvimex.LC120.Infrastructure.Shell.Properties.Resources.telvimex_logo_main;
			this.pictureEdit1.Name = "pictureEdit1";
			this.pictureEdit1.Properties.AllowFocused = false;
			this.pictureEdit1.Properties.Appearance.BackColor = System.Drawing.Color.FromArgb( 252, 252, 252 );
			this.pictureEdit1.Properties.Appearance.Options.UseBackColor = true;
			this.pictureEdit1.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this.pictureEdit1.Properties.ReadOnly = true;
			this.pictureEdit1.Properties.ShowMenu = false;
			// 
			// panel1
			// 
			resources.ApplyResources( this.panel1, "panel1" );
			this.panel1.Appearance.BackColor = System.Drawing.Color.FromArgb( 252, 252, 252 );
			this.panel1.Appearance.Options.UseBackColor = true;
			this.cuiStyleProvider.SetCUIColorScheme( this.panel1, cuiColorScheme7 );
			this.panel1.Name = "panel1";
			// 
			// tableLayoutPanel
			// 
			resources.ApplyResources( this.tableLayoutPanel, "tableLayoutPanel" );
			this.tableLayoutPanel.Controls.Add( this.startupDialogControl, 0, 0 );
			this.cuiStyleProvider.SetCUIColorScheme( this.tableLayoutPanel, cuiColorScheme8 );
			this.tableLayoutPanel.Name = "tableLayoutPanel";
			// 
			// startupDialogControl
			// 
			resources.ApplyResources( this.startupDialogControl, "startupDialogControl" );
			this.startupDialogControl.BackColor = System.Drawing.Color.White;
			this.startupDialogControl.CommandExecuted = null;
			this.cuiStyleProvider.SetCUIColorScheme( this.startupDialogControl, cuiColorScheme9 );
			this.startupDialogControl.Name = "startupDialogControl";
			this.startupDialogControl.ParentWorkItem = null;
			this.startupDialogControl.ShellPresenter = null;
			// 
			// barManager
			// 
			this.barManager.AllowCustomization = false;
			this.barManager.AllowMoveBarOnToolbar = false;
			this.barManager.AllowQuickCustomization = false;
			this.barManager.AllowShowToolbarsPopup = false;
			this.barManager.Bars.AddRange( new DevExpress.XtraBars.Bar[] {
				this.mainToolBar,
				this.mainMenuBar} );
			this.barManager.Controller = this.barAndDockingController1;
			this.barManager.DockControls.Add( this.barDockControlTop );
			this.barManager.DockControls.Add( this.barDockControlBottom );
			this.barManager.DockControls.Add( this.barDockControlLeft );
			this.barManager.DockControls.Add( this.barDockControlRight );
			this.barManager.Form = this;
			this.barManager.Items.AddRange( new DevExpress.XtraBars.BarItem[] {
				this.bsiFile,
				this.bbiOpen,
				this.bbiSave,
				this.bbiSaveAs,
				this.bbiExit,
				this.bsiTools,
				this.bsiWindow,
				this.bsiHelp,
				this.barSubItem2,
				this.bbiNewExperiment,
				this.bbiNewFromExisting,
				this.bbiExperimentFromTemplate,
				this.blcRecentFiles,
				this.bbiAbout,
				this.bbiClose,
				this.bsiRecentFiles,
				this.bbOpen,
				this.bbSave,
				this.bbOpenFromExisting,
				this.bbNewExperiment,
				this.bbiContextCloseExperiment,
				this.bbiExperimentProperties,
				this.bbiBatchExport,
				this.bbiShowStartupWizard,
				this.bbiInstrumentManager,
				this.barSubItem1,
				this.bbiPreferences,
				this.bbiOperatorsGuide,
				this.barButtonItem3,
				this.bbClose,
				this.bbProperties,
				this.bbShowStartupWizard,
				this.bbiAutomatedExport,
				this.bbAutomatedExport} );
			this.barManager.MainMenu = this.mainMenuBar;
			this.barManager.MaxItemId = 65;
			this.barManager.HighlightedLinkChanged += new DevExpress.XtraBars.HighlightedLinkChangedEventHandler( this.BarManagerHighlightedLinkChanged );
			// 
			// mainToolBar
			// 
			this.mainToolBar.Appearance.BackColor = System.Drawing.Color.FromArgb( 252, 252, 252 );
			this.mainToolBar.Appearance.ForeColor = System.Drawing.Color.FromArgb( 47, 73, 111 );
			this.mainToolBar.Appearance.Options.UseBackColor = true;
			this.mainToolBar.Appearance.Options.UseForeColor = true;
			this.mainToolBar.BarName = "Tools";
			this.mainToolBar.DockCol = 0;
			this.mainToolBar.DockRow = 1;
			this.mainToolBar.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
			this.mainToolBar.LinksPersistInfo.AddRange( new DevExpress.XtraBars.LinkPersistInfo[] {
				new DevExpress.XtraBars.LinkPersistInfo( this.bbNewExperiment ),
				new DevExpress.XtraBars.LinkPersistInfo( this.bbOpenFromExisting ),
				new DevExpress.XtraBars.LinkPersistInfo( this.bbOpen ),
				new DevExpress.XtraBars.LinkPersistInfo( this.bbSave ),
				new DevExpress.XtraBars.LinkPersistInfo( this.bbClose ),
				new DevExpress.XtraBars.LinkPersistInfo( this.bbProperties ),
				new DevExpress.XtraBars.LinkPersistInfo( this.bbAutomatedExport ),
				new DevExpress.XtraBars.LinkPersistInfo( this.bbShowStartupWizard )} );
			this.mainToolBar.OptionsBar.AllowQuickCustomization = false;
			this.mainToolBar.OptionsBar.DrawDragBorder = false;
			this.mainToolBar.OptionsBar.UseWholeRow = true;
			resources.ApplyResources( this.mainToolBar, "mainToolBar" );
			// 
			// bbNewExperiment
			// 
			resources.ApplyResources( this.bbNewExperiment, "bbNewExperiment" );
			this.bbNewExperiment.Glyph = global::Telvimex.LC120.Infrastructure.Shell.Properties.Resources.Experiment_Add;
			this.bbNewExperiment.Id = 43;
			this.bbNewExperiment.Name = "bbNewExperiment";
			resources.ApplyResources( toolTipItem1, "toolTipItem1" );
			superToolTip1.Items.Add( toolTipItem1 );
			this.bbNewExperiment.SuperTip = superToolTip1;
			// 
			// bbOpenFromExisting
			// 
			resources.ApplyResources( this.bbOpenFromExisting, "bbOpenFromExisting" );
			this.bbOpenFromExisting.Glyph = global::Telvimex.LC120.Infrastructure.Shell.Properties.Resources.CopyFromExisting_manuell;
			this.bbOpenFromExisting.Id = 42;
			this.bbOpenFromExisting.Name = "bbOpenFromExisting";
			resources.ApplyResources( toolTipItem2, "toolTipItem2" );
			superToolTip2.Items.Add( toolTipItem2 );
			this.bbOpenFromExisting.SuperTip = superToolTip2;
			// 
			// bbOpen
			// 
			resources.ApplyResources( this.bbOpen, "bbOpen" );
			this.bbOpen.Glyph = global::Telvimex.LC120.Infrastructure.Shell.Properties.Resources.Open_manuell;
			this.bbOpen.Id = 40;
			this.bbOpen.Name = "bbOpen";
			resources.ApplyResources( toolTipItem3, "toolTipItem3" );
			superToolTip3.Items.Add( toolTipItem3 );
			this.bbOpen.SuperTip = superToolTip3;
			// 
			// bbSave
			// 
			resources.ApplyResources( this.bbSave, "bbSave" );
			this.bbSave.Glyph = global::Telvimex.LC120.Infrastructure.Shell.Properties.Resources.Save_manuell;
			this.bbSave.Id = 41;
			this.bbSave.Name = "bbSave";
			resources.ApplyResources( toolTipItem4, "toolTipItem4" );
			superToolTip4.Items.Add( toolTipItem4 );
			this.bbSave.SuperTip = superToolTip4;
			// 
			// bbClose
			// 
			resources.ApplyResources( this.bbClose, "bbClose" );
			this.bbClose.Glyph = global::Telvimex.LC120.Infrastructure.Shell.Properties.Resources.Experiment_Delete;
			this.bbClose.Id = 60;
			this.bbClose.Name = "bbClose";
			resources.ApplyResources( toolTipItem5, "toolTipItem5" );
			superToolTip5.Items.Add( toolTipItem5 );
			this.bbClose.SuperTip = superToolTip5;
			// 
			// bbProperties
			// 
			resources.ApplyResources( this.bbProperties, "bbProperties" );
			this.bbProperties.Glyph = global::Telvimex.LC120.Infrastructure.Shell.Properties.Resources.Experiment_Info;
			this.bbProperties.Id = 61;
			this.bbProperties.Name = "bbProperties";
			resources.ApplyResources( toolTipItem6, "toolTipItem6" );
			superToolTip6.Items.Add( toolTipItem6 );
			this.bbProperties.SuperTip = superToolTip6;
			// 
			// bbAutomatedExport
			// 
			this.bbAutomatedExport.Glyph = global::Telvimex.LC120.Infrastructure.Shell.Properties.Resources.AutomatedExportPicture;
			this.bbAutomatedExport.Id = 64;
			this.bbAutomatedExport.Name = "bbAutomatedExport";
			resources.ApplyResources( toolTipItem7, "toolTipItem7" );
			superToolTip7.Items.Add( toolTipItem7 );
			this.bbAutomatedExport.SuperTip = superToolTip7;
			// 
			// bbShowStartupWizard
			// 
			resources.ApplyResources( this.bbShowStartupWizard, "bbShowStartupWizard" );
			this.bbShowStartupWizard.Glyph = global::Telvimex.LC120.Infrastructure.Shell.Properties.Resources.Startup_Wizard;
			this.bbShowStartupWizard.Id = 62;
			this.bbShowStartupWizard.Name = "bbShowStartupWizard";
			resources.ApplyResources( toolTipItem8, "toolTipItem8" );
			superToolTip8.Items.Add( toolTipItem8 );
			this.bbShowStartupWizard.SuperTip = superToolTip8;
			// 
			// mainMenuBar
			// 
			this.mainMenuBar.Appearance.BackColor = System.Drawing.Color.FromArgb( 252, 252, 252 );
			this.mainMenuBar.Appearance.Options.UseBackColor = true;
			this.mainMenuBar.BarName = "Main menu";
			this.mainMenuBar.DockCol = 0;
			this.mainMenuBar.DockRow = 0;
			this.mainMenuBar.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
			this.mainMenuBar.LinksPersistInfo.AddRange( new DevExpress.XtraBars.LinkPersistInfo[] {
				new DevExpress.XtraBars.LinkPersistInfo( this.bsiFile, true ),
				new DevExpress.XtraBars.LinkPersistInfo( this.bsiTools ),
				new DevExpress.XtraBars.LinkPersistInfo( this.barSubItem1 ),
				new DevExpress.XtraBars.LinkPersistInfo( this.bsiWindow ),
				new DevExpress.XtraBars.LinkPersistInfo( this.bsiHelp )} );
			this.mainMenuBar.OptionsBar.AllowQuickCustomization = false;
			this.mainMenuBar.OptionsBar.DrawDragBorder = false;
			this.mainMenuBar.OptionsBar.UseWholeRow = true;
			resources.ApplyResources( this.mainMenuBar, "mainMenuBar" );
			// 
			// bsiFile
			// 
			this.bsiFile.Appearance.BackColor = System.Drawing.Color.White;
			this.bsiFile.Appearance.Options.UseBackColor = true;
			resources.ApplyResources( this.bsiFile, "bsiFile" );
			this.bsiFile.Id = 0;
			this.bsiFile.LinksPersistInfo.AddRange( new DevExpress.XtraBars.LinkPersistInfo[] {
				new DevExpress.XtraBars.LinkPersistInfo( this.barSubItem2 ),
				new DevExpress.XtraBars.LinkPersistInfo( this.bbiOpen ),
				new DevExpress.XtraBars.LinkPersistInfo( this.bbiClose, true ),
				new DevExpress.XtraBars.LinkPersistInfo( this.bsiRecentFiles, true ),
				new DevExpress.XtraBars.LinkPersistInfo( this.bbiSave, true ),
				new DevExpress.XtraBars.LinkPersistInfo( this.bbiSaveAs ),
				new DevExpress.XtraBars.LinkPersistInfo( this.bbiAutomatedExport, true ),
				new DevExpress.XtraBars.LinkPersistInfo( this.bbiExperimentProperties, true ),
				new DevExpress.XtraBars.LinkPersistInfo( this.bbiExit, true )} );
			this.bsiFile.Name = "bsiFile";
			// 
			// barSubItem2
			// 
			resources.ApplyResources( this.barSubItem2, "barSubItem2" );
			this.barSubItem2.Id = 20;
			this.barSubItem2.LinksPersistInfo.AddRange( new DevExpress.XtraBars.LinkPersistInfo[] {
				new DevExpress.XtraBars.LinkPersistInfo( this.bbiNewExperiment ),
				new DevExpress.XtraBars.LinkPersistInfo( this.bbiNewFromExisting ),
				new DevExpress.XtraBars.LinkPersistInfo( this.bbiExperimentFromTemplate )} );
			this.barSubItem2.Name = "barSubItem2";
			// 
			// bbiNewExperiment
			// 
			resources.ApplyResources( this.bbiNewExperiment, "bbiNewExperiment" );
			this.bbiNewExperiment.Id = 21;
			this.bbiNewExperiment.Name = "bbiNewExperiment";
			// 
			// bbiNewFromExisting
			// 
			resources.ApplyResources( this.bbiNewFromExisting, "bbiNewFromExisting" );
			this.bbiNewFromExisting.Id = 22;
			this.bbiNewFromExisting.Name = "bbiNewFromExisting";
			// 
			// bbiExperimentFromTemplate
			// 
			resources.ApplyResources( this.bbiExperimentFromTemplate, "bbiExperimentFromTemplate" );
			this.bbiExperimentFromTemplate.Id = 23;
			this.bbiExperimentFromTemplate.Name = "bbiExperimentFromTemplate";
			// 
			// bbiOpen
			// 
			resources.ApplyResources( this.bbiOpen, "bbiOpen" );
			this.bbiOpen.Id = 1;
			this.bbiOpen.Name = "bbiOpen";
			// 
			// bbiClose
			// 
			this.bbiClose.Appearance.BackColor = System.Drawing.Color.White;
			this.bbiClose.Appearance.Options.UseBackColor = true;
			resources.ApplyResources( this.bbiClose, "bbiClose" );
			this.bbiClose.Id = 38;
			this.bbiClose.Name = "bbiClose";
			// 
			// bsiRecentFiles
			// 
			resources.ApplyResources( this.bsiRecentFiles, "bsiRecentFiles" );
			this.bsiRecentFiles.Id = 39;
			this.bsiRecentFiles.LinksPersistInfo.AddRange( new DevExpress.XtraBars.LinkPersistInfo[] {
				new DevExpress.XtraBars.LinkPersistInfo( this.blcRecentFiles )} );
			this.bsiRecentFiles.Name = "bsiRecentFiles";
			this.bsiRecentFiles.GetItemData += new System.EventHandler( this.RecentFilesGetItemData );
			// 
			// blcRecentFiles
			// 
			resources.ApplyResources( this.blcRecentFiles, "blcRecentFiles" );
			this.blcRecentFiles.Id = 27;
			this.blcRecentFiles.Name = "blcRecentFiles";
			// 
			// bbiSave
			// 
			resources.ApplyResources( this.bbiSave, "bbiSave" );
			this.bbiSave.Id = 4;
			this.bbiSave.Name = "bbiSave";
			// 
			// bbiSaveAs
			// 
			resources.ApplyResources( this.bbiSaveAs, "bbiSaveAs" );
			this.bbiSaveAs.Id = 5;
			this.bbiSaveAs.Name = "bbiSaveAs";
			// 
			// bbiAutomatedExport
			// 
			resources.ApplyResources( this.bbiAutomatedExport, "bbiAutomatedExport" );
			this.bbiAutomatedExport.Id = 63;
			this.bbiAutomatedExport.Name = "bbiAutomatedExport";
			// 
			// bbiExperimentProperties
			// 
			resources.ApplyResources( this.bbiExperimentProperties, "bbiExperimentProperties" );
			this.bbiExperimentProperties.Id = 51;
			this.bbiExperimentProperties.Name = "bbiExperimentProperties";
			// 
			// bbiExit
			// 
			resources.ApplyResources( this.bbiExit, "bbiExit" );
			this.bbiExit.Id = 8;
			this.bbiExit.Name = "bbiExit";
			// 
			// bsiTools
			// 
			resources.ApplyResources( this.bsiTools, "bsiTools" );
			this.bsiTools.Id = 16;
			this.bsiTools.Name = "bsiTools";
			// 
			// barSubItem1
			// 
			resources.ApplyResources( this.barSubItem1, "barSubItem1" );
			this.barSubItem1.Id = 56;
			this.barSubItem1.LinksPersistInfo.AddRange( new DevExpress.XtraBars.LinkPersistInfo[] {
				new DevExpress.XtraBars.LinkPersistInfo( this.bbiPreferences )} );
			this.barSubItem1.Name = "barSubItem1";
			// 
			// bbiPreferences
			// 
			resources.ApplyResources( this.bbiPreferences, "bbiPreferences" );
			this.bbiPreferences.Id = 57;
			this.bbiPreferences.Name = "bbiPreferences";
			// 
			// bsiWindow
			// 
			resources.ApplyResources( this.bsiWindow, "bsiWindow" );
			this.bsiWindow.Id = 17;
			this.bsiWindow.LinksPersistInfo.AddRange( new DevExpress.XtraBars.LinkPersistInfo[] {
				new DevExpress.XtraBars.LinkPersistInfo( this.bbiShowStartupWizard )} );
			this.bsiWindow.Name = "bsiWindow";
			// 
			// bbiShowStartupWizard
			// 
			resources.ApplyResources( this.bbiShowStartupWizard, "bbiShowStartupWizard" );
			this.bbiShowStartupWizard.Id = 53;
			this.bbiShowStartupWizard.Name = "bbiShowStartupWizard";
			// 
			// bsiHelp
			// 
			resources.ApplyResources( this.bsiHelp, "bsiHelp" );
			this.bsiHelp.Id = 18;
			this.bsiHelp.LinksPersistInfo.AddRange( new DevExpress.XtraBars.LinkPersistInfo[] {
				new DevExpress.XtraBars.LinkPersistInfo( this.bbiOperatorsGuide ),
				new DevExpress.XtraBars.LinkPersistInfo( this.bbiAbout )} );
			this.bsiHelp.Name = "bsiHelp";
			// 
			// bbiOperatorsGuide
			// 
			resources.ApplyResources( this.bbiOperatorsGuide, "bbiOperatorsGuide" );
			this.bbiOperatorsGuide.Id = 58;
			this.bbiOperatorsGuide.Name = "bbiOperatorsGuide";
			this.bbiOperatorsGuide.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler( this.OperatorsGuideItemClick );
			// 
			// bbiAbout
			// 
			resources.ApplyResources( this.bbiAbout, "bbiAbout" );
			this.bbiAbout.Id = 37;
			this.bbiAbout.Name = "bbiAbout";
			this.bbiAbout.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler( this.About_ItemClick );
			// 
			// barAndDockingController1
			// 
			this.barAndDockingController1.AppearancesBar.Bar.BackColor = System.Drawing.Color.White;
			this.barAndDockingController1.AppearancesBar.Bar.ForeColor = System.Drawing.Color.FromArgb( 47, 73, 111 );
			this.barAndDockingController1.AppearancesBar.Bar.Options.UseBackColor = true;
			this.barAndDockingController1.AppearancesBar.Bar.Options.UseForeColor = true;
			this.barAndDockingController1.AppearancesBar.MainMenu.BackColor = System.Drawing.Color.White;
			this.barAndDockingController1.AppearancesBar.MainMenu.ForeColor = System.Drawing.Color.FromArgb( 47, 73, 111 );
			this.barAndDockingController1.AppearancesBar.MainMenu.Options.UseBackColor = true;
			this.barAndDockingController1.AppearancesBar.MainMenu.Options.UseForeColor = true;
			this.barAndDockingController1.AppearancesBar.SubMenu.Menu.BackColor = System.Drawing.Color.White;
			this.barAndDockingController1.AppearancesBar.SubMenu.Menu.ForeColor = System.Drawing.Color.FromArgb( 47, 73, 111 );
			this.barAndDockingController1.AppearancesBar.SubMenu.Menu.Options.UseBackColor = true;
			this.barAndDockingController1.AppearancesBar.SubMenu.Menu.Options.UseForeColor = true;
			this.barAndDockingController1.PaintStyleName = "WindowsXP";
			// 
			// bbiContextCloseExperiment
			// 
			resources.ApplyResources( this.bbiContextCloseExperiment, "bbiContextCloseExperiment" );
			this.bbiContextCloseExperiment.Id = 49;
			this.bbiContextCloseExperiment.Name = "bbiContextCloseExperiment";
			// 
			// bbiBatchExport
			// 
			resources.ApplyResources( this.bbiBatchExport, "bbiBatchExport" );
			this.bbiBatchExport.Id = 52;
			this.bbiBatchExport.Name = "bbiBatchExport";
			// 
			// bbiInstrumentManager
			// 
			resources.ApplyResources( this.bbiInstrumentManager, "bbiInstrumentManager" );
			this.bbiInstrumentManager.Id = 55;
			this.bbiInstrumentManager.Name = "bbiInstrumentManager";
			// 
			// barButtonItem3
			// 
			this.barButtonItem3.Id = 59;
			this.barButtonItem3.Name = "barButtonItem3";
			// 
			// pmExperiment
			// 
			this.pmExperiment.LinksPersistInfo.AddRange( new DevExpress.XtraBars.LinkPersistInfo[] {
				new DevExpress.XtraBars.LinkPersistInfo( this.bbiContextCloseExperiment )} );
			this.pmExperiment.Manager = this.barManager;
			this.pmExperiment.Name = "pmExperiment";
			// 
			// saveFileDialog
			// 
			this.saveFileDialog.ValidateNames = false;
			this.saveFileDialog.FileOk += new System.ComponentModel.CancelEventHandler( this.SaveFileDialogFileOk );
			// 
			// LC120ShellForm
			// 
			this.AllowDrop = true;
			this.Appearance.BackColor = System.Drawing.Color.FromArgb( 195, 213, 233 );
			this.Appearance.Options.UseBackColor = true;
			resources.ApplyResources( this, "$this" );
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add( this.xtbExperiments );
			this.Controls.Add( this.tableLayoutPanel );
			this.Controls.Add( this.pictureEdit1 );
			this.Controls.Add( this.panel1 );
			this.Controls.Add( this.barDockControlLeft );
			this.Controls.Add( this.barDockControlRight );
			this.Controls.Add( this.barDockControlBottom );
			this.Controls.Add( this.barDockControlTop );
			this.cuiStyleProvider.SetCUIColorScheme( this, cuiColorScheme10 );
			this.DoubleBuffered = true;
			this.LookAndFeel.SkinName = "CUI 30";
			this.LookAndFeel.UseDefaultLookAndFeel = false;
			this.Name = "LC120ShellForm";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler( this.LC120ShellFormFormClosing );
			( (System.ComponentModel.ISupportInitialize)( this.xtbExperiments ) ).EndInit();
			( (System.ComponentModel.ISupportInitialize)( this.pictureEdit1.Properties ) ).EndInit();
			( (System.ComponentModel.ISupportInitialize)( this.panel1 ) ).EndInit();
			this.tableLayoutPanel.ResumeLayout( false );
			( (System.ComponentModel.ISupportInitialize)( this.barManager ) ).EndInit();
			( (System.ComponentModel.ISupportInitialize)( this.barAndDockingController1 ) ).EndInit();
			( (System.ComponentModel.ISupportInitialize)( this.pmExperiment ) ).EndInit();
			this.ResumeLayout( false );
		}

		#endregion
	}
}
