namespace Telvimex.LC120.Analysis.BatchExporter
{
    public partial class BatchExportWizard
    {
        private System.ComponentModel.IContainer components;
        private DevExpress.XtraWizard.WizardPage filesSelectionWizardPage;
        private DevExpress.XtraWizard.WizardControl wizardControl;
        private DevExpress.XtraWizard.WizardPage exportWizardPage;
        private DevExpress.XtraEditors.SplitContainerControl splitContainerControl1;
        private DevExpress.XtraWizard.WelcomeWizardPage analysisTypeSelectionWizardPage;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private DevExpress.XtraEditors.RadioGroup analysisTypesRadioGroup;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private DevExpress.XtraEditors.SimpleButton addFilesSimpleButton;
        private DevExpress.XtraEditors.SimpleButton removeFilesSimpleButton;
        private System.Windows.Forms.Label label5;
        private DevExpress.XtraEditors.CheckedListBoxControl analysisCheckedListBoxControl;
        private System.Windows.Forms.Label label4;
        private DevExpress.XtraEditors.ProgressBarControl progressBarControl;
        private DevExpress.XtraEditors.ButtonEdit outputFileButtonEdit;
        private System.Windows.Forms.BindingSource analysisInformationBindingSource;
        private LogicNP.FileViewControl.FileView filesToExportView;
        private DevExpress.Utils.ToolTipController toolTipController;
        private Telvimex.LC120.ControlKit.LcGroupPanel folderBrowserGroupPanel;
        private Telvimex.LC120.ControlKit.LcGroupPanel groupPanel2;
        private Telvimex.LC120.ControlKit.LcGroupPanel groupPanel3;
        private Telvimex.LC120.ControlKit.LcGroupPanel groupPanel5;
        private Telvimex.LC120.ControlKit.LcGroupPanel groupPanel4;
        private Telvimex.LC120.ControlKit.LcGroupPanel groupPanel7;
        private Telvimex.LC120.ControlKit.LcGroupPanel groupPanel8;
        private Telvimex.LC120.ControlKit.LcGroupPanel groupPanel6;
        private Telvimex.LC120.ControlKit.LcGroupPanel groupPanel10;
        private Telvimex.LC120.ControlKit.LcGroupPanel groupPanel9;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        private System.Windows.Forms.Label label6;

