namespace Telvimex.LC120.RunEditor
{
    partial class RunEditorView
    {
        private System.ComponentModel.IContainer components;
        private Telvimex.DMCore.CUI.CUIStyleProvider cuiStyleProvider1;
        private Telvimex.DMCore.CUI.CUIButtonProvider cuiButtonProvider1;
        private DevExpress.XtraGrid.GridControl gridStepDefinition;
        private DevExpress.XtraGrid.Views.Grid.GridView gridViewStepDefinition;
        private DevExpress.XtraGrid.Columns.GridColumn _colStep;
        private DevExpress.XtraGrid.Columns.GridColumn _colTemperature;
        private DevExpress.XtraGrid.Columns.GridColumn _colMeasurement;
        private DevExpress.XtraGrid.GridControl gridProgram;
        private DevExpress.XtraGrid.Views.Grid.GridView gridViewProgram;
        private DevExpress.XtraGrid.Columns.GridColumn _colName;
        private DevExpress.XtraGrid.Columns.GridColumn _colCycleNr;
        private DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit _repItemSpinEditCycleNr;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView2;
        private DevExpress.XtraEditors.SimpleButton btnDetectionFormat;
        private System.Windows.Forms.ContextMenuStrip contextMenuStripPrograms;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemRemoveProgram;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemAddProgram;
        private DevExpress.XtraEditors.SpinEdit spinEditSampleVolume;
        private DevExpress.XtraEditors.LabelControl lblSampleVolume;
        private DevExpress.XtraEditors.LabelControl lblSampleVolumeMeasureUnit;
        private System.Windows.Forms.ContextMenuStrip contextMenuStripSteps;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemAddStep;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemRemoveStep;
        private DevExpress.XtraEditors.LabelControl lblDye4Name;
        private DevExpress.XtraEditors.LabelControl lblDye3Name;
        private DevExpress.XtraEditors.LabelControl lblDye2Name;
        private DevExpress.XtraEditors.LabelControl lblDye1Name;
        private DevExpress.XtraEditors.LabelControl lblDye1Label;
        private DevExpress.XtraEditors.LabelControl lblDye3Label;
        private DevExpress.XtraEditors.LabelControl lblDye4Label;
        private DevExpress.XtraEditors.LabelControl lblDye2Label;
        private DevExpress.XtraEditors.LabelControl lblDyes;
        private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit repItemTextEditName;
        private DevExpress.XtraEditors.SimpleButton btnProgMoveUp;
        private DevExpress.XtraEditors.SimpleButton btnProgMoveDown;
        private DevExpress.XtraEditors.SimpleButton btnStepMoveDown;
        private DevExpress.XtraEditors.SimpleButton btnStepMoveUp;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private Telvimex.LC120.ControlKit.LcPanel pnlProgramButtons;
        private Telvimex.LC120.ControlKit.LcPanel pnlStepButtons;
        private DevExpress.XtraEditors.SpinEdit spinEditStepMeasurement;
        private DevExpress.XtraEditors.LabelControl lblStepMeasurementUnit;
        private DevExpress.XtraEditors.RadioGroup rdGrpStepMeasurementType;
        private DevExpress.XtraEditors.SpinEdit spinEditStepTouchDownTempChange;
        private DevExpress.XtraEditors.LabelControl lblStepTouchDownDelayMeasureUnit;
        private DevExpress.XtraEditors.SpinEdit spinEditStepTouchDownDelay;
        private DevExpress.XtraEditors.LabelControl lblStepTouchDownDelay;
        private DevExpress.XtraEditors.LabelControl lblStepTouchDownLandingTempMeasureUnit;
        private DevExpress.XtraEditors.SpinEdit spinEditStepTouchDownLandingTemperature;
        private DevExpress.XtraEditors.LabelControl lblStepTouchDownLandingTemperature;
        private DevExpress.XtraEditors.LabelControl lblStepTouchDownTemperatureChangeMeasureUnit;
        private DevExpress.XtraEditors.LabelControl lblStepTouchDownTemperatureChange;
        private DevExpress.XtraEditors.LabelControl lblStepDauration;
        private DevExpress.XtraEditors.SpinEdit spinEditStepDuration;
        private DevExpress.XtraEditors.LabelControl lblGradientColumnFirstTargetTemp;
        private DevExpress.XtraEditors.LabelControl lblGradientColumnLastTargetTempMeasureUnit;
        private DevExpress.XtraEditors.LabelControl lblGradientColumnLastTargetTemp;
        private DevExpress.XtraEditors.SpinEdit spinEditstepGradientColumnLastTargetTemp;
        private DevExpress.XtraEditors.SpinEdit spinEditStepTargetTemp;
        private DevExpress.XtraEditors.LabelControl lblTargetMeasureUnit;
        private DevExpress.XtraEditors.LabelControl lblStepDuration;
        private DevExpress.XtraEditors.LabelControl lblRampMeasureUnit;
        private DevExpress.XtraEditors.SpinEdit spinEditStepRamp;
        private DevExpress.XtraEditors.LabelControl lblGradientColumnFirstTargetTempMeasureUnit;
        private DevExpress.XtraEditors.LabelControl lblStepRamp;
        private DevExpress.XtraEditors.SpinEdit spinEditStepGradientColumnFirstTargetTemp;
        private Telvimex.LC120.ControlKit.LcPanel pnlStepArrowsAndProperties;
        private Telvimex.LC120.ControlKit.LcPanel pnlStepProperties;
        private Telvimex.LC120.ControlKit.LcPanel pnlProgramDetectionStep;
        private Telvimex.LC120.ControlKit.LcPanel pnlProgramDetection;
        private Telvimex.LC120.ControlKit.LcPanel pnlProgram;
        private DevExpress.XtraEditors.SimpleButton btnProgAdd;
        private DevExpress.XtraEditors.SimpleButton btnProgRemove;
        private DevExpress.XtraEditors.SimpleButton btnStepRemove;
        private DevExpress.XtraEditors.SimpleButton btnStepAdd;
        private DevExpress.XtraEditors.SplitContainerControl splitContainerMain;
        private Telvimex.LC120.ControlKit.LcChart lcChartThermalProfile;
        private DevExpress.XtraEditors.XtraScrollableControl scrollableControlPanel1;
        private Telvimex.LC120.ControlKit.LcPanel pnlDyeList;
        private Telvimex.LC120.ControlKit.LcPanel pnlSampleVolume;
        private DevExpress.XtraEditors.SimpleButton btnGradientDetails;
        private Telvimex.LC120.ControlKit.LcGroupPanel grpThermalProfile;
        private Telvimex.LC120.ControlKit.LcGroupPanel grpStepDefinition;
        private Telvimex.LC120.ControlKit.LcGroupPanel grpMeasurement;
        private Telvimex.LC120.ControlKit.LcGroupPanel grpPrograms;
        private Telvimex.LC120.ControlKit.LcGroupPanel grpStepMeasurement;
        private Telvimex.LC120.ControlKit.LcGroupPanel grpStepTouchDown;
        private Telvimex.LC120.ControlKit.LcGroupPanel grpStepTemperature;
        private Telvimex.LC120.ControlKit.LcGroupPanel grpThermalProfileChart;
        private DevExpress.Utils.ToolTipController toolTipControllerGradientRdGrp;
        private Telvimex.LC120.ControlKit.LcGroupPanel grpStepGradient;
        private DevExpress.XtraEditors.LabelControl lblStepMode;
        private DevExpress.XtraEditors.LabelControl lblStepTargetTemp;
        private DevExpress.XtraEditors.ComboBoxEdit cmbStepMode;
        private System.Windows.Forms.BindingSource stepBindingSource;

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            Telvimex.DMCore.CUI.CUIColorScheme cuiColorScheme1 = new Telvimex.DMCore.CUI.CUIColorScheme();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RunEditorView));
            Telvimex.DMCore.CUI.CUIColorScheme cuiColorScheme2 = new Telvimex.DMCore.CUI.CUIColorScheme();
            Telvimex.DMCore.CUI.CUIColorScheme cuiColorScheme3 = new Telvimex.DMCore.CUI.CUIColorScheme();
            Telvimex.DMCore.CUI.CUIColorScheme cuiColorScheme4 = new Telvimex.DMCore.CUI.CUIColorScheme();
            Telvimex.DMCore.CUI.CUIColorScheme cuiColorScheme5 = new Telvimex.DMCore.CUI.CUIColorScheme();
            Telvimex.DMCore.CUI.CUIColorScheme cuiColorScheme6 = new Telvimex.DMCore.CUI.CUIColorScheme();
            Telvimex.DMCore.CUI.CUIColorScheme cuiColorScheme7 = new Telvimex.DMCore.CUI.CUIColorScheme();
            Telvimex.DMCore.CUI.CUIColorScheme cuiColorScheme8 = new Telvimex.DMCore.CUI.CUIColorScheme();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject1 = new DevExpress.Utils.SerializableAppearanceObject();
            Telvimex.DMCore.CUI.CUIColorScheme cuiColorScheme9 = new Telvimex.DMCore.CUI.CUIColorScheme();
            Telvimex.DMCore.CUI.CUIColorScheme cuiColorScheme10 = new Telvimex.DMCore.CUI.CUIColorScheme();
            Telvimex.DMCore.CUI.CUIColorScheme cuiColorScheme11 = new Telvimex.DMCore.CUI.CUIColorScheme();
            Telvimex.DMCore.CUI.CUIColorScheme cuiColorScheme12 = new Telvimex.DMCore.CUI.CUIColorScheme();
            Telvimex.DMCore.CUI.CUIColorScheme cuiColorScheme13 = new Telvimex.DMCore.CUI.CUIColorScheme();
            Telvimex.DMCore.CUI.CUIColorScheme cuiColorScheme14 = new Telvimex.DMCore.CUI.CUIColorScheme();
            Telvimex.DMCore.CUI.CUIColorScheme cuiColorScheme15 = new Telvimex.DMCore.CUI.CUIColorScheme();
            Telvimex.DMCore.CUI.CUIColorScheme cuiColorScheme16 = new Telvimex.DMCore.CUI.CUIColorScheme();
            Telvimex.DMCore.CUI.CUIColorScheme cuiColorScheme17 = new Telvimex.DMCore.CUI.CUIColorScheme();
            Telvimex.DMCore.CUI.CUIColorScheme cuiColorScheme18 = new Telvimex.DMCore.CUI.CUIColorScheme();
            Telvimex.DMCore.CUI.CUIColorScheme cuiColorScheme19 = new Telvimex.DMCore.CUI.CUIColorScheme();
            Telvimex.DMCore.CUI.CUIColorScheme cuiColorScheme20 = new Telvimex.DMCore.CUI.CUIColorScheme();
            Telvimex.DMCore.CUI.CUIColorScheme cuiColorScheme21 = new Telvimex.DMCore.CUI.CUIColorScheme();
            Telvimex.DMCore.CUI.CUIColorScheme cuiColorScheme22 = new Telvimex.DMCore.CUI.CUIColorScheme();
            Telvimex.DMCore.CUI.CUIColorScheme cuiColorScheme23 = new Telvimex.DMCore.CUI.CUIColorScheme();
            Telvimex.DMCore.CUI.CUIColorScheme cuiColorScheme24 = new Telvimex.DMCore.CUI.CUIColorScheme();
            Telvimex.DMCore.CUI.CUIColorScheme cuiColorScheme25 = new Telvimex.DMCore.CUI.CUIColorScheme();
            Telvimex.DMCore.CUI.CUIColorScheme cuiColorScheme26 = new Telvimex.DMCore.CUI.CUIColorScheme();
            Telvimex.DMCore.CUI.CUIColorScheme cuiColorScheme27 = new Telvimex.DMCore.CUI.CUIColorScheme();
            Telvimex.DMCore.CUI.CUIColorScheme cuiColorScheme28 = new Telvimex.DMCore.CUI.CUIColorScheme();
            Telvimex.DMCore.CUI.CUIColorScheme cuiColorScheme29 = new Telvimex.DMCore.CUI.CUIColorScheme();
            Telvimex.DMCore.CUI.CUIColorScheme cuiColorScheme30 = new Telvimex.DMCore.CUI.CUIColorScheme();
            Telvimex.DMCore.CUI.CUIColorScheme cuiColorScheme31 = new Telvimex.DMCore.CUI.CUIColorScheme();
            Telvimex.DMCore.CUI.CUIColorScheme cuiColorScheme32 = new Telvimex.DMCore.CUI.CUIColorScheme();
            Telvimex.DMCore.CUI.CUIColorScheme cuiColorScheme33 = new Telvimex.DMCore.CUI.CUIColorScheme();
            Telvimex.DMCore.CUI.CUIColorScheme cuiColorScheme34 = new Telvimex.DMCore.CUI.CUIColorScheme();
            Telvimex.DMCore.CUI.CUIColorScheme cuiColorScheme35 = new Telvimex.DMCore.CUI.CUIColorScheme();
            Telvimex.DMCore.CUI.CUIColorScheme cuiColorScheme36 = new Telvimex.DMCore.CUI.CUIColorScheme();
            Telvimex.DMCore.CUI.CUIColorScheme cuiColorScheme37 = new Telvimex.DMCore.CUI.CUIColorScheme();
            Telvimex.DMCore.CUI.CUIColorScheme cuiColorScheme38 = new Telvimex.DMCore.CUI.CUIColorScheme();
            Telvimex.DMCore.CUI.CUIColorScheme cuiColorScheme39 = new Telvimex.DMCore.CUI.CUIColorScheme();
            Telvimex.DMCore.CUI.CUIColorScheme cuiColorScheme40 = new Telvimex.DMCore.CUI.CUIColorScheme();
            Telvimex.DMCore.CUI.CUIColorScheme cuiColorScheme41 = new Telvimex.DMCore.CUI.CUIColorScheme();
            Telvimex.DMCore.CUI.CUIColorScheme cuiColorScheme42 = new Telvimex.DMCore.CUI.CUIColorScheme();
            Telvimex.DMCore.CUI.CUIColorScheme cuiColorScheme43 = new Telvimex.DMCore.CUI.CUIColorScheme();
            Telvimex.DMCore.CUI.CUIColorScheme cuiColorScheme44 = new Telvimex.DMCore.CUI.CUIColorScheme();
            Telvimex.DMCore.CUI.CUIColorScheme cuiColorScheme45 = new Telvimex.DMCore.CUI.CUIColorScheme();
            Telvimex.DMCore.CUI.CUIColorScheme cuiColorScheme46 = new Telvimex.DMCore.CUI.CUIColorScheme();
            Telvimex.DMCore.CUI.CUIColorScheme cuiColorScheme47 = new Telvimex.DMCore.CUI.CUIColorScheme();
            Telvimex.DMCore.CUI.CUIColorScheme cuiColorScheme48 = new Telvimex.DMCore.CUI.CUIColorScheme();
            Telvimex.DMCore.CUI.CUIColorScheme cuiColorScheme49 = new Telvimex.DMCore.CUI.CUIColorScheme();
            Telvimex.DMCore.CUI.CUIColorScheme cuiColorScheme50 = new Telvimex.DMCore.CUI.CUIColorScheme();
            Telvimex.DMCore.CUI.CUIColorScheme cuiColorScheme51 = new Telvimex.DMCore.CUI.CUIColorScheme();
            Telvimex.DMCore.CUI.CUIColorScheme cuiColorScheme52 = new Telvimex.DMCore.CUI.CUIColorScheme();
            Telvimex.DMCore.CUI.CUIColorScheme cuiColorScheme53 = new Telvimex.DMCore.CUI.CUIColorScheme();
            Telvimex.DMCore.CUI.CUIColorScheme cuiColorScheme54 = new Telvimex.DMCore.CUI.CUIColorScheme();
            Telvimex.DMCore.CUI.CUIColorScheme cuiColorScheme55 = new Telvimex.DMCore.CUI.CUIColorScheme();
            Telvimex.DMCore.CUI.CUIColorScheme cuiColorScheme56 = new Telvimex.DMCore.CUI.CUIColorScheme();
            Telvimex.DMCore.CUI.CUIColorScheme cuiColorScheme57 = new Telvimex.DMCore.CUI.CUIColorScheme();
            Telvimex.DMCore.CUI.CUIColorScheme cuiColorScheme58 = new Telvimex.DMCore.CUI.CUIColorScheme();
            Telvimex.DMCore.CUI.CUIColorScheme cuiColorScheme59 = new Telvimex.DMCore.CUI.CUIColorScheme();
            Telvimex.DMCore.CUI.CUIColorScheme cuiColorScheme60 = new Telvimex.DMCore.CUI.CUIColorScheme();
            Telvimex.DMCore.CUI.CUIColorScheme cuiColorScheme61 = new Telvimex.DMCore.CUI.CUIColorScheme();
            Telvimex.DMCore.CUI.CUIColorScheme cuiColorScheme62 = new Telvimex.DMCore.CUI.CUIColorScheme();
            Telvimex.DMCore.CUI.CUIColorScheme cuiColorScheme63 = new Telvimex.DMCore.CUI.CUIColorScheme();
            Telvimex.DMCore.CUI.CUIColorScheme cuiColorScheme64 = new Telvimex.DMCore.CUI.CUIColorScheme();
            Telvimex.DMCore.CUI.CUIColorScheme cuiColorScheme65 = new Telvimex.DMCore.CUI.CUIColorScheme();
            Telvimex.DMCore.CUI.CUIColorScheme cuiColorScheme66 = new Telvimex.DMCore.CUI.CUIColorScheme();
            Telvimex.DMCore.CUI.CUIColorScheme cuiColorScheme67 = new Telvimex.DMCore.CUI.CUIColorScheme();
            Telvimex.DMCore.CUI.CUIColorScheme cuiColorScheme68 = new Telvimex.DMCore.CUI.CUIColorScheme();
            Telvimex.DMCore.CUI.CUIColorScheme cuiColorScheme69 = new Telvimex.DMCore.CUI.CUIColorScheme();
            Telvimex.DMCore.CUI.CUIColorScheme cuiColorScheme70 = new Telvimex.DMCore.CUI.CUIColorScheme();
            Telvimex.DMCore.CUI.CUIColorScheme cuiColorScheme71 = new Telvimex.DMCore.CUI.CUIColorScheme();
            Telvimex.DMCore.CUI.CUIColorScheme cuiColorScheme72 = new Telvimex.DMCore.CUI.CUIColorScheme();
            Telvimex.DMCore.CUI.CUIColorScheme cuiColorScheme73 = new Telvimex.DMCore.CUI.CUIColorScheme();
            Telvimex.DMCore.CUI.CUIColorScheme cuiColorScheme74 = new Telvimex.DMCore.CUI.CUIColorScheme();
            Telvimex.DMCore.CUI.CUIColorScheme cuiColorScheme75 = new Telvimex.DMCore.CUI.CUIColorScheme();
            Telvimex.DMCore.CUI.CUIColorScheme cuiColorScheme76 = new Telvimex.DMCore.CUI.CUIColorScheme();
            Telvimex.DMCore.CUI.CUIColorScheme cuiColorScheme77 = new Telvimex.DMCore.CUI.CUIColorScheme();
            this.splitContainerMain = new DevExpress.XtraEditors.SplitContainerControl();
            this.scrollableControlPanel1 = new DevExpress.XtraEditors.XtraScrollableControl();
            this.pnlProgramDetectionStep = new Telvimex.LC120.ControlKit.LcPanel();
            this.pnlProgramDetection = new Telvimex.LC120.ControlKit.LcPanel();
            this.pnlProgram = new Telvimex.LC120.ControlKit.LcPanel();
            this.grpPrograms = new Telvimex.LC120.ControlKit.LcGroupPanel();
            this.gridProgram = new DevExpress.XtraGrid.GridControl();
            this.contextMenuStripPrograms = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripMenuItemAddProgram = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItemRemoveProgram = new System.Windows.Forms.ToolStripMenuItem();
            this.gridViewProgram = new DevExpress.XtraGrid.Views.Grid.GridView();
            this._colName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repItemTextEditName = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
            this._colCycleNr = new DevExpress.XtraGrid.Columns.GridColumn();
            this._repItemSpinEditCycleNr = new DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit();
            this.pnlProgramButtons = new Telvimex.LC120.ControlKit.LcPanel();
            this.btnProgRemove = new DevExpress.XtraEditors.SimpleButton();
            this.btnProgAdd = new DevExpress.XtraEditors.SimpleButton();
            this.btnProgMoveUp = new DevExpress.XtraEditors.SimpleButton();
            this.btnProgMoveDown = new DevExpress.XtraEditors.SimpleButton();
            this.grpMeasurement = new Telvimex.LC120.ControlKit.LcGroupPanel();
            this.pnlSampleVolume = new Telvimex.LC120.ControlKit.LcPanel();
            this.lblSampleVolume = new DevExpress.XtraEditors.LabelControl();
            this.spinEditSampleVolume = new DevExpress.XtraEditors.SpinEdit();
            this.lblSampleVolumeMeasureUnit = new DevExpress.XtraEditors.LabelControl();
            this.pnlDyeList = new Telvimex.LC120.ControlKit.LcPanel();
            this.lblDyes = new DevExpress.XtraEditors.LabelControl();
            this.lblDye4Name = new DevExpress.XtraEditors.LabelControl();
            this.lblDye1Label = new DevExpress.XtraEditors.LabelControl();
            this.lblDye3Name = new DevExpress.XtraEditors.LabelControl();
            this.lblDye2Label = new DevExpress.XtraEditors.LabelControl();
            this.lblDye3Label = new DevExpress.XtraEditors.LabelControl();
            this.lblDye4Label = new DevExpress.XtraEditors.LabelControl();
            this.lblDye2Name = new DevExpress.XtraEditors.LabelControl();
            this.lblDye1Name = new DevExpress.XtraEditors.LabelControl();
            this.btnDetectionFormat = new DevExpress.XtraEditors.SimpleButton();
            this.grpStepDefinition = new Telvimex.LC120.ControlKit.LcGroupPanel();
            this.gridStepDefinition = new DevExpress.XtraGrid.GridControl();
            this.contextMenuStripSteps = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripMenuItemAddStep = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItemRemoveStep = new System.Windows.Forms.ToolStripMenuItem();
            this.gridViewStepDefinition = new DevExpress.XtraGrid.Views.Grid.GridView();
            this._colStep = new DevExpress.XtraGrid.Columns.GridColumn();
            this._colTemperature = new DevExpress.XtraGrid.Columns.GridColumn();
            this._colMeasurement = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridView2 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.pnlStepArrowsAndProperties = new Telvimex.LC120.ControlKit.LcPanel();
            this.pnlStepProperties = new Telvimex.LC120.ControlKit.LcPanel();
            this.grpStepTouchDown = new Telvimex.LC120.ControlKit.LcGroupPanel();
            this.spinEditStepTouchDownTempChange = new DevExpress.XtraEditors.SpinEdit();
            this.lblStepTouchDownDelayMeasureUnit = new DevExpress.XtraEditors.LabelControl();
            this.spinEditStepTouchDownDelay = new DevExpress.XtraEditors.SpinEdit();
            this.lblStepTouchDownDelay = new DevExpress.XtraEditors.LabelControl();
            this.lblStepTouchDownLandingTempMeasureUnit = new DevExpress.XtraEditors.LabelControl();
            this.spinEditStepTouchDownLandingTemperature = new DevExpress.XtraEditors.SpinEdit();
            this.lblStepTouchDownLandingTemperature = new DevExpress.XtraEditors.LabelControl();
            this.lblStepTouchDownTemperatureChangeMeasureUnit = new DevExpress.XtraEditors.LabelControl();
            this.lblStepTouchDownTemperatureChange = new DevExpress.XtraEditors.LabelControl();
            this.grpStepMeasurement = new Telvimex.LC120.ControlKit.LcGroupPanel();
            this.spinEditStepMeasurement = new DevExpress.XtraEditors.SpinEdit();
            this.lblStepMeasurementUnit = new DevExpress.XtraEditors.LabelControl();
            this.rdGrpStepMeasurementType = new DevExpress.XtraEditors.RadioGroup();
            this.grpStepGradient = new Telvimex.LC120.ControlKit.LcGroupPanel();
            this.btnGradientDetails = new DevExpress.XtraEditors.SimpleButton();
            this.lblGradientColumnFirstTargetTemp = new DevExpress.XtraEditors.LabelControl();
            this.lblGradientColumnLastTargetTempMeasureUnit = new DevExpress.XtraEditors.LabelControl();
            this.spinEditStepGradientColumnFirstTargetTemp = new DevExpress.XtraEditors.SpinEdit();
            this.spinEditstepGradientColumnLastTargetTemp = new DevExpress.XtraEditors.SpinEdit();
            this.lblGradientColumnLastTargetTemp = new DevExpress.XtraEditors.LabelControl();
            this.lblGradientColumnFirstTargetTempMeasureUnit = new DevExpress.XtraEditors.LabelControl();
            this.grpStepTemperature = new Telvimex.LC120.ControlKit.LcGroupPanel();
            this.cmbStepMode = new DevExpress.XtraEditors.ComboBoxEdit();
            this.lblStepMode = new DevExpress.XtraEditors.LabelControl();
            this.lblStepTargetTemp = new DevExpress.XtraEditors.LabelControl();
            this.lblStepDauration = new DevExpress.XtraEditors.LabelControl();
            this.spinEditStepDuration = new DevExpress.XtraEditors.SpinEdit();
            this.spinEditStepTargetTemp = new DevExpress.XtraEditors.SpinEdit();
            this.lblTargetMeasureUnit = new DevExpress.XtraEditors.LabelControl();
            this.lblStepDuration = new DevExpress.XtraEditors.LabelControl();
            this.lblRampMeasureUnit = new DevExpress.XtraEditors.LabelControl();
            this.spinEditStepRamp = new DevExpress.XtraEditors.SpinEdit();
            this.lblStepRamp = new DevExpress.XtraEditors.LabelControl();
            this.pnlStepButtons = new Telvimex.LC120.ControlKit.LcPanel();
            this.btnStepRemove = new DevExpress.XtraEditors.SimpleButton();
            this.btnStepMoveUp = new DevExpress.XtraEditors.SimpleButton();
            this.btnStepAdd = new DevExpress.XtraEditors.SimpleButton();
            this.btnStepMoveDown = new DevExpress.XtraEditors.SimpleButton();
            this.grpThermalProfileChart = new Telvimex.LC120.ControlKit.LcGroupPanel();
            this.lcChartThermalProfile = new Telvimex.LC120.ControlKit.LcChart();
            this.toolTipControllerGradientRdGrp = new DevExpress.Utils.ToolTipController(this.components);
            this.cuiButtonProvider1 = new Telvimex.DMCore.CUI.CUIButtonProvider();
            this.cuiStyleProvider1 = new Telvimex.DMCore.CUI.CUIStyleProvider();
            this.grpThermalProfile = new Telvimex.LC120.ControlKit.LcGroupPanel();
            this.stepBindingSource = new System.Windows.Forms.BindingSource(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerMain)).BeginInit();
            this.splitContainerMain.SuspendLayout();
            this.scrollableControlPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pnlProgramDetectionStep)).BeginInit();
            this.pnlProgramDetectionStep.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pnlProgramDetection)).BeginInit();
            this.pnlProgramDetection.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pnlProgram)).BeginInit();
            this.pnlProgram.SuspendLayout();
            this.grpPrograms.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridProgram)).BeginInit();
            this.contextMenuStripPrograms.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewProgram)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repItemTextEditName)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._repItemSpinEditCycleNr)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pnlProgramButtons)).BeginInit();
            this.pnlProgramButtons.SuspendLayout();
            this.grpMeasurement.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pnlSampleVolume)).BeginInit();
            this.pnlSampleVolume.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.spinEditSampleVolume.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pnlDyeList)).BeginInit();
            this.pnlDyeList.SuspendLayout();
            this.grpStepDefinition.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridStepDefinition)).BeginInit();
            this.contextMenuStripSteps.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewStepDefinition)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pnlStepArrowsAndProperties)).BeginInit();
            this.pnlStepArrowsAndProperties.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pnlStepProperties)).BeginInit();
            this.pnlStepProperties.SuspendLayout();
            this.grpStepTouchDown.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.spinEditStepTouchDownTempChange.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.spinEditStepTouchDownDelay.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.spinEditStepTouchDownLandingTemperature.Properties)).BeginInit();
            this.grpStepMeasurement.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.spinEditStepMeasurement.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rdGrpStepMeasurementType.Properties)).BeginInit();
            this.grpStepGradient.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.spinEditStepGradientColumnFirstTargetTemp.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.spinEditstepGradientColumnLastTargetTemp.Properties)).BeginInit();
            this.grpStepTemperature.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cmbStepMode.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.spinEditStepDuration.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.spinEditStepTargetTemp.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.spinEditStepRamp.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pnlStepButtons)).BeginInit();
            this.pnlStepButtons.SuspendLayout();
            this.grpThermalProfileChart.SuspendLayout();
            this.grpThermalProfile.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.stepBindingSource)).BeginInit();
            this.SuspendLayout();
            // 
            // splitContainerMain
            // 
            this.cuiStyleProvider1.SetCUIColorScheme(this.splitContainerMain, cuiColorScheme1);
            resources.ApplyResources(this.splitContainerMain, "splitContainerMain");
            this.splitContainerMain.Horizontal = false;
            this.splitContainerMain.LookAndFeel.SkinName = "CUI 30";
            this.splitContainerMain.LookAndFeel.UseDefaultLookAndFeel = false;
            this.splitContainerMain.Name = "splitContainerMain";
            this.splitContainerMain.Panel1.Controls.Add(this.scrollableControlPanel1);
            resources.ApplyResources(this.splitContainerMain.Panel1, "splitContainerMain.Panel1");
            resources.ApplyResources(this.splitContainerMain.Panel2, "splitContainerMain.Panel2");
            this.splitContainerMain.Panel2.Controls.Add(this.grpThermalProfileChart);
            this.splitContainerMain.Panel2.MinSize = 150;
            this.splitContainerMain.SplitterPosition = 419;
            this.splitContainerMain.Layout += new System.Windows.Forms.LayoutEventHandler(this.SplitContainerMainLayout);
            // 
            // scrollableControlPanel1
            // 
            this.scrollableControlPanel1.Controls.Add(this.pnlProgramDetectionStep);
            this.cuiStyleProvider1.SetCUIColorScheme(this.scrollableControlPanel1, cuiColorScheme2);
            resources.ApplyResources(this.scrollableControlPanel1, "scrollableControlPanel1");
            this.scrollableControlPanel1.LookAndFeel.SkinName = "CUI 30";
            this.scrollableControlPanel1.LookAndFeel.UseDefaultLookAndFeel = false;
            this.scrollableControlPanel1.Name = "scrollableControlPanel1";
            // 
            // pnlProgramDetectionStep
            // 
            this.pnlProgramDetectionStep.Appearance.BackColor = System.Drawing.Color.FromArgb(212, 226, 239);
            this.pnlProgramDetectionStep.Appearance.Options.UseBackColor = true;
            this.pnlProgramDetectionStep.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.pnlProgramDetectionStep.Controls.Add(this.pnlProgramDetection);
            this.pnlProgramDetectionStep.Controls.Add(this.grpStepDefinition);
            this.cuiStyleProvider1.SetCUIColorScheme(this.pnlProgramDetectionStep, cuiColorScheme3);
            resources.ApplyResources(this.pnlProgramDetectionStep, "pnlProgramDetectionStep");
            this.pnlProgramDetectionStep.Name = "pnlProgramDetectionStep";
            // 
            // pnlProgramDetection
            // 
            this.pnlProgramDetection.Appearance.BackColor = System.Drawing.Color.FromArgb(212, 226, 239);
            this.pnlProgramDetection.Appearance.Options.UseBackColor = true;
            this.pnlProgramDetection.Controls.Add(this.pnlProgram);
            this.pnlProgramDetection.Controls.Add(this.grpMeasurement);
            this.cuiStyleProvider1.SetCUIColorScheme(this.pnlProgramDetection, cuiColorScheme4);
            resources.ApplyResources(this.pnlProgramDetection, "pnlProgramDetection");
            this.pnlProgramDetection.Name = "pnlProgramDetection";
            // 
            // pnlProgram
            // 
            this.pnlProgram.Appearance.BackColor = System.Drawing.Color.FromArgb(212, 226, 239);
            this.pnlProgram.Appearance.Options.UseBackColor = true;
            this.pnlProgram.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.pnlProgram.Controls.Add(this.grpPrograms);
            this.cuiStyleProvider1.SetCUIColorScheme(this.pnlProgram, cuiColorScheme5);
            resources.ApplyResources(this.pnlProgram, "pnlProgram");
            this.pnlProgram.Name = "pnlProgram";
            // 
            // grpPrograms
            // 
            this.grpPrograms.BackColor = System.Drawing.Color.FromArgb(212, 226, 239);
            this.grpPrograms.BorderColor = System.Drawing.Color.FromArgb(250, 250, 250);
            this.grpPrograms.Controls.Add(this.gridProgram);
            this.grpPrograms.Controls.Add(this.pnlProgramButtons);
            this.cuiStyleProvider1.SetCUIColorScheme(this.grpPrograms, cuiColorScheme6);
            resources.ApplyResources(this.grpPrograms, "grpPrograms");
            this.grpPrograms.HeaderColor = System.Drawing.Color.FromArgb(228, 238, 245);
            this.grpPrograms.HeaderPanelHeight = 20;
            this.grpPrograms.Name = "grpPrograms";
            // 
            // gridProgram
            // 
            this.gridProgram.ContextMenuStrip = this.contextMenuStripPrograms;
            cuiColorScheme7.Config = "Control.SelectionColor";
            this.cuiStyleProvider1.SetCUIColorScheme(this.gridProgram, cuiColorScheme7);
            resources.ApplyResources(this.gridProgram, "gridProgram");
            this.gridProgram.LookAndFeel.SkinName = "CUI 30";
            this.gridProgram.LookAndFeel.UseDefaultLookAndFeel = false;
            this.gridProgram.MainView = this.gridViewProgram;
            this.gridProgram.Name = "gridProgram";
            this.gridProgram.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this._repItemSpinEditCycleNr,
            this.repItemTextEditName});
            this.gridProgram.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridViewProgram});
            // 
            // contextMenuStripPrograms
            // 
            this.cuiStyleProvider1.SetCUIColorScheme(this.contextMenuStripPrograms, cuiColorScheme8);
            this.contextMenuStripPrograms.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItemAddProgram,
            this.toolStripSeparator2,
            this.toolStripMenuItemRemoveProgram});
            this.contextMenuStripPrograms.Name = "contextMenuStripPrograms";
            resources.ApplyResources(this.contextMenuStripPrograms, "contextMenuStripPrograms");
            // 
            // toolStripMenuItemAddProgram
            // 
            this.toolStripMenuItemAddProgram.Name = "toolStripMenuItemAddProgram";
            resources.ApplyResources(this.toolStripMenuItemAddProgram, "toolStripMenuItemAddProgram");
            this.toolStripMenuItemAddProgram.Click += new System.EventHandler(this.AddProgramClick);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            resources.ApplyResources(this.toolStripSeparator2, "toolStripSeparator2");
            // 
            // toolStripMenuItemRemoveProgram
            // 
            this.toolStripMenuItemRemoveProgram.Name = "toolStripMenuItemRemoveProgram";
            resources.ApplyResources(this.toolStripMenuItemRemoveProgram, "toolStripMenuItemRemoveProgram");
            this.toolStripMenuItemRemoveProgram.Click += new System.EventHandler(this.RemoveProgramClick);
            // 
            // gridViewProgram
            // 
            this.gridViewProgram.ActiveFilterEnabled = false;
            this.gridViewProgram.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.gridViewProgram.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this._colName,
            this._colCycleNr});
            this.gridViewProgram.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.RowFocus;
            this.gridViewProgram.GridControl = this.gridProgram;
            this.gridViewProgram.GroupFooterShowMode = DevExpress.XtraGrid.Views.Grid.GroupFooterShowMode.Hidden;
            this.gridViewProgram.Name = "gridViewProgram";
            this.gridViewProgram.OptionsBehavior.AllowAddRows = DevExpress.Utils.DefaultBoolean.False;
            this.gridViewProgram.OptionsBehavior.AllowDeleteRows = DevExpress.Utils.DefaultBoolean.False;
            this.gridViewProgram.OptionsBehavior.AutoUpdateTotalSummary = false;
            this.gridViewProgram.OptionsBehavior.EditorShowMode = DevExpress.Utils.EditorShowMode.MouseDownFocused;
            this.gridViewProgram.OptionsCustomization.AllowColumnMoving = false;
            this.gridViewProgram.OptionsCustomization.AllowColumnResizing = false;
            this.gridViewProgram.OptionsCustomization.AllowFilter = false;
            this.gridViewProgram.OptionsCustomization.AllowGroup = false;
            this.gridViewProgram.OptionsCustomization.AllowQuickHideColumns = false;
            this.gridViewProgram.OptionsCustomization.AllowSort = false;
            this.gridViewProgram.OptionsDetail.EnableMasterViewMode = false;
            this.gridViewProgram.OptionsFilter.AllowColumnMRUFilterList = false;
            this.gridViewProgram.OptionsFilter.AllowFilterEditor = false;
            this.gridViewProgram.OptionsFilter.AllowMRUFilterList = false;
            this.gridViewProgram.OptionsLayout.Columns.StoreAllOptions = true;
            this.gridViewProgram.OptionsLayout.Columns.StoreAppearance = true;
            this.gridViewProgram.OptionsLayout.StoreAllOptions = true;
            this.gridViewProgram.OptionsLayout.StoreAppearance = true;
            this.gridViewProgram.OptionsMenu.EnableColumnMenu = false;
            this.gridViewProgram.OptionsMenu.EnableGroupPanelMenu = false;
            this.gridViewProgram.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.gridViewProgram.OptionsView.EnableAppearanceEvenRow = true;
            this.gridViewProgram.OptionsView.ShowDetailButtons = false;
            this.gridViewProgram.OptionsView.ShowGroupExpandCollapseButtons = false;
            this.gridViewProgram.OptionsView.ShowGroupPanel = false;
            this.gridViewProgram.OptionsView.ShowIndicator = false;
            this.gridViewProgram.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.GridViewProgramFocusedRowChanged);
            // 
            // _colName
            // 
            resources.ApplyResources(this._colName, "_colName");
            this._colName.ColumnEdit = this.repItemTextEditName;
            this._colName.FieldName = "Name";
            this._colName.Name = "_colName";
            this._colName.OptionsColumn.AllowMove = false;
            this._colName.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            this._colName.OptionsFilter.AllowAutoFilter = false;
            this._colName.OptionsFilter.AllowFilter = false;
            // 
            // repItemTextEditName
            // 
            resources.ApplyResources(this.repItemTextEditName, "repItemTextEditName");
            this.repItemTextEditName.Mask.EditMask = resources.GetString("repItemTextEditName.Mask.EditMask");
            this.repItemTextEditName.Mask.MaskType = ((DevExpress.XtraEditors.Mask.MaskType)(resources.GetObject("repItemTextEditName.Mask.MaskType")));
            this.repItemTextEditName.Mask.UseMaskAsDisplayFormat = ((bool)(resources.GetObject("repItemTextEditName.Mask.UseMaskAsDisplayFormat")));
            this.repItemTextEditName.MaxLength = 200;
            this.repItemTextEditName.Name = "repItemTextEditName";
            // 
            // _colCycleNr
            // 
            resources.ApplyResources(this._colCycleNr, "_colCycleNr");
            this._colCycleNr.ColumnEdit = this._repItemSpinEditCycleNr;
            this._colCycleNr.FieldName = "NumberOfCycles";
            this._colCycleNr.Name = "_colCycleNr";
            this._colCycleNr.OptionsColumn.AllowMove = false;
            this._colCycleNr.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            this._colCycleNr.OptionsFilter.AllowAutoFilter = false;
            this._colCycleNr.OptionsFilter.AllowFilter = false;
            this._colCycleNr.ShowButtonMode = DevExpress.XtraGrid.Views.Base.ShowButtonModeEnum.ShowAlways;
            this._colCycleNr.UnboundType = DevExpress.Data.UnboundColumnType.Integer;
            // 
            // _repItemSpinEditCycleNr
            // 
            resources.ApplyResources(this._repItemSpinEditCycleNr, "_repItemSpinEditCycleNr");
            serializableAppearanceObject1.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            serializableAppearanceObject1.Options.UseFont = true;
            this._repItemSpinEditCycleNr.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("_repItemSpinEditCycleNr.Buttons"))), resources.GetString("_repItemSpinEditCycleNr.Buttons1"), ((int)(resources.GetObject("_repItemSpinEditCycleNr.Buttons2"))), ((bool)(resources.GetObject("_repItemSpinEditCycleNr.Buttons3"))), ((bool)(resources.GetObject("_repItemSpinEditCycleNr.Buttons4"))), ((bool)(resources.GetObject("_repItemSpinEditCycleNr.Buttons5"))), ((DevExpress.XtraEditors.ImageLocation)(resources.GetObject("_repItemSpinEditCycleNr.Buttons6"))), ((System.Drawing.Image)(resources.GetObject("_repItemSpinEditCycleNr.Buttons7"))), new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject1, resources.GetString("_repItemSpinEditCycleNr.Buttons8"), resources.GetObject("_repItemSpinEditCycleNr.Buttons9"), ((DevExpress.Utils.SuperToolTip)(resources.GetObject("_repItemSpinEditCycleNr.Buttons10"))), ((bool)(resources.GetObject("_repItemSpinEditCycleNr.Buttons11"))))});
            this._repItemSpinEditCycleNr.HideSelection = false;
            this._repItemSpinEditCycleNr.IsFloatValue = false;
            this._repItemSpinEditCycleNr.Mask.EditMask = resources.GetString("_repItemSpinEditCycleNr.Mask.EditMask");
            this._repItemSpinEditCycleNr.MaxValue = new decimal(new int[] {
            99,
            0,
            0,
            0});
            this._repItemSpinEditCycleNr.MinValue = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this._repItemSpinEditCycleNr.Name = "_repItemSpinEditCycleNr";
            this._repItemSpinEditCycleNr.EditValueChanged += new System.EventHandler(this.RepItemSpinEditCycleNrEditValueChanged);
            // 
            // pnlProgramButtons
            // 
            this.pnlProgramButtons.Appearance.BackColor = System.Drawing.Color.FromArgb(212, 226, 239);
            this.pnlProgramButtons.Appearance.Options.UseBackColor = true;
            this.pnlProgramButtons.Controls.Add(this.btnProgRemove);
            this.pnlProgramButtons.Controls.Add(this.btnProgAdd);
            this.pnlProgramButtons.Controls.Add(this.btnProgMoveUp);
            this.pnlProgramButtons.Controls.Add(this.btnProgMoveDown);
            this.cuiStyleProvider1.SetCUIColorScheme(this.pnlProgramButtons, cuiColorScheme9);
            resources.ApplyResources(this.pnlProgramButtons, "pnlProgramButtons");
            this.pnlProgramButtons.Name = "pnlProgramButtons";
            // 
            // btnProgRemove
            // 
            this.cuiStyleProvider1.SetCUIColorScheme(this.btnProgRemove, cuiColorScheme10);
            this.cuiButtonProvider1.SetCUIImage(this.btnProgRemove, "DeleteWhite");
            this.btnProgRemove.Image = ((System.Drawing.Image)(resources.GetObject("btnProgRemove.Image")));
            this.btnProgRemove.ImageLocation = DevExpress.XtraEditors.ImageLocation.MiddleCenter;
            resources.ApplyResources(this.btnProgRemove, "btnProgRemove");
            this.btnProgRemove.LookAndFeel.SkinName = "CUI 30";
            this.btnProgRemove.LookAndFeel.UseDefaultLookAndFeel = false;
            this.btnProgRemove.Name = "btnProgRemove";
            this.btnProgRemove.Click += new System.EventHandler(this.RemoveProgramClick);
            // 
            // btnProgAdd
            // 
            this.cuiStyleProvider1.SetCUIColorScheme(this.btnProgAdd, cuiColorScheme11);
            this.cuiButtonProvider1.SetCUIImage(this.btnProgAdd, "AddWhite");
            this.btnProgAdd.Image = ((System.Drawing.Image)(resources.GetObject("btnProgAdd.Image")));
            this.btnProgAdd.ImageLocation = DevExpress.XtraEditors.ImageLocation.MiddleCenter;
            resources.ApplyResources(this.btnProgAdd, "btnProgAdd");
            this.btnProgAdd.LookAndFeel.SkinName = "CUI 30";
            this.btnProgAdd.LookAndFeel.UseDefaultLookAndFeel = false;
            this.btnProgAdd.Name = "btnProgAdd";
            this.btnProgAdd.Click += new System.EventHandler(this.AddProgramClick);
            // 
            // btnProgMoveUp
            // 
            this.cuiStyleProvider1.SetCUIColorScheme(this.btnProgMoveUp, cuiColorScheme12);
            this.btnProgMoveUp.Image = ((System.Drawing.Image)(resources.GetObject("btnProgMoveUp.Image")));
            this.btnProgMoveUp.ImageLocation = DevExpress.XtraEditors.ImageLocation.MiddleCenter;
            resources.ApplyResources(this.btnProgMoveUp, "btnProgMoveUp");
            this.btnProgMoveUp.LookAndFeel.SkinName = "CUI 30";
            this.btnProgMoveUp.LookAndFeel.UseDefaultLookAndFeel = false;
            this.btnProgMoveUp.Name = "btnProgMoveUp";
            this.btnProgMoveUp.Click += new System.EventHandler(this.BtnProgMoveUpClick);
            // 
            // btnProgMoveDown
            // 
            this.cuiStyleProvider1.SetCUIColorScheme(this.btnProgMoveDown, cuiColorScheme13);
            this.btnProgMoveDown.Image = ((System.Drawing.Image)(resources.GetObject("btnProgMoveDown.Image")));
            this.btnProgMoveDown.ImageLocation = DevExpress.XtraEditors.ImageLocation.MiddleCenter;
            resources.ApplyResources(this.btnProgMoveDown, "btnProgMoveDown");
            this.btnProgMoveDown.LookAndFeel.SkinName = "CUI 30";
            this.btnProgMoveDown.LookAndFeel.UseDefaultLookAndFeel = false;
            this.btnProgMoveDown.Name = "btnProgMoveDown";
            this.btnProgMoveDown.Click += new System.EventHandler(this.BtnProgMoveDownClick);
            // 
            // grpMeasurement
            // 
            this.grpMeasurement.BackColor = System.Drawing.Color.FromArgb(212, 226, 239);
            this.grpMeasurement.BorderColor = System.Drawing.Color.FromArgb(250, 250, 250);
            this.grpMeasurement.Controls.Add(this.pnlSampleVolume);
            this.grpMeasurement.Controls.Add(this.pnlDyeList);
            this.grpMeasurement.Controls.Add(this.btnDetectionFormat);
            cuiColorScheme14.Config = "Control.GroupLevel1";
            this.cuiStyleProvider1.SetCUIColorScheme(this.grpMeasurement, cuiColorScheme14);
            resources.ApplyResources(this.grpMeasurement, "grpMeasurement");
            this.grpMeasurement.ForeColor = System.Drawing.Color.FromArgb(0, 0, 0);
            this.grpMeasurement.HeaderColor = System.Drawing.Color.FromArgb(228, 238, 245);
            this.grpMeasurement.HeaderPanelHeight = 20;
            this.grpMeasurement.Name = "grpMeasurement";
            // 
            // pnlSampleVolume
            // 
            this.pnlSampleVolume.Appearance.BackColor = System.Drawing.Color.FromArgb(212, 226, 239);
            this.pnlSampleVolume.Appearance.Options.UseBackColor = true;
            this.pnlSampleVolume.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.pnlSampleVolume.Controls.Add(this.lblSampleVolume);
            this.pnlSampleVolume.Controls.Add(this.spinEditSampleVolume);
            this.pnlSampleVolume.Controls.Add(this.lblSampleVolumeMeasureUnit);
            this.cuiStyleProvider1.SetCUIColorScheme(this.pnlSampleVolume, cuiColorScheme15);
            resources.ApplyResources(this.pnlSampleVolume, "pnlSampleVolume");
            this.pnlSampleVolume.Name = "pnlSampleVolume";
            // 
            // lblSampleVolume
            // 
            resources.ApplyResources(this.lblSampleVolume, "lblSampleVolume");
            this.cuiStyleProvider1.SetCUIColorScheme(this.lblSampleVolume, cuiColorScheme16);
            this.lblSampleVolume.Name = "lblSampleVolume";
            // 
            // spinEditSampleVolume
            // 
            this.cuiStyleProvider1.SetCUIColorScheme(this.spinEditSampleVolume, cuiColorScheme17);
            resources.ApplyResources(this.spinEditSampleVolume, "spinEditSampleVolume");
            this.spinEditSampleVolume.Name = "spinEditSampleVolume";
            this.spinEditSampleVolume.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.spinEditSampleVolume.Properties.DisplayFormat.FormatString = "n0";
            this.spinEditSampleVolume.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.spinEditSampleVolume.Properties.EditFormat.FormatString = "n0";
            this.spinEditSampleVolume.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.spinEditSampleVolume.Properties.LookAndFeel.SkinName = "CUI 30";
            this.spinEditSampleVolume.Properties.LookAndFeel.UseDefaultLookAndFeel = false;
            this.spinEditSampleVolume.Properties.Mask.EditMask = resources.GetString("spinEditSampleVolume.Properties.Mask.EditMask");
            // 
            // lblSampleVolumeMeasureUnit
            // 
            resources.ApplyResources(this.lblSampleVolumeMeasureUnit, "lblSampleVolumeMeasureUnit");
            this.cuiStyleProvider1.SetCUIColorScheme(this.lblSampleVolumeMeasureUnit, cuiColorScheme18);
            this.lblSampleVolumeMeasureUnit.Name = "lblSampleVolumeMeasureUnit";
            // 
            // pnlDyeList
            // 
            this.pnlDyeList.Appearance.BackColor = System.Drawing.Color.FromArgb(212, 226, 239);
            this.pnlDyeList.Appearance.Options.UseBackColor = true;
            this.pnlDyeList.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.pnlDyeList.Controls.Add(this.lblDyes);
            this.pnlDyeList.Controls.Add(this.lblDye4Name);
            this.pnlDyeList.Controls.Add(this.lblDye1Label);
            this.pnlDyeList.Controls.Add(this.lblDye3Name);
            this.pnlDyeList.Controls.Add(this.lblDye2Label);
            this.pnlDyeList.Controls.Add(this.lblDye3Label);
            this.pnlDyeList.Controls.Add(this.lblDye4Label);
            this.pnlDyeList.Controls.Add(this.lblDye2Name);
            this.pnlDyeList.Controls.Add(this.lblDye1Name);
            this.cuiStyleProvider1.SetCUIColorScheme(this.pnlDyeList, cuiColorScheme19);
            resources.ApplyResources(this.pnlDyeList, "pnlDyeList");
            this.pnlDyeList.Name = "pnlDyeList";
            // 
            // lblDyes
            // 
            resources.ApplyResources(this.lblDyes, "lblDyes");
            this.cuiStyleProvider1.SetCUIColorScheme(this.lblDyes, cuiColorScheme20);
            this.lblDyes.Name = "lblDyes";
            // 
            // lblDye4Name
            // 
            resources.ApplyResources(this.lblDye4Name, "lblDye4Name");
            this.cuiStyleProvider1.SetCUIColorScheme(this.lblDye4Name, cuiColorScheme21);
            this.lblDye4Name.Name = "lblDye4Name";
            // 
            // lblDye1Label
            // 
            resources.ApplyResources(this.lblDye1Label, "lblDye1Label");
            this.cuiStyleProvider1.SetCUIColorScheme(this.lblDye1Label, cuiColorScheme22);
            this.lblDye1Label.Name = "lblDye1Label";
            // 
            // lblDye3Name
            // 
            resources.ApplyResources(this.lblDye3Name, "lblDye3Name");
            this.cuiStyleProvider1.SetCUIColorScheme(this.lblDye3Name, cuiColorScheme23);
            this.lblDye3Name.Name = "lblDye3Name";
            // 
            // lblDye2Label
            // 
            resources.ApplyResources(this.lblDye2Label, "lblDye2Label");
            this.cuiStyleProvider1.SetCUIColorScheme(this.lblDye2Label, cuiColorScheme24);
            this.lblDye2Label.Name = "lblDye2Label";
            // 
            // lblDye3Label
            // 
            resources.ApplyResources(this.lblDye3Label, "lblDye3Label");
            this.cuiStyleProvider1.SetCUIColorScheme(this.lblDye3Label, cuiColorScheme25);
            this.lblDye3Label.Name = "lblDye3Label";
            // 
            // lblDye4Label
            // 
            resources.ApplyResources(this.lblDye4Label, "lblDye4Label");
            this.cuiStyleProvider1.SetCUIColorScheme(this.lblDye4Label, cuiColorScheme26);
            this.lblDye4Label.Name = "lblDye4Label";
            // 
            // lblDye2Name
            // 
            resources.ApplyResources(this.lblDye2Name, "lblDye2Name");
            this.cuiStyleProvider1.SetCUIColorScheme(this.lblDye2Name, cuiColorScheme27);
            this.lblDye2Name.Name = "lblDye2Name";
            // 
            // lblDye1Name
            // 
            resources.ApplyResources(this.lblDye1Name, "lblDye1Name");
            this.cuiStyleProvider1.SetCUIColorScheme(this.lblDye1Name, cuiColorScheme28);
            this.lblDye1Name.Name = "lblDye1Name";
            // 
            // btnDetectionFormat
            // 
            this.cuiButtonProvider1.SetButtonKind(this.btnDetectionFormat, Telvimex.DMCore.CUI.ButtonKind.Secondary);
            this.cuiStyleProvider1.SetCUIColorScheme(this.btnDetectionFormat, cuiColorScheme29);
            resources.ApplyResources(this.btnDetectionFormat, "btnDetectionFormat");
            this.btnDetectionFormat.LookAndFeel.SkinName = "CUI 30";
            this.btnDetectionFormat.LookAndFeel.UseDefaultLookAndFeel = false;
            this.btnDetectionFormat.Name = "btnDetectionFormat";
            this.btnDetectionFormat.Click += new System.EventHandler(this.DetectionFormatClick);
            // 
            // grpStepDefinition
            // 
            this.grpStepDefinition.BackColor = System.Drawing.Color.FromArgb(212, 226, 239);
            this.grpStepDefinition.BorderColor = System.Drawing.Color.FromArgb(250, 250, 250);
            this.grpStepDefinition.Controls.Add(this.gridStepDefinition);
            this.grpStepDefinition.Controls.Add(this.pnlStepArrowsAndProperties);
            cuiColorScheme30.Config = "Control.GroupLevel1";
            this.cuiStyleProvider1.SetCUIColorScheme(this.grpStepDefinition, cuiColorScheme30);
            resources.ApplyResources(this.grpStepDefinition, "grpStepDefinition");
            this.grpStepDefinition.ForeColor = System.Drawing.Color.FromArgb(0, 0, 0);
            this.grpStepDefinition.HeaderColor = System.Drawing.Color.FromArgb(228, 238, 245);
            this.grpStepDefinition.HeaderPanelHeight = 20;
            this.grpStepDefinition.Name = "grpStepDefinition";
            // 
            // gridStepDefinition
            // 
            this.gridStepDefinition.ContextMenuStrip = this.contextMenuStripSteps;
            cuiColorScheme31.Config = "Control.SelectionColor";
            this.cuiStyleProvider1.SetCUIColorScheme(this.gridStepDefinition, cuiColorScheme31);
            resources.ApplyResources(this.gridStepDefinition, "gridStepDefinition");
            this.gridStepDefinition.EmbeddedNavigator.Appearance.Font = new System.Drawing.Font("Arial", 11F);
            this.gridStepDefinition.EmbeddedNavigator.Appearance.Options.UseFont = true;
            this.gridStepDefinition.LookAndFeel.SkinName = "CUI 30";
            this.gridStepDefinition.LookAndFeel.UseDefaultLookAndFeel = false;
            this.gridStepDefinition.MainView = this.gridViewStepDefinition;
            this.gridStepDefinition.Name = "gridStepDefinition";
            this.gridStepDefinition.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridViewStepDefinition,
            this.gridView2});
            // 
            // contextMenuStripSteps
            // 
            this.cuiStyleProvider1.SetCUIColorScheme(this.contextMenuStripSteps, cuiColorScheme32);
            this.contextMenuStripSteps.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItemAddStep,
            this.toolStripSeparator1,
            this.toolStripMenuItemRemoveStep});
            this.contextMenuStripSteps.Name = "contextMenuStripSteps";
            resources.ApplyResources(this.contextMenuStripSteps, "contextMenuStripSteps");
            // 
            // toolStripMenuItemAddStep
            // 
            this.toolStripMenuItemAddStep.Name = "toolStripMenuItemAddStep";
            resources.ApplyResources(this.toolStripMenuItemAddStep, "toolStripMenuItemAddStep");
            this.toolStripMenuItemAddStep.Click += new System.EventHandler(this.AddStepClick);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            // 
            // toolStripMenuItemRemoveStep
            // 
            this.toolStripMenuItemRemoveStep.Name = "toolStripMenuItemRemoveStep";
            resources.ApplyResources(this.toolStripMenuItemRemoveStep, "toolStripMenuItemRemoveStep");
            this.toolStripMenuItemRemoveStep.Click += new System.EventHandler(this.RemoveStepClick);
            // 
            // gridViewStepDefinition
            // 
            this.gridViewStepDefinition.ActiveFilterEnabled = false;
            this.gridViewStepDefinition.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.gridViewStepDefinition.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this._colStep,
            this._colTemperature,
            this._colMeasurement});
            this.gridViewStepDefinition.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.RowFocus;
            this.gridViewStepDefinition.GridControl = this.gridStepDefinition;
            this.gridViewStepDefinition.GroupFooterShowMode = DevExpress.XtraGrid.Views.Grid.GroupFooterShowMode.Hidden;
            this.gridViewStepDefinition.Name = "gridViewStepDefinition";
            this.gridViewStepDefinition.OptionsBehavior.AllowAddRows = DevExpress.Utils.DefaultBoolean.False;
            this.gridViewStepDefinition.OptionsBehavior.AllowDeleteRows = DevExpress.Utils.DefaultBoolean.False;
            this.gridViewStepDefinition.OptionsBehavior.AutoUpdateTotalSummary = false;
            this.gridViewStepDefinition.OptionsBehavior.Editable = false;
            this.gridViewStepDefinition.OptionsBehavior.ReadOnly = true;
            this.gridViewStepDefinition.OptionsCustomization.AllowColumnMoving = false;
            this.gridViewStepDefinition.OptionsCustomization.AllowColumnResizing = false;
            this.gridViewStepDefinition.OptionsCustomization.AllowFilter = false;
            this.gridViewStepDefinition.OptionsCustomization.AllowGroup = false;
            this.gridViewStepDefinition.OptionsCustomization.AllowQuickHideColumns = false;
            this.gridViewStepDefinition.OptionsCustomization.AllowSort = false;
            this.gridViewStepDefinition.OptionsDetail.EnableMasterViewMode = false;
            this.gridViewStepDefinition.OptionsDetail.ShowDetailTabs = false;
            this.gridViewStepDefinition.OptionsDetail.SmartDetailExpand = false;
            this.gridViewStepDefinition.OptionsFilter.AllowColumnMRUFilterList = false;
            this.gridViewStepDefinition.OptionsFilter.AllowFilterEditor = false;
            this.gridViewStepDefinition.OptionsFilter.AllowMRUFilterList = false;
            this.gridViewStepDefinition.OptionsLayout.Columns.StoreAllOptions = true;
            this.gridViewStepDefinition.OptionsLayout.Columns.StoreAppearance = true;
            this.gridViewStepDefinition.OptionsLayout.StoreAllOptions = true;
            this.gridViewStepDefinition.OptionsLayout.StoreAppearance = true;
            this.gridViewStepDefinition.OptionsMenu.EnableColumnMenu = false;
            this.gridViewStepDefinition.OptionsMenu.EnableFooterMenu = false;
            this.gridViewStepDefinition.OptionsMenu.EnableGroupPanelMenu = false;
            this.gridViewStepDefinition.OptionsMenu.ShowGroupSortSummaryItems = false;
            this.gridViewStepDefinition.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.gridViewStepDefinition.OptionsView.EnableAppearanceEvenRow = true;
            this.gridViewStepDefinition.OptionsView.ShowGroupPanel = false;
            this.gridViewStepDefinition.OptionsView.ShowIndicator = false;
            this.gridViewStepDefinition.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.GridViewStepDefinitionFocusedRowChanged);
            this.gridViewStepDefinition.DataSourceChanged += new System.EventHandler(this.GridViewStepDefinitionDataSourceChanged);
            // 
            // _colStep
            // 
            resources.ApplyResources(this._colStep, "_colStep");
            this._colStep.FieldName = "StepNr";
            this._colStep.FilterMode = DevExpress.XtraGrid.ColumnFilterMode.DisplayText;
            this._colStep.Name = "_colStep";
            // 
            // _colTemperature
            // 
            resources.ApplyResources(this._colTemperature, "_colTemperature");
            this._colTemperature.FieldName = "TemperatureDescription";
            this._colTemperature.Name = "_colTemperature";
            this._colTemperature.UnboundType = DevExpress.Data.UnboundColumnType.String;
            // 
            // _colMeasurement
            // 
            resources.ApplyResources(this._colMeasurement, "_colMeasurement");
            this._colMeasurement.FieldName = "AcquisitionMode";
            this._colMeasurement.Name = "_colMeasurement";
            // 
            // gridView2
            // 
            this.gridView2.GridControl = this.gridStepDefinition;
            this.gridView2.Name = "gridView2";
            // 
            // pnlStepArrowsAndProperties
            // 
            this.pnlStepArrowsAndProperties.Appearance.BackColor = System.Drawing.Color.FromArgb(212, 226, 239);
            this.pnlStepArrowsAndProperties.Appearance.Options.UseBackColor = true;
            this.pnlStepArrowsAndProperties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.pnlStepArrowsAndProperties.Controls.Add(this.pnlStepProperties);
            this.pnlStepArrowsAndProperties.Controls.Add(this.pnlStepButtons);
            this.cuiStyleProvider1.SetCUIColorScheme(this.pnlStepArrowsAndProperties, cuiColorScheme33);
            resources.ApplyResources(this.pnlStepArrowsAndProperties, "pnlStepArrowsAndProperties");
            this.pnlStepArrowsAndProperties.Name = "pnlStepArrowsAndProperties";
            // 
            // pnlStepProperties
            // 
            this.pnlStepProperties.Appearance.BackColor = System.Drawing.Color.FromArgb(212, 226, 239);
            this.pnlStepProperties.Appearance.Options.UseBackColor = true;
            this.pnlStepProperties.Controls.Add(this.grpStepTouchDown);
            this.pnlStepProperties.Controls.Add(this.grpStepMeasurement);
            this.pnlStepProperties.Controls.Add(this.grpStepGradient);
            this.pnlStepProperties.Controls.Add(this.grpStepTemperature);
            this.cuiStyleProvider1.SetCUIColorScheme(this.pnlStepProperties, cuiColorScheme34);
            resources.ApplyResources(this.pnlStepProperties, "pnlStepProperties");
            this.pnlStepProperties.Name = "pnlStepProperties";
            // 
            // grpStepTouchDown
            // 
            this.grpStepTouchDown.BackColor = System.Drawing.Color.FromArgb(228, 238, 245);
            this.grpStepTouchDown.BorderColor = System.Drawing.Color.FromArgb(250, 250, 250);
            this.grpStepTouchDown.Controls.Add(this.spinEditStepTouchDownTempChange);
            this.grpStepTouchDown.Controls.Add(this.lblStepTouchDownDelayMeasureUnit);
            this.grpStepTouchDown.Controls.Add(this.spinEditStepTouchDownDelay);
            this.grpStepTouchDown.Controls.Add(this.lblStepTouchDownDelay);
            this.grpStepTouchDown.Controls.Add(this.lblStepTouchDownLandingTempMeasureUnit);
            this.grpStepTouchDown.Controls.Add(this.spinEditStepTouchDownLandingTemperature);
            this.grpStepTouchDown.Controls.Add(this.lblStepTouchDownLandingTemperature);
            this.grpStepTouchDown.Controls.Add(this.lblStepTouchDownTemperatureChangeMeasureUnit);
            this.grpStepTouchDown.Controls.Add(this.lblStepTouchDownTemperatureChange);
            cuiColorScheme35.Config = "Control.GroupLevel2";
            this.cuiStyleProvider1.SetCUIColorScheme(this.grpStepTouchDown, cuiColorScheme35);
            this.grpStepTouchDown.ForeColor = System.Drawing.Color.FromArgb(0, 0, 0);
            this.grpStepTouchDown.HeaderColor = System.Drawing.Color.FromArgb(242, 247, 250);
            this.grpStepTouchDown.HeaderPanelHeight = 20;
            resources.ApplyResources(this.grpStepTouchDown, "grpStepTouchDown");
            this.grpStepTouchDown.Name = "grpStepTouchDown";
            this.toolTipControllerGradientRdGrp.SetToolTip(this.grpStepTouchDown, resources.GetString("grpStepTouchDown.ToolTip"));
            this.grpStepTouchDown.MouseLeave += new System.EventHandler(this.StepDetailsMouseLeave);
            // 
            // spinEditStepTouchDownTempChange
            // 
            this.cuiStyleProvider1.SetCUIColorScheme(this.spinEditStepTouchDownTempChange, cuiColorScheme36);
            resources.ApplyResources(this.spinEditStepTouchDownTempChange, "spinEditStepTouchDownTempChange");
            this.spinEditStepTouchDownTempChange.Name = "spinEditStepTouchDownTempChange";
            this.spinEditStepTouchDownTempChange.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.spinEditStepTouchDownTempChange.Properties.EditFormat.FormatString = "0.0";
            this.spinEditStepTouchDownTempChange.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.spinEditStepTouchDownTempChange.Properties.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.spinEditStepTouchDownTempChange.Properties.LookAndFeel.SkinName = "CUI 30";
            this.spinEditStepTouchDownTempChange.Properties.LookAndFeel.UseDefaultLookAndFeel = false;
            this.spinEditStepTouchDownTempChange.Properties.Mask.EditMask = resources.GetString("spinEditStepTouchDownTempChange.Properties.Mask.EditMask");
            // 
            // lblStepTouchDownDelayMeasureUnit
            // 
            this.cuiStyleProvider1.SetCUIColorScheme(this.lblStepTouchDownDelayMeasureUnit, cuiColorScheme37);
            resources.ApplyResources(this.lblStepTouchDownDelayMeasureUnit, "lblStepTouchDownDelayMeasureUnit");
            this.lblStepTouchDownDelayMeasureUnit.Name = "lblStepTouchDownDelayMeasureUnit";
            // 
            // spinEditStepTouchDownDelay
            // 
            this.cuiStyleProvider1.SetCUIColorScheme(this.spinEditStepTouchDownDelay, cuiColorScheme38);
            resources.ApplyResources(this.spinEditStepTouchDownDelay, "spinEditStepTouchDownDelay");
            this.spinEditStepTouchDownDelay.Name = "spinEditStepTouchDownDelay";
            this.spinEditStepTouchDownDelay.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.spinEditStepTouchDownDelay.Properties.IsFloatValue = false;
            this.spinEditStepTouchDownDelay.Properties.LookAndFeel.SkinName = "CUI 30";
            this.spinEditStepTouchDownDelay.Properties.LookAndFeel.UseDefaultLookAndFeel = false;
            this.spinEditStepTouchDownDelay.Properties.Mask.EditMask = resources.GetString("spinEditStepTouchDownDelay.Properties.Mask.EditMask");
            // 
            // lblStepTouchDownDelay
            // 
            resources.ApplyResources(this.lblStepTouchDownDelay, "lblStepTouchDownDelay");
            this.cuiStyleProvider1.SetCUIColorScheme(this.lblStepTouchDownDelay, cuiColorScheme39);
            this.lblStepTouchDownDelay.Name = "lblStepTouchDownDelay";
            // 
            // lblStepTouchDownLandingTempMeasureUnit
            // 
            this.cuiStyleProvider1.SetCUIColorScheme(this.lblStepTouchDownLandingTempMeasureUnit, cuiColorScheme40);
            resources.ApplyResources(this.lblStepTouchDownLandingTempMeasureUnit, "lblStepTouchDownLandingTempMeasureUnit");
            this.lblStepTouchDownLandingTempMeasureUnit.Name = "lblStepTouchDownLandingTempMeasureUnit";
            // 
            // spinEditStepTouchDownLandingTemperature
            // 
            this.cuiStyleProvider1.SetCUIColorScheme(this.spinEditStepTouchDownLandingTemperature, cuiColorScheme41);
            resources.ApplyResources(this.spinEditStepTouchDownLandingTemperature, "spinEditStepTouchDownLandingTemperature");
            this.spinEditStepTouchDownLandingTemperature.Name = "spinEditStepTouchDownLandingTemperature";
            this.spinEditStepTouchDownLandingTemperature.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.spinEditStepTouchDownLandingTemperature.Properties.IsFloatValue = false;
            this.spinEditStepTouchDownLandingTemperature.Properties.LookAndFeel.SkinName = "CUI 30";
            this.spinEditStepTouchDownLandingTemperature.Properties.LookAndFeel.UseDefaultLookAndFeel = false;
            this.spinEditStepTouchDownLandingTemperature.Properties.Mask.EditMask = resources.GetString("spinEditStepTouchDownLandingTemperature.Properties.Mask.EditMask");
            // 
            // lblStepTouchDownLandingTemperature
            // 
            resources.ApplyResources(this.lblStepTouchDownLandingTemperature, "lblStepTouchDownLandingTemperature");
            this.cuiStyleProvider1.SetCUIColorScheme(this.lblStepTouchDownLandingTemperature, cuiColorScheme42);
            this.lblStepTouchDownLandingTemperature.Name = "lblStepTouchDownLandingTemperature";
            // 
            // lblStepTouchDownTemperatureChangeMeasureUnit
            // 
            this.cuiStyleProvider1.SetCUIColorScheme(this.lblStepTouchDownTemperatureChangeMeasureUnit, cuiColorScheme43);
            resources.ApplyResources(this.lblStepTouchDownTemperatureChangeMeasureUnit, "lblStepTouchDownTemperatureChangeMeasureUnit");
            this.lblStepTouchDownTemperatureChangeMeasureUnit.Name = "lblStepTouchDownTemperatureChangeMeasureUnit";
            // 
            // lblStepTouchDownTemperatureChange
            // 
            resources.ApplyResources(this.lblStepTouchDownTemperatureChange, "lblStepTouchDownTemperatureChange");
            this.cuiStyleProvider1.SetCUIColorScheme(this.lblStepTouchDownTemperatureChange, cuiColorScheme44);
            this.lblStepTouchDownTemperatureChange.LookAndFeel.SkinName = "CUI 30";
            this.lblStepTouchDownTemperatureChange.LookAndFeel.UseDefaultLookAndFeel = false;
            this.lblStepTouchDownTemperatureChange.Name = "lblStepTouchDownTemperatureChange";
            // 
            // grpStepMeasurement
            // 
            this.grpStepMeasurement.BackColor = System.Drawing.Color.FromArgb(228, 238, 245);
            this.grpStepMeasurement.BorderColor = System.Drawing.Color.FromArgb(250, 250, 250);
            this.grpStepMeasurement.Controls.Add(this.spinEditStepMeasurement);
            this.grpStepMeasurement.Controls.Add(this.lblStepMeasurementUnit);
            this.grpStepMeasurement.Controls.Add(this.rdGrpStepMeasurementType);
            cuiColorScheme45.Config = "Control.GroupLevel2";
            this.cuiStyleProvider1.SetCUIColorScheme(this.grpStepMeasurement, cuiColorScheme45);
            this.grpStepMeasurement.ForeColor = System.Drawing.Color.FromArgb(0, 0, 0);
            this.grpStepMeasurement.HeaderColor = System.Drawing.Color.FromArgb(242, 247, 250);
            this.grpStepMeasurement.HeaderPanelHeight = 20;
            resources.ApplyResources(this.grpStepMeasurement, "grpStepMeasurement");
            this.grpStepMeasurement.Name = "grpStepMeasurement";
            this.grpStepMeasurement.MouseLeave += new System.EventHandler(this.StepDetailsMouseLeave);
            // 
            // spinEditStepMeasurement
            // 
            this.cuiStyleProvider1.SetCUIColorScheme(this.spinEditStepMeasurement, cuiColorScheme46);
            resources.ApplyResources(this.spinEditStepMeasurement, "spinEditStepMeasurement");
            this.spinEditStepMeasurement.Name = "spinEditStepMeasurement";
            this.spinEditStepMeasurement.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.spinEditStepMeasurement.Properties.IsFloatValue = false;
            this.spinEditStepMeasurement.Properties.LookAndFeel.SkinName = "CUI 30";
            this.spinEditStepMeasurement.Properties.LookAndFeel.UseDefaultLookAndFeel = false;
            this.spinEditStepMeasurement.Properties.Mask.EditMask = resources.GetString("spinEditStepMeasurement.Properties.Mask.EditMask");
            // 
            // lblStepMeasurementUnit
            // 
            resources.ApplyResources(this.lblStepMeasurementUnit, "lblStepMeasurementUnit");
            this.cuiStyleProvider1.SetCUIColorScheme(this.lblStepMeasurementUnit, cuiColorScheme47);
            this.lblStepMeasurementUnit.Name = "lblStepMeasurementUnit";
            // 
            // rdGrpStepMeasurementType
            // 
            this.cuiStyleProvider1.SetCUIColorScheme(this.rdGrpStepMeasurementType, cuiColorScheme48);
            resources.ApplyResources(this.rdGrpStepMeasurementType, "rdGrpStepMeasurementType");
            this.rdGrpStepMeasurementType.Name = "rdGrpStepMeasurementType";
            this.rdGrpStepMeasurementType.Properties.Appearance.BackColor = System.Drawing.Color.FromArgb(228, 238, 245);
            this.rdGrpStepMeasurementType.Properties.Appearance.Options.UseBackColor = true;
            this.rdGrpStepMeasurementType.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.rdGrpStepMeasurementType.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
            new DevExpress.XtraEditors.Controls.RadioGroupItem(resources.GetObject("rdGrpStepMeasurementType.Properties.Items"), resources.GetString("rdGrpStepMeasurementType.Properties.Items1")),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(resources.GetObject("rdGrpStepMeasurementType.Properties.Items2"), resources.GetString("rdGrpStepMeasurementType.Properties.Items3")),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(resources.GetObject("rdGrpStepMeasurementType.Properties.Items4"), resources.GetString("rdGrpStepMeasurementType.Properties.Items5"))});
            this.rdGrpStepMeasurementType.Properties.LookAndFeel.SkinName = "CUI 30";
            this.rdGrpStepMeasurementType.Properties.LookAndFeel.UseDefaultLookAndFeel = false;
            this.rdGrpStepMeasurementType.EditValueChanged += new System.EventHandler(this.StepMeasurementTypeEditValueChanged);
            // 
            // grpStepGradient
            // 
            this.grpStepGradient.BackColor = System.Drawing.Color.FromArgb(228, 238, 245);
            this.grpStepGradient.BorderColor = System.Drawing.Color.FromArgb(250, 250, 250);
            this.grpStepGradient.Controls.Add(this.btnGradientDetails);
            this.grpStepGradient.Controls.Add(this.lblGradientColumnFirstTargetTemp);
            this.grpStepGradient.Controls.Add(this.lblGradientColumnLastTargetTempMeasureUnit);
            this.grpStepGradient.Controls.Add(this.spinEditStepGradientColumnFirstTargetTemp);
            this.grpStepGradient.Controls.Add(this.spinEditstepGradientColumnLastTargetTemp);
            this.grpStepGradient.Controls.Add(this.lblGradientColumnLastTargetTemp);
            this.grpStepGradient.Controls.Add(this.lblGradientColumnFirstTargetTempMeasureUnit);
            cuiColorScheme49.Config = "Control.GroupLevel2";
            this.cuiStyleProvider1.SetCUIColorScheme(this.grpStepGradient, cuiColorScheme49);
            this.grpStepGradient.ForeColor = System.Drawing.Color.FromArgb(0, 0, 0);
            this.grpStepGradient.HeaderColor = System.Drawing.Color.FromArgb(242, 247, 250);
            this.grpStepGradient.HeaderPanelHeight = 20;
            resources.ApplyResources(this.grpStepGradient, "grpStepGradient");
            this.grpStepGradient.Name = "grpStepGradient";
            this.toolTipControllerGradientRdGrp.SetToolTip(this.grpStepGradient, resources.GetString("grpStepGradient.ToolTip"));
            // 
            // btnGradientDetails
            // 
            this.cuiButtonProvider1.SetButtonKind(this.btnGradientDetails, Telvimex.DMCore.CUI.ButtonKind.Secondary);
            this.cuiStyleProvider1.SetCUIColorScheme(this.btnGradientDetails, cuiColorScheme50);
            resources.ApplyResources(this.btnGradientDetails, "btnGradientDetails");
            this.btnGradientDetails.LookAndFeel.SkinName = "CUI 30";
            this.btnGradientDetails.LookAndFeel.UseDefaultLookAndFeel = false;
            this.btnGradientDetails.Name = "btnGradientDetails";
            this.btnGradientDetails.Click += new System.EventHandler(this.BtnGradientDetailsClick);
            // 
            // lblGradientColumnFirstTargetTemp
            // 
            resources.ApplyResources(this.lblGradientColumnFirstTargetTemp, "lblGradientColumnFirstTargetTemp");
            this.cuiStyleProvider1.SetCUIColorScheme(this.lblGradientColumnFirstTargetTemp, cuiColorScheme51);
            this.lblGradientColumnFirstTargetTemp.Name = "lblGradientColumnFirstTargetTemp";
            // 
            // lblGradientColumnLastTargetTempMeasureUnit
            // 
            this.cuiStyleProvider1.SetCUIColorScheme(this.lblGradientColumnLastTargetTempMeasureUnit, cuiColorScheme52);
            resources.ApplyResources(this.lblGradientColumnLastTargetTempMeasureUnit, "lblGradientColumnLastTargetTempMeasureUnit");
            this.lblGradientColumnLastTargetTempMeasureUnit.Name = "lblGradientColumnLastTargetTempMeasureUnit";
            // 
            // spinEditStepGradientColumnFirstTargetTemp
            // 
            this.cuiStyleProvider1.SetCUIColorScheme(this.spinEditStepGradientColumnFirstTargetTemp, cuiColorScheme53);
            resources.ApplyResources(this.spinEditStepGradientColumnFirstTargetTemp, "spinEditStepGradientColumnFirstTargetTemp");
            this.spinEditStepGradientColumnFirstTargetTemp.Name = "spinEditStepGradientColumnFirstTargetTemp";
            this.spinEditStepGradientColumnFirstTargetTemp.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.spinEditStepGradientColumnFirstTargetTemp.Properties.IsFloatValue = false;
            this.spinEditStepGradientColumnFirstTargetTemp.Properties.LookAndFeel.SkinName = "CUI 30";
            this.spinEditStepGradientColumnFirstTargetTemp.Properties.LookAndFeel.UseDefaultLookAndFeel = false;
            this.spinEditStepGradientColumnFirstTargetTemp.Properties.Mask.EditMask = resources.GetString("spinEditStepGradientColumnFirstTargetTemp.Properties.Mask.EditMask");
            // 
            // spinEditstepGradientColumnLastTargetTemp
            // 
            this.cuiStyleProvider1.SetCUIColorScheme(this.spinEditstepGradientColumnLastTargetTemp, cuiColorScheme54);
            resources.ApplyResources(this.spinEditstepGradientColumnLastTargetTemp, "spinEditstepGradientColumnLastTargetTemp");
            this.spinEditstepGradientColumnLastTargetTemp.Name = "spinEditstepGradientColumnLastTargetTemp";
            this.spinEditstepGradientColumnLastTargetTemp.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.spinEditstepGradientColumnLastTargetTemp.Properties.IsFloatValue = false;
            this.spinEditstepGradientColumnLastTargetTemp.Properties.LookAndFeel.SkinName = "CUI 30";
            this.spinEditstepGradientColumnLastTargetTemp.Properties.LookAndFeel.UseDefaultLookAndFeel = false;
            this.spinEditstepGradientColumnLastTargetTemp.Properties.Mask.EditMask = resources.GetString("spinEditstepGradientColumnLastTargetTemp.Properties.Mask.EditMask");
            // 
            // lblGradientColumnLastTargetTemp
            // 
            resources.ApplyResources(this.lblGradientColumnLastTargetTemp, "lblGradientColumnLastTargetTemp");
            this.cuiStyleProvider1.SetCUIColorScheme(this.lblGradientColumnLastTargetTemp, cuiColorScheme55);
            this.lblGradientColumnLastTargetTemp.Name = "lblGradientColumnLastTargetTemp";
            // 
            // lblGradientColumnFirstTargetTempMeasureUnit
            // 
            this.cuiStyleProvider1.SetCUIColorScheme(this.lblGradientColumnFirstTargetTempMeasureUnit, cuiColorScheme56);
            resources.ApplyResources(this.lblGradientColumnFirstTargetTempMeasureUnit, "lblGradientColumnFirstTargetTempMeasureUnit");
            this.lblGradientColumnFirstTargetTempMeasureUnit.Name = "lblGradientColumnFirstTargetTempMeasureUnit";
            // 
            // grpStepTemperature
            // 
            this.grpStepTemperature.BackColor = System.Drawing.Color.FromArgb(228, 238, 245);
            this.grpStepTemperature.BorderColor = System.Drawing.Color.FromArgb(250, 250, 250);
            this.grpStepTemperature.Controls.Add(this.cmbStepMode);
            this.grpStepTemperature.Controls.Add(this.lblStepMode);
            this.grpStepTemperature.Controls.Add(this.lblStepTargetTemp);
            this.grpStepTemperature.Controls.Add(this.lblStepDauration);
            this.grpStepTemperature.Controls.Add(this.spinEditStepDuration);
            this.grpStepTemperature.Controls.Add(this.spinEditStepTargetTemp);
            this.grpStepTemperature.Controls.Add(this.lblTargetMeasureUnit);
            this.grpStepTemperature.Controls.Add(this.lblStepDuration);
            this.grpStepTemperature.Controls.Add(this.lblRampMeasureUnit);
            this.grpStepTemperature.Controls.Add(this.spinEditStepRamp);
            this.grpStepTemperature.Controls.Add(this.lblStepRamp);
            cuiColorScheme57.Config = "Control.GroupLevel2";
            this.cuiStyleProvider1.SetCUIColorScheme(this.grpStepTemperature, cuiColorScheme57);
            this.grpStepTemperature.ForeColor = System.Drawing.Color.FromArgb(0, 0, 0);
            this.grpStepTemperature.HeaderColor = System.Drawing.Color.FromArgb(242, 247, 250);
            this.grpStepTemperature.HeaderPanelHeight = 20;
            resources.ApplyResources(this.grpStepTemperature, "grpStepTemperature");
            this.grpStepTemperature.Name = "grpStepTemperature";
            this.grpStepTemperature.MouseLeave += new System.EventHandler(this.StepDetailsMouseLeave);
            // 
            // cmbStepMode
            // 
            this.cmbStepMode.CausesValidation = false;
            this.cuiStyleProvider1.SetCUIColorScheme(this.cmbStepMode, cuiColorScheme58);
            resources.ApplyResources(this.cmbStepMode, "cmbStepMode");
            this.cmbStepMode.Name = "cmbStepMode";
            this.cmbStepMode.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("cmbStepMode.Properties.Buttons"))))});
            this.cmbStepMode.Properties.Items.AddRange(new object[] {
            resources.GetString("cmbStepMode.Properties.Items"),
            resources.GetString("cmbStepMode.Properties.Items1"),
            resources.GetString("cmbStepMode.Properties.Items2")});
            this.cmbStepMode.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            // 
            // lblStepMode
            // 
            resources.ApplyResources(this.lblStepMode, "lblStepMode");
            this.cuiStyleProvider1.SetCUIColorScheme(this.lblStepMode, cuiColorScheme59);
            this.lblStepMode.LookAndFeel.SkinName = "CUI 30";
            this.lblStepMode.Name = "lblStepMode";
            // 
            // lblStepTargetTemp
            // 
            resources.ApplyResources(this.lblStepTargetTemp, "lblStepTargetTemp");
            this.cuiStyleProvider1.SetCUIColorScheme(this.lblStepTargetTemp, cuiColorScheme60);
            this.lblStepTargetTemp.LookAndFeel.SkinName = "CUI 30";
            this.lblStepTargetTemp.Name = "lblStepTargetTemp";
            // 
            // lblStepDauration
            // 
            this.cuiStyleProvider1.SetCUIColorScheme(this.lblStepDauration, cuiColorScheme61);
            resources.ApplyResources(this.lblStepDauration, "lblStepDauration");
            this.lblStepDauration.Name = "lblStepDauration";
            // 
            // spinEditStepDuration
            // 
            this.cuiStyleProvider1.SetCUIColorScheme(this.spinEditStepDuration, cuiColorScheme62);
            resources.ApplyResources(this.spinEditStepDuration, "spinEditStepDuration");
            this.spinEditStepDuration.Name = "spinEditStepDuration";
            this.spinEditStepDuration.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.spinEditStepDuration.Properties.IsFloatValue = false;
            this.spinEditStepDuration.Properties.LookAndFeel.SkinName = "CUI 30";
            this.spinEditStepDuration.Properties.LookAndFeel.UseDefaultLookAndFeel = false;
            this.spinEditStepDuration.Properties.Mask.EditMask = resources.GetString("spinEditStepDuration.Properties.Mask.EditMask");
            this.spinEditStepDuration.Properties.Mask.UseMaskAsDisplayFormat = ((bool)(resources.GetObject("spinEditStepDuration.Properties.Mask.UseMaskAsDisplayFormat")));
            // 
            // spinEditStepTargetTemp
            // 
            this.cuiStyleProvider1.SetCUIColorScheme(this.spinEditStepTargetTemp, cuiColorScheme63);
            resources.ApplyResources(this.spinEditStepTargetTemp, "spinEditStepTargetTemp");
            this.spinEditStepTargetTemp.Name = "spinEditStepTargetTemp";
            this.spinEditStepTargetTemp.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.spinEditStepTargetTemp.Properties.IsFloatValue = false;
            this.spinEditStepTargetTemp.Properties.LookAndFeel.SkinName = "CUI 30";
            this.spinEditStepTargetTemp.Properties.LookAndFeel.UseDefaultLookAndFeel = false;
            this.spinEditStepTargetTemp.Properties.Mask.EditMask = resources.GetString("spinEditStepTargetTemp.Properties.Mask.EditMask");
            // 
            // lblTargetMeasureUnit
            // 
            this.cuiStyleProvider1.SetCUIColorScheme(this.lblTargetMeasureUnit, cuiColorScheme64);
            resources.ApplyResources(this.lblTargetMeasureUnit, "lblTargetMeasureUnit");
            this.lblTargetMeasureUnit.Name = "lblTargetMeasureUnit";
            // 
            // lblStepDuration
            // 
            resources.ApplyResources(this.lblStepDuration, "lblStepDuration");
            this.cuiStyleProvider1.SetCUIColorScheme(this.lblStepDuration, cuiColorScheme65);
            this.lblStepDuration.LookAndFeel.SkinName = "CUI 30";
            this.lblStepDuration.Name = "lblStepDuration";
            // 
            // lblRampMeasureUnit
            // 
            this.cuiStyleProvider1.SetCUIColorScheme(this.lblRampMeasureUnit, cuiColorScheme66);
            resources.ApplyResources(this.lblRampMeasureUnit, "lblRampMeasureUnit");
            this.lblRampMeasureUnit.Name = "lblRampMeasureUnit";
            // 
            // spinEditStepRamp
            // 
            this.cuiStyleProvider1.SetCUIColorScheme(this.spinEditStepRamp, cuiColorScheme67);
            resources.ApplyResources(this.spinEditStepRamp, "spinEditStepRamp");
            this.spinEditStepRamp.Name = "spinEditStepRamp";
            this.spinEditStepRamp.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.spinEditStepRamp.Properties.DisplayFormat.FormatString = "0.0";
            this.spinEditStepRamp.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.spinEditStepRamp.Properties.EditFormat.FormatString = "0.0";
            this.spinEditStepRamp.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.spinEditStepRamp.Properties.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.spinEditStepRamp.Properties.LookAndFeel.SkinName = "CUI 30";
            this.spinEditStepRamp.Properties.LookAndFeel.UseDefaultLookAndFeel = false;
            this.spinEditStepRamp.Properties.Mask.EditMask = resources.GetString("spinEditStepRamp.Properties.Mask.EditMask");
            this.spinEditStepRamp.Properties.Mask.UseMaskAsDisplayFormat = ((bool)(resources.GetObject("spinEditStepRamp.Properties.Mask.UseMaskAsDisplayFormat")));
            // 
            // lblStepRamp
            // 
            resources.ApplyResources(this.lblStepRamp, "lblStepRamp");
            this.cuiStyleProvider1.SetCUIColorScheme(this.lblStepRamp, cuiColorScheme68);
            this.lblStepRamp.LookAndFeel.SkinName = "CUI 30";
            this.lblStepRamp.LookAndFeel.UseDefaultLookAndFeel = false;
            this.lblStepRamp.Name = "lblStepRamp";
            // 
            // pnlStepButtons
            // 
            this.pnlStepButtons.Appearance.BackColor = System.Drawing.Color.FromArgb(212, 226, 239);
            this.pnlStepButtons.Appearance.Options.UseBackColor = true;
            this.pnlStepButtons.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.pnlStepButtons.Controls.Add(this.btnStepRemove);
            this.pnlStepButtons.Controls.Add(this.btnStepMoveUp);
            this.pnlStepButtons.Controls.Add(this.btnStepAdd);
            this.pnlStepButtons.Controls.Add(this.btnStepMoveDown);
            this.cuiStyleProvider1.SetCUIColorScheme(this.pnlStepButtons, cuiColorScheme69);
            resources.ApplyResources(this.pnlStepButtons, "pnlStepButtons");
            this.pnlStepButtons.Name = "pnlStepButtons";
            // 
            // btnStepRemove
            // 
            this.cuiStyleProvider1.SetCUIColorScheme(this.btnStepRemove, cuiColorScheme70);
            this.cuiButtonProvider1.SetCUIImage(this.btnStepRemove, "DeleteWhite");
            this.btnStepRemove.Image = ((System.Drawing.Image)(resources.GetObject("btnStepRemove.Image")));
            this.btnStepRemove.ImageLocation = DevExpress.XtraEditors.ImageLocation.MiddleCenter;
            resources.ApplyResources(this.btnStepRemove, "btnStepRemove");
            this.btnStepRemove.LookAndFeel.SkinName = "CUI 30";
            this.btnStepRemove.LookAndFeel.UseDefaultLookAndFeel = false;
            this.btnStepRemove.Name = "btnStepRemove";
            this.btnStepRemove.Click += new System.EventHandler(this.RemoveStepClick);
            // 
            // btnStepMoveUp
            // 
            this.cuiStyleProvider1.SetCUIColorScheme(this.btnStepMoveUp, cuiColorScheme71);
            this.btnStepMoveUp.Image = ((System.Drawing.Image)(resources.GetObject("btnStepMoveUp.Image")));
            this.btnStepMoveUp.ImageLocation = DevExpress.XtraEditors.ImageLocation.MiddleCenter;
            resources.ApplyResources(this.btnStepMoveUp, "btnStepMoveUp");
            this.btnStepMoveUp.LookAndFeel.SkinName = "CUI 30";
            this.btnStepMoveUp.LookAndFeel.UseDefaultLookAndFeel = false;
            this.btnStepMoveUp.Name = "btnStepMoveUp";
            this.btnStepMoveUp.Click += new System.EventHandler(this.BtnStepMoveUpClick);
            // 
            // btnStepAdd
            // 
            this.cuiStyleProvider1.SetCUIColorScheme(this.btnStepAdd, cuiColorScheme72);
            this.cuiButtonProvider1.SetCUIImage(this.btnStepAdd, "AddWhite");
            this.btnStepAdd.Image = ((System.Drawing.Image)(resources.GetObject("btnStepAdd.Image")));
            this.btnStepAdd.ImageLocation = DevExpress.XtraEditors.ImageLocation.MiddleCenter;
            resources.ApplyResources(this.btnStepAdd, "btnStepAdd");
            this.btnStepAdd.LookAndFeel.SkinName = "CUI 30";
            this.btnStepAdd.LookAndFeel.UseDefaultLookAndFeel = false;
            this.btnStepAdd.Name = "btnStepAdd";
            this.btnStepAdd.Click += new System.EventHandler(this.AddStepClick);
            // 
            // btnStepMoveDown
            // 
            this.cuiStyleProvider1.SetCUIColorScheme(this.btnStepMoveDown, cuiColorScheme73);
            this.btnStepMoveDown.Image = ((System.Drawing.Image)(resources.GetObject("btnStepMoveDown.Image")));
            this.btnStepMoveDown.ImageLocation = DevExpress.XtraEditors.ImageLocation.MiddleCenter;
            resources.ApplyResources(this.btnStepMoveDown, "btnStepMoveDown");
            this.btnStepMoveDown.LookAndFeel.SkinName = "CUI 30";
            this.btnStepMoveDown.LookAndFeel.UseDefaultLookAndFeel = false;
            this.btnStepMoveDown.Name = "btnStepMoveDown";
            this.btnStepMoveDown.Click += new System.EventHandler(this.BtnStepMoveDownClick);
            // 
            // grpThermalProfileChart
            // 
            this.grpThermalProfileChart.BackColor = System.Drawing.Color.FromArgb(212, 226, 239);
            this.grpThermalProfileChart.BorderColor = System.Drawing.Color.FromArgb(250, 250, 250);
            this.grpThermalProfileChart.Controls.Add(this.lcChartThermalProfile);
            this.cuiStyleProvider1.SetCUIColorScheme(this.grpThermalProfileChart, cuiColorScheme74);
            resources.ApplyResources(this.grpThermalProfileChart, "grpThermalProfileChart");
            this.grpThermalProfileChart.HeaderColor = System.Drawing.Color.FromArgb(228, 238, 245);
            this.grpThermalProfileChart.HeaderPanelHeight = 20;
            this.grpThermalProfileChart.Name = "grpThermalProfileChart";
            // 
            // lcChartThermalProfile
            // 
            this.lcChartThermalProfile.AlphaPartSelectedSerieColor = ((byte)(155));
            this.lcChartThermalProfile.AlphaPartUnselectedSerieColor = ((byte)(75));
            this.lcChartThermalProfile.AreaMarksCustomTooltipFormat = "{0}";
            this.lcChartThermalProfile.AxisLabelTimeFormat = "hh\\:mm\\:ss";
            this.lcChartThermalProfile.BackColorFilterPanel = System.Drawing.Color.White;
            this.cuiStyleProvider1.SetCUIColorScheme(this.lcChartThermalProfile, cuiColorScheme75);
            this.lcChartThermalProfile.DefaultSelectionBackColor = System.Drawing.Color.FromArgb(50, 173, 216, 230);
            resources.ApplyResources(this.lcChartThermalProfile, "lcChartThermalProfile");
            this.lcChartThermalProfile.EnableAreaMarking = false;
            this.lcChartThermalProfile.EnableAxisScaling = false;
            this.lcChartThermalProfile.EnableCopyToClipboard = true;
            this.lcChartThermalProfile.EnableExport = true;
            this.lcChartThermalProfile.EnableHidingNonSelected = false;
            this.lcChartThermalProfile.EnableRangeSelection = false;
            this.lcChartThermalProfile.EnableShowLegend = false;
            this.lcChartThermalProfile.EnableZooming = true;
            this.lcChartThermalProfile.IsFilterPanelVisible = true;
            this.lcChartThermalProfile.IsLegendVisible = false;
            this.lcChartThermalProfile.IsTimeChart = false;
            this.lcChartThermalProfile.LookAndFeel.SkinName = "CUI 30";
            this.lcChartThermalProfile.LookAndFeel.UseDefaultLookAndFeel = false;
            this.lcChartThermalProfile.MarkingAreaCountLimit = 3;
            this.lcChartThermalProfile.Name = "lcChartThermalProfile";
            this.lcChartThermalProfile.SelectedSerieWidth = ((short)(3));
            this.lcChartThermalProfile.UnselectedSerieWidth = ((short)(2));
            this.lcChartThermalProfile.UpperToolBarVisible = true;
            // 
            // toolTipControllerGradientRdGrp
            // 
            this.toolTipControllerGradientRdGrp.BeforeShow += new DevExpress.Utils.ToolTipControllerBeforeShowEventHandler(this.ToolTipControllerGradientRdGrpBeforeShow);
            // 
            // grpThermalProfile
            // 
            this.grpThermalProfile.BackColor = System.Drawing.Color.FromArgb(212, 226, 239);
            this.grpThermalProfile.BorderColor = System.Drawing.Color.FromArgb(250, 250, 250);
            this.grpThermalProfile.Controls.Add(this.splitContainerMain);
            cuiColorScheme76.Config = "Control.GroupLevel1";
            this.cuiStyleProvider1.SetCUIColorScheme(this.grpThermalProfile, cuiColorScheme76);
            resources.ApplyResources(this.grpThermalProfile, "grpThermalProfile");
            this.grpThermalProfile.ForeColor = System.Drawing.Color.FromArgb(0, 0, 0);
            this.grpThermalProfile.HeaderColor = System.Drawing.Color.FromArgb(228, 238, 245);
            this.grpThermalProfile.HeaderPanelHeight = 0;
            this.grpThermalProfile.Name = "grpThermalProfile";
            // 
            // stepBindingSource
            // 
            this.stepBindingSource.DataSource = typeof(Telvimex.LC120.RunEditor.Interface.ExperimentDefinition.Step);
            // 
            // RunEditorView
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.grpThermalProfile);
            this.cuiStyleProvider1.SetCUIColorScheme(this, cuiColorScheme77);
            this.DoubleBuffered = true;
            this.Name = "RunEditorView";
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerMain)).EndInit();
            this.splitContainerMain.ResumeLayout(false);
            this.scrollableControlPanel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pnlProgramDetectionStep)).EndInit();
            this.pnlProgramDetectionStep.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pnlProgramDetection)).EndInit();
            this.pnlProgramDetection.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pnlProgram)).EndInit();
            this.pnlProgram.ResumeLayout(false);
            this.grpPrograms.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridProgram)).EndInit();
            this.contextMenuStripPrograms.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridViewProgram)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repItemTextEditName)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._repItemSpinEditCycleNr)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pnlProgramButtons)).EndInit();
            this.pnlProgramButtons.ResumeLayout(false);
            this.grpMeasurement.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pnlSampleVolume)).EndInit();
            this.pnlSampleVolume.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.spinEditSampleVolume.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pnlDyeList)).EndInit();
            this.pnlDyeList.ResumeLayout(false);
            this.grpStepDefinition.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridStepDefinition)).EndInit();
            this.contextMenuStripSteps.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridViewStepDefinition)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pnlStepArrowsAndProperties)).EndInit();
            this.pnlStepArrowsAndProperties.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pnlStepProperties)).EndInit();
            this.pnlStepProperties.ResumeLayout(false);
            this.grpStepTouchDown.ResumeLayout(false);
            this.grpStepTouchDown.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.spinEditStepTouchDownTempChange.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.spinEditStepTouchDownDelay.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.spinEditStepTouchDownLandingTemperature.Properties)).EndInit();
            this.grpStepMeasurement.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.spinEditStepMeasurement.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rdGrpStepMeasurementType.Properties)).EndInit();
            this.grpStepGradient.ResumeLayout(false);
            this.grpStepGradient.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.spinEditStepGradientColumnFirstTargetTemp.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.spinEditstepGradientColumnLastTargetTemp.Properties)).EndInit();
            this.grpStepTemperature.ResumeLayout(false);
            this.grpStepTemperature.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cmbStepMode.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.spinEditStepDuration.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.spinEditStepTargetTemp.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.spinEditStepRamp.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pnlStepButtons)).EndInit();
            this.pnlStepButtons.ResumeLayout(false);
            this.grpThermalProfileChart.ResumeLayout(false);
            this.grpThermalProfile.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.stepBindingSource)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
