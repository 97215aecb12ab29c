namespace Telvimex.LC120.SampleEditor
{
    partial class PlateConfigurationDialog
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PlateConfigurationDialog));
            this.buttonPanel = new Telvimex.LC120.ControlKit.LcGroupPanel();
            this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
            this.btnOk = new DevExpress.XtraEditors.SimpleButton();
            this.contentPanel = new Telvimex.LC120.ControlKit.LcGroupPanel();
            this.detailsPanel = new Telvimex.LC120.ControlKit.LcGroupPanel();
            this.chkReplicateGroup = new DevExpress.XtraEditors.CheckEdit();
            this.chkCondition = new DevExpress.XtraEditors.CheckEdit();
            this.chkSampleType = new DevExpress.XtraEditors.CheckEdit();
            this.chkSampleName = new DevExpress.XtraEditors.CheckEdit();
            this.colorEditorsPlaceholder = new Telvimex.LC120.ControlKit.LcPanel();
            this.groupPanel1 = new Telvimex.LC120.ControlKit.LcGroupPanel();
            this.configurationGrid = new DevExpress.XtraGrid.GridControl();
            this.reactionConfigGridview = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colDye = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colGene = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colConc = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colorPanel = new Telvimex.LC120.ControlKit.LcGroupPanel();
            this.chkUseColorCoding = new DevExpress.XtraEditors.CheckEdit();
            this.cuiButtonProvider1 = new Telvimex.DMCore.CUI.CUIButtonProvider();
            this.buttonPanel.SuspendLayout();
            this.contentPanel.SuspendLayout();
            this.detailsPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkReplicateGroup.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkCondition.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkSampleType.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkSampleName.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.colorEditorsPlaceholder)).BeginInit();
            this.groupPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.configurationGrid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.reactionConfigGridview)).BeginInit();
            this.colorPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkUseColorCoding.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // buttonPanel
            // 
            this.buttonPanel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(226)))), ((int)(((byte)(239)))));
            this.buttonPanel.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(250)))), ((int)(((byte)(250)))), ((int)(((byte)(250)))));
            this.buttonPanel.Controls.Add(this.btnCancel);
            this.buttonPanel.Controls.Add(this.btnOk);
            resources.ApplyResources(this.buttonPanel, "buttonPanel");
            this.buttonPanel.HeaderColor = System.Drawing.Color.FromArgb(((int)(((byte)(228)))), ((int)(((byte)(238)))), ((int)(((byte)(245)))));
            this.buttonPanel.HeaderPanelHeight = 0;
            this.buttonPanel.Name = "buttonPanel";
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.cuiButtonProvider1.SetButtonKind(this.btnCancel, Telvimex.DMCore.CUI.ButtonKind.Standard);
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.LookAndFeel.SkinName = "CUI 30";
            this.btnCancel.LookAndFeel.UseDefaultLookAndFeel = false;
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Click += new System.EventHandler(this.BtnCancel_Click);
            // 
            // btnOk
            // 
            resources.ApplyResources(this.btnOk, "btnOk");
            this.cuiButtonProvider1.SetButtonKind(this.btnOk, Telvimex.DMCore.CUI.ButtonKind.Standard);
            this.btnOk.LookAndFeel.SkinName = "CUI 30";
            this.btnOk.LookAndFeel.UseDefaultLookAndFeel = false;
            this.btnOk.Name = "btnOk";
            this.btnOk.Click += new System.EventHandler(this.BtnOk_Click);
            // 
            // contentPanel
            // 
            resources.ApplyResources(this.contentPanel, "contentPanel");
            this.contentPanel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(226)))), ((int)(((byte)(239)))));
            this.contentPanel.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(250)))), ((int)(((byte)(250)))), ((int)(((byte)(250)))));
            this.contentPanel.Controls.Add(this.detailsPanel);
            this.contentPanel.Controls.Add(this.groupPanel1);
            this.contentPanel.Controls.Add(this.colorPanel);
            this.contentPanel.HeaderColor = System.Drawing.Color.FromArgb(((int)(((byte)(228)))), ((int)(((byte)(238)))), ((int)(((byte)(245)))));
            this.contentPanel.HeaderPanelHeight = 0;
            this.contentPanel.Name = "contentPanel";
            // 
            // detailsPanel
            // 
            this.detailsPanel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(226)))), ((int)(((byte)(239)))));
            this.detailsPanel.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(250)))), ((int)(((byte)(250)))), ((int)(((byte)(250)))));
            this.detailsPanel.Controls.Add(this.chkReplicateGroup);
            this.detailsPanel.Controls.Add(this.chkCondition);
            this.detailsPanel.Controls.Add(this.chkSampleType);
            this.detailsPanel.Controls.Add(this.chkSampleName);
            this.detailsPanel.Controls.Add(this.colorEditorsPlaceholder);
            this.detailsPanel.HeaderColor = System.Drawing.Color.FromArgb(((int)(((byte)(228)))), ((int)(((byte)(238)))), ((int)(((byte)(245)))));
            this.detailsPanel.HeaderPanelHeight = 20;
            resources.ApplyResources(this.detailsPanel, "detailsPanel");
            this.detailsPanel.Name = "detailsPanel";
            // 
            // chkReplicateGroup
            // 
            resources.ApplyResources(this.chkReplicateGroup, "chkReplicateGroup");
            this.chkReplicateGroup.Name = "chkReplicateGroup";
            this.chkReplicateGroup.Properties.Caption = resources.GetString("chkReplicateGroup.Properties.Caption");
            // 
            // chkCondition
            // 
            resources.ApplyResources(this.chkCondition, "chkCondition");
            this.chkCondition.Name = "chkCondition";
            this.chkCondition.Properties.Caption = resources.GetString("chkCondition.Properties.Caption");
            // 
            // chkSampleType
            // 
            resources.ApplyResources(this.chkSampleType, "chkSampleType");
            this.chkSampleType.Name = "chkSampleType";
            this.chkSampleType.Properties.Caption = resources.GetString("chkSampleType.Properties.Caption");
            // 
            // chkSampleName
            // 
            resources.ApplyResources(this.chkSampleName, "chkSampleName");
            this.chkSampleName.Name = "chkSampleName";
            this.chkSampleName.Properties.Caption = resources.GetString("chkSampleName.Properties.Caption");
            // 
            // colorEditorsPlaceholder
            // 
            resources.ApplyResources(this.colorEditorsPlaceholder, "colorEditorsPlaceholder");
            this.colorEditorsPlaceholder.Name = "colorEditorsPlaceholder";
            // 
            // groupPanel1
            // 
            resources.ApplyResources(this.groupPanel1, "groupPanel1");
            this.groupPanel1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(226)))), ((int)(((byte)(239)))));
            this.groupPanel1.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(250)))), ((int)(((byte)(250)))), ((int)(((byte)(250)))));
            this.groupPanel1.Controls.Add(this.configurationGrid);
            this.groupPanel1.HeaderColor = System.Drawing.Color.FromArgb(((int)(((byte)(228)))), ((int)(((byte)(238)))), ((int)(((byte)(245)))));
            this.groupPanel1.HeaderPanelHeight = 20;
            this.groupPanel1.Name = "groupPanel1";
            // 
            // configurationGrid
            // 
            resources.ApplyResources(this.configurationGrid, "configurationGrid");
            this.configurationGrid.MainView = this.reactionConfigGridview;
            this.configurationGrid.Name = "configurationGrid";
            this.configurationGrid.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.reactionConfigGridview});
            // 
            // reactionConfigGridview
            // 
            this.reactionConfigGridview.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.reactionConfigGridview.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colDye,
            this.colGene,
            this.colConc});
            this.reactionConfigGridview.GridControl = this.configurationGrid;
            this.reactionConfigGridview.Name = "reactionConfigGridview";
            this.reactionConfigGridview.OptionsBehavior.AllowAddRows = DevExpress.Utils.DefaultBoolean.False;
            this.reactionConfigGridview.OptionsBehavior.AllowDeleteRows = DevExpress.Utils.DefaultBoolean.False;
            this.reactionConfigGridview.OptionsMenu.EnableColumnMenu = false;
            this.reactionConfigGridview.OptionsMenu.EnableFooterMenu = false;
            this.reactionConfigGridview.OptionsMenu.EnableGroupPanelMenu = false;
            this.reactionConfigGridview.OptionsView.ShowGroupPanel = false;
            this.reactionConfigGridview.OptionsView.ShowIndicator = false;
            // 
            // colDye
            // 
            resources.ApplyResources(this.colDye, "colDye");
            this.colDye.FieldName = "DyeName";
            this.colDye.Name = "colDye";
            this.colDye.OptionsColumn.AllowEdit = false;
            this.colDye.OptionsColumn.ReadOnly = true;
            // 
            // colGene
            // 
            resources.ApplyResources(this.colGene, "colGene");
            this.colGene.FieldName = "IsGeneVisible";
            this.colGene.Name = "colGene";
            // 
            // colConc
            // 
            resources.ApplyResources(this.colConc, "colConc");
            this.colConc.FieldName = "IsConcentrationVisible";
            this.colConc.Name = "colConc";
            // 
            // colorPanel
            // 
            resources.ApplyResources(this.colorPanel, "colorPanel");
            this.colorPanel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(226)))), ((int)(((byte)(239)))));
            this.colorPanel.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(250)))), ((int)(((byte)(250)))), ((int)(((byte)(250)))));
            this.colorPanel.Controls.Add(this.chkUseColorCoding);
            this.colorPanel.HeaderColor = System.Drawing.Color.FromArgb(((int)(((byte)(228)))), ((int)(((byte)(238)))), ((int)(((byte)(245)))));
            this.colorPanel.HeaderPanelHeight = 20;
            this.colorPanel.Name = "colorPanel";
            // 
            // chkUseColorCoding
            // 
            resources.ApplyResources(this.chkUseColorCoding, "chkUseColorCoding");
            this.chkUseColorCoding.Name = "chkUseColorCoding";
            this.chkUseColorCoding.Properties.Caption = resources.GetString("chkUseColorCoding.Properties.Caption");
            // 
            // PlateConfigurationDialog
            // 
            this.AcceptButton = this.btnOk;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.Controls.Add(this.contentPanel);
            this.Controls.Add(this.buttonPanel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.LookAndFeel.SkinName = "CUI 30";
            this.LookAndFeel.UseDefaultLookAndFeel = false;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PlateConfigurationDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.buttonPanel.ResumeLayout(false);
            this.contentPanel.ResumeLayout(false);
            this.detailsPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.chkReplicateGroup.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkCondition.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkSampleType.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkSampleName.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.colorEditorsPlaceholder)).EndInit();
            this.groupPanel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.configurationGrid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.reactionConfigGridview)).EndInit();
            this.colorPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.chkUseColorCoding.Properties)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private DevExpress.XtraEditors.SimpleButton btnCancel;
        private DevExpress.XtraEditors.SimpleButton btnOk;
        private DevExpress.XtraEditors.CheckEdit chkUseColorCoding;
        private DevExpress.XtraEditors.CheckEdit chkReplicateGroup;
        private DevExpress.XtraEditors.CheckEdit chkCondition;
        private DevExpress.XtraEditors.CheckEdit chkSampleType;
        private DevExpress.XtraEditors.CheckEdit chkSampleName;
        private DevExpress.XtraGrid.GridControl configurationGrid;
        private DevExpress.XtraGrid.Views.Grid.GridView reactionConfigGridview;
        private DevExpress.XtraGrid.Columns.GridColumn colDye;
        private DevExpress.XtraGrid.Columns.GridColumn colGene;
        private DevExpress.XtraGrid.Columns.GridColumn colConc;
        private Telvimex.LC120.ControlKit.LcPanel colorEditorsPlaceholder;
        private Telvimex.DMCore.CUI.CUIButtonProvider cuiButtonProvider1;
        private Telvimex.LC120.ControlKit.LcGroupPanel buttonPanel;
        private Telvimex.LC120.ControlKit.LcGroupPanel contentPanel;
        private Telvimex.LC120.ControlKit.LcGroupPanel colorPanel;
        private Telvimex.LC120.ControlKit.LcGroupPanel detailsPanel;
        private Telvimex.LC120.ControlKit.LcGroupPanel groupPanel1;
    }
}