        /// <summary>
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BatchExportWizard));
            this.splitContainerControl1 = new DevExpress.XtraEditors.SplitContainerControl();
            this.folderBrowserGroupPanel = new Telvimex.LC120.ControlKit.LcGroupPanel();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.label6 = new System.Windows.Forms.Label();
            this.groupPanel2 = new Telvimex.LC120.ControlKit.LcGroupPanel();
            this.label2 = new System.Windows.Forms.Label();
            this.groupPanel3 = new Telvimex.LC120.ControlKit.LcGroupPanel();
            this.groupPanel7 = new Telvimex.LC120.ControlKit.LcGroupPanel();
            this.filesToExportView = new LogicNP.FileViewControl.FileView(this.components);
            this.groupPanel8 = new Telvimex.LC120.ControlKit.LcGroupPanel();
            this.label3 = new System.Windows.Forms.Label();
            this.groupPanel6 = new Telvimex.LC120.ControlKit.LcGroupPanel();
            this.removeFilesSimpleButton = new DevExpress.XtraEditors.SimpleButton();
            this.addFilesSimpleButton = new DevExpress.XtraEditors.SimpleButton();
            this.filesSelectionWizardPage = new DevExpress.XtraWizard.WizardPage();
            this.wizardControl = new DevExpress.XtraWizard.WizardControl();
            this.exportWizardPage = new DevExpress.XtraWizard.WizardPage();
            this.groupPanel10 = new Telvimex.LC120.ControlKit.LcGroupPanel();
            this.outputFileButtonEdit = new DevExpress.XtraEditors.ButtonEdit();
            this.label5 = new System.Windows.Forms.Label();
            this.groupPanel9 = new Telvimex.LC120.ControlKit.LcGroupPanel();
            this.analysisCheckedListBoxControl = new DevExpress.XtraEditors.CheckedListBoxControl();
            this.analysisInformationBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.toolTipController = new DevExpress.Utils.ToolTipController(this.components);
            this.label4 = new System.Windows.Forms.Label();
            this.progressBarControl = new DevExpress.XtraEditors.ProgressBarControl();
            this.analysisTypeSelectionWizardPage = new DevExpress.XtraWizard.WelcomeWizardPage();
            this.groupPanel5 = new Telvimex.LC120.ControlKit.LcGroupPanel();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.analysisTypesRadioGroup = new DevExpress.XtraEditors.RadioGroup();
            this.groupPanel4 = new Telvimex.LC120.ControlKit.LcGroupPanel();
            this.label1 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl1)).BeginInit();
            this.splitContainerControl1.SuspendLayout();
            this.folderBrowserGroupPanel.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            this.groupPanel2.SuspendLayout();
            this.groupPanel3.SuspendLayout();
            this.groupPanel7.SuspendLayout();
            this.groupPanel8.SuspendLayout();
            this.groupPanel6.SuspendLayout();
            this.filesSelectionWizardPage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.wizardControl)).BeginInit();
            this.wizardControl.SuspendLayout();
            this.exportWizardPage.SuspendLayout();
            this.groupPanel10.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.outputFileButtonEdit.Properties)).BeginInit();
            this.groupPanel9.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.analysisCheckedListBoxControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.analysisInformationBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.progressBarControl.Properties)).BeginInit();
            this.analysisTypeSelectionWizardPage.SuspendLayout();
            this.groupPanel5.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.analysisTypesRadioGroup.Properties)).BeginInit();
            this.groupPanel4.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainerControl1
            // 
            resources.ApplyResources(this.splitContainerControl1, "splitContainerControl1");
            this.splitContainerControl1.Name = "splitContainerControl1";
            this.splitContainerControl1.Panel1.Controls.Add(this.folderBrowserGroupPanel);
            resources.ApplyResources(this.splitContainerControl1.Panel1, "splitContainerControl1.Panel1");
            this.splitContainerControl1.Panel2.Controls.Add(this.groupPanel3);
            resources.ApplyResources(this.splitContainerControl1.Panel2, "splitContainerControl1.Panel2");
            this.splitContainerControl1.SplitterPosition = 503;
            // 
            // folderBrowserGroupPanel
            // 
            this.folderBrowserGroupPanel.BackColor = System.Drawing.Color.FromArgb(212, 226, 239);
            this.folderBrowserGroupPanel.BorderColor = System.Drawing.Color.FromArgb(250, 250, 250);
            this.folderBrowserGroupPanel.Controls.Add(this.tableLayoutPanel2);
            this.folderBrowserGroupPanel.Controls.Add(this.groupPanel2);
            resources.ApplyResources(this.folderBrowserGroupPanel, "folderBrowserGroupPanel");
            this.folderBrowserGroupPanel.HeaderColor = System.Drawing.Color.FromArgb(228, 238, 245);
            this.folderBrowserGroupPanel.HeaderPanelHeight = 0;
            this.folderBrowserGroupPanel.Name = "folderBrowserGroupPanel";
            // 
            // tableLayoutPanel2
            // 
            resources.ApplyResources(this.tableLayoutPanel2, "tableLayoutPanel2");
            this.tableLayoutPanel2.Controls.Add(this.label6, 0, 0);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.Name = "label6";
            // 
            // groupPanel2
            // 
            this.groupPanel2.BackColor = System.Drawing.Color.FromArgb(212, 226, 239);
            this.groupPanel2.BorderColor = System.Drawing.Color.FromArgb(212, 226, 239);
            this.groupPanel2.Controls.Add(this.label2);
            resources.ApplyResources(this.groupPanel2, "groupPanel2");
            this.groupPanel2.HeaderColor = System.Drawing.Color.FromArgb(228, 238, 245);
            this.groupPanel2.HeaderPanelHeight = 0;
            this.groupPanel2.Name = "groupPanel2";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // groupPanel3
            // 
            this.groupPanel3.BackColor = System.Drawing.Color.FromArgb(212, 226, 239);
            this.groupPanel3.BorderColor = System.Drawing.Color.FromArgb(250, 250, 250);
            this.groupPanel3.Controls.Add(this.groupPanel7);
            this.groupPanel3.Controls.Add(this.groupPanel6);
            resources.ApplyResources(this.groupPanel3, "groupPanel3");
            this.groupPanel3.HeaderColor = System.Drawing.Color.FromArgb(228, 238, 245);
            this.groupPanel3.HeaderPanelHeight = 0;
            this.groupPanel3.Name = "groupPanel3";
            // 
            // groupPanel7
            // 
            this.groupPanel7.BackColor = System.Drawing.Color.FromArgb(212, 226, 239);
            this.groupPanel7.BorderColor = System.Drawing.Color.FromArgb(250, 250, 250);
            this.groupPanel7.Controls.Add(this.filesToExportView);
            this.groupPanel7.Controls.Add(this.groupPanel8);
            resources.ApplyResources(this.groupPanel7, "groupPanel7");
            this.groupPanel7.HeaderColor = System.Drawing.Color.FromArgb(228, 238, 245);
            this.groupPanel7.HeaderPanelHeight = 0;
            this.groupPanel7.Name = "groupPanel7";
            // 
            // filesToExportView
            // 
            this.filesToExportView.AllowDiveIntoFolders = false;
            this.filesToExportView.AllowDragDrop = false;
            this.filesToExportView.AllowFileExecution = false;
            this.filesToExportView.AllowItemRenaming = false;
            this.filesToExportView.ColumnHeadersClickable = false;
            this.filesToExportView.DefaultKeyHandling = false;
            resources.ApplyResources(this.filesToExportView, "filesToExportView");
            this.filesToExportView.Name = "filesToExportView";
            this.filesToExportView.ShowBackgroundMenu = false;
            this.filesToExportView.ShowContextMenus = false;
            this.filesToExportView.ShowFolders = false;
            this.filesToExportView.ShowUIDialogs = false;
            this.filesToExportView.ViewStyle = LogicNP.FileViewControl.ViewStyles.Report;
            this.filesToExportView.AfterItemAdd += new LogicNP.FileViewControl.AfterItemAddEventHandler(this.FilesToExportView_AfterItemAdd);
            this.filesToExportView.AfterSelectionChange += new LogicNP.FileViewControl.AfterSelectionChangeEventHandler(this.FilesToExportView_AfterSelectionChange);
            // 
            // groupPanel8
            // 
            this.groupPanel8.BackColor = System.Drawing.Color.FromArgb(212, 226, 239);
            this.groupPanel8.BorderColor = System.Drawing.Color.FromArgb(212, 226, 239);
            this.groupPanel8.Controls.Add(this.label3);
            resources.ApplyResources(this.groupPanel8, "groupPanel8");
            this.groupPanel8.HeaderColor = System.Drawing.Color.FromArgb(228, 238, 245);
            this.groupPanel8.HeaderPanelHeight = 0;
            this.groupPanel8.Name = "groupPanel8";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // groupPanel6
            // 
            this.groupPanel6.BackColor = System.Drawing.Color.FromArgb(212, 226, 239);
            this.groupPanel6.BorderColor = System.Drawing.Color.FromArgb(250, 250, 250);
            this.groupPanel6.Controls.Add(this.removeFilesSimpleButton);
            this.groupPanel6.Controls.Add(this.addFilesSimpleButton);
            resources.ApplyResources(this.groupPanel6, "groupPanel6");
            this.groupPanel6.HeaderColor = System.Drawing.Color.FromArgb(228, 238, 245);
            this.groupPanel6.HeaderPanelHeight = 0;
            this.groupPanel6.Name = "groupPanel6";
            // 
            // removeFilesSimpleButton
            // 
            resources.ApplyResources(this.removeFilesSimpleButton, "removeFilesSimpleButton");
            this.removeFilesSimpleButton.Name = "removeFilesSimpleButton";
            this.removeFilesSimpleButton.Click += new System.EventHandler(this.RemoveFilesSimpleButton_Click);
            // 
            // addFilesSimpleButton
            // 
            resources.ApplyResources(this.addFilesSimpleButton, "addFilesSimpleButton");
            this.addFilesSimpleButton.Name = "addFilesSimpleButton";
            this.addFilesSimpleButton.Click += new System.EventHandler(this.AddFilesSimpleButton_Click);
            // 
            // filesSelectionWizardPage
            // 
            this.filesSelectionWizardPage.Controls.Add(this.splitContainerControl1);
            resources.ApplyResources(this.filesSelectionWizardPage, "filesSelectionWizardPage");
            this.filesSelectionWizardPage.Name = "filesSelectionWizardPage";
            // 
            // wizardControl
            // 
            resources.ApplyResources(this.wizardControl, "wizardControl");
            this.wizardControl.Controls.Add(this.filesSelectionWizardPage);
            this.wizardControl.Controls.Add(this.exportWizardPage);
            this.wizardControl.Controls.Add(this.analysisTypeSelectionWizardPage);
            this.wizardControl.Name = "wizardControl";
            this.wizardControl.Pages.AddRange(new DevExpress.XtraWizard.BaseWizardPage[] {
            this.analysisTypeSelectionWizardPage,
            this.filesSelectionWizardPage,
            this.exportWizardPage});
            this.wizardControl.UseCancelButton = false;
            this.wizardControl.SelectedPageChanged += new DevExpress.XtraWizard.WizardPageChangedEventHandler(this.WizardControl_SelectedPageChanged);
            this.wizardControl.CancelClick += new System.ComponentModel.CancelEventHandler(this.WizardControl_CancelClick);
            this.wizardControl.CustomizeCommandButtons += new DevExpress.XtraWizard.WizardCustomizeCommandButtonsEventHandler(this.WizardControl_CustomizeCommandButtons);
            // 
            // exportWizardPage
            // 
            this.exportWizardPage.Controls.Add(this.groupPanel10);
            this.exportWizardPage.Controls.Add(this.groupPanel9);
            this.exportWizardPage.Controls.Add(this.progressBarControl);
            resources.ApplyResources(this.exportWizardPage, "exportWizardPage");
            this.exportWizardPage.Name = "exportWizardPage";
            // 
            // groupPanel10
            // 
            resources.ApplyResources(this.groupPanel10, "groupPanel10");
            this.groupPanel10.BackColor = System.Drawing.Color.FromArgb(212, 226, 239);
            this.groupPanel10.BorderColor = System.Drawing.Color.FromArgb(250, 250, 250);
            this.groupPanel10.Controls.Add(this.outputFileButtonEdit);
            this.groupPanel10.Controls.Add(this.label5);
            this.groupPanel10.HeaderColor = System.Drawing.Color.FromArgb(228, 238, 245);
            this.groupPanel10.HeaderPanelHeight = 0;
            this.groupPanel10.Name = "groupPanel10";
            // 
            // outputFileButtonEdit
            // 
            resources.ApplyResources(this.outputFileButtonEdit, "outputFileButtonEdit");
            this.outputFileButtonEdit.Name = "outputFileButtonEdit";
            this.outputFileButtonEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.outputFileButtonEdit.Properties.ReadOnly = true;
            this.outputFileButtonEdit.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.OutputFileButtonEdit_ButtonClick);
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // groupPanel9
            // 
            resources.ApplyResources(this.groupPanel9, "groupPanel9");
            this.groupPanel9.BackColor = System.Drawing.Color.FromArgb(212, 226, 239);
            this.groupPanel9.BorderColor = System.Drawing.Color.FromArgb(250, 250, 250);
            this.groupPanel9.Controls.Add(this.analysisCheckedListBoxControl);
            this.groupPanel9.Controls.Add(this.label4);
            this.groupPanel9.HeaderColor = System.Drawing.Color.FromArgb(228, 238, 245);
            this.groupPanel9.HeaderPanelHeight = 0;
            this.groupPanel9.Name = "groupPanel9";
            // 
            // analysisCheckedListBoxControl
            // 
            resources.ApplyResources(this.analysisCheckedListBoxControl, "analysisCheckedListBoxControl");
            this.analysisCheckedListBoxControl.CheckOnClick = true;
            this.analysisCheckedListBoxControl.DataSource = this.analysisInformationBindingSource;
            this.analysisCheckedListBoxControl.DisplayMember = "Description";
            this.analysisCheckedListBoxControl.Name = "analysisCheckedListBoxControl";
            this.analysisCheckedListBoxControl.ToolTipController = this.toolTipController;
            this.analysisCheckedListBoxControl.ItemCheck += new DevExpress.XtraEditors.Controls.ItemCheckEventHandler(this.AnalysisCheckedListBoxControl_ItemCheck);
            // 
            // toolTipController
            // 
            this.toolTipController.InitialDelay = 1000;
            this.toolTipController.ReshowDelay = 1;
            this.toolTipController.GetActiveObjectInfo += new DevExpress.Utils.ToolTipControllerGetActiveObjectInfoEventHandler(this.ToolTipController_GetActiveObjectInfo);
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // progressBarControl
            // 
            resources.ApplyResources(this.progressBarControl, "progressBarControl");
            this.progressBarControl.Name = "progressBarControl";
            this.progressBarControl.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Custom;
            this.progressBarControl.Properties.ProgressViewStyle = DevExpress.XtraEditors.Controls.ProgressViewStyle.Broken;
            // 
            // analysisTypeSelectionWizardPage
            // 
            this.analysisTypeSelectionWizardPage.Controls.Add(this.groupPanel5);
            this.analysisTypeSelectionWizardPage.Controls.Add(this.groupPanel4);
            resources.ApplyResources(this.analysisTypeSelectionWizardPage, "analysisTypeSelectionWizardPage");
            this.analysisTypeSelectionWizardPage.Name = "analysisTypeSelectionWizardPage";
            // 
            // groupPanel5
            // 
            this.groupPanel5.BackColor = System.Drawing.Color.FromArgb(212, 226, 239);
            this.groupPanel5.BorderColor = System.Drawing.Color.FromArgb(250, 250, 250);
            this.groupPanel5.Controls.Add(this.tableLayoutPanel1);
            resources.ApplyResources(this.groupPanel5, "groupPanel5");
            this.groupPanel5.HeaderColor = System.Drawing.Color.FromArgb(228, 238, 245);
            this.groupPanel5.HeaderPanelHeight = 0;
            this.groupPanel5.Name = "groupPanel5";
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.analysisTypesRadioGroup, 0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // analysisTypesRadioGroup
            // 
            resources.ApplyResources(this.analysisTypesRadioGroup, "analysisTypesRadioGroup");
            this.analysisTypesRadioGroup.Name = "analysisTypesRadioGroup";
            this.analysisTypesRadioGroup.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.analysisTypesRadioGroup.Properties.Appearance.Options.UseBackColor = true;
            this.analysisTypesRadioGroup.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            // 
            // groupPanel4
            // 
            this.groupPanel4.BackColor = System.Drawing.Color.FromArgb(212, 226, 239);
            this.groupPanel4.BorderColor = System.Drawing.Color.FromArgb(250, 250, 250);
            this.groupPanel4.Controls.Add(this.label1);
            resources.ApplyResources(this.groupPanel4, "groupPanel4");
            this.groupPanel4.HeaderColor = System.Drawing.Color.FromArgb(228, 238, 245);
            this.groupPanel4.HeaderPanelHeight = 0;
            this.groupPanel4.Name = "groupPanel4";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // BatchExportWizard
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.wizardControl);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "BatchExportWizard";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.BatchExportWizard_FormClosing);
            this.Load += new System.EventHandler(this.BatchExportWizardLoad);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl1)).EndInit();
            this.splitContainerControl1.ResumeLayout(false);
            this.folderBrowserGroupPanel.ResumeLayout(false);
            this.tableLayoutPanel2.ResumeLayout(false);
            this.tableLayoutPanel2.PerformLayout();
            this.groupPanel2.ResumeLayout(false);
            this.groupPanel2.PerformLayout();
            this.groupPanel3.ResumeLayout(false);
            this.groupPanel7.ResumeLayout(false);
            this.groupPanel8.ResumeLayout(false);
            this.groupPanel8.PerformLayout();
            this.groupPanel6.ResumeLayout(false);
            this.filesSelectionWizardPage.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.wizardControl)).EndInit();
            this.wizardControl.ResumeLayout(false);
            this.exportWizardPage.ResumeLayout(false);
            this.groupPanel10.ResumeLayout(false);
            this.groupPanel10.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.outputFileButtonEdit.Properties)).EndInit();
            this.groupPanel9.ResumeLayout(false);
            this.groupPanel9.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.analysisCheckedListBoxControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.analysisInformationBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.progressBarControl.Properties)).EndInit();
            this.analysisTypeSelectionWizardPage.ResumeLayout(false);
            this.groupPanel5.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.analysisTypesRadioGroup.Properties)).EndInit();
            this.groupPanel4.ResumeLayout(false);
            this.groupPanel4.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
