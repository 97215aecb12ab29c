using DevExpress.XtraEditors;
using DevExpress.XtraEditors.DXErrorProvider;

namespace Telvimex.LC120.Analysis.EndpointGenotyping.Controls
{
    /// <summary>
    /// Settings form.
    /// </summary>
    partial class SettingsForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private DevExpress.XtraEditors.SimpleButton btnApply;
        private DevExpress.XtraEditors.SimpleButton btnOk;
        private DevExpress.XtraEditors.SimpleButton btnCancel;

        /// <summary>
        /// Cleans up any resources being used.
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
            components = new System.ComponentModel.Container();
            Telvimex.DMCore.CUI.CUIColorScheme cuiColorManager1 = new Telvimex.DMCore.CUI.CUIColorScheme();
            Telvimex.DMCore.CUI.CUIColorScheme cuiColorManager2 = new Telvimex.DMCore.CUI.CUIColorScheme();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SettingsForm));
            Telvimex.DMCore.CUI.CUIColorScheme cuiColorManager5 = new Telvimex.DMCore.CUI.CUIColorScheme();
            Telvimex.DMCore.CUI.CUIColorScheme cuiColorManager9 = new Telvimex.DMCore.CUI.CUIColorScheme();
            Telvimex.DMCore.CUI.CUIColorScheme cuiColorManager10 = new Telvimex.DMCore.CUI.CUIColorScheme();
            Telvimex.DMCore.CUI.CUIColorScheme cuiColorManager11 = new Telvimex.DMCore.CUI.CUIColorScheme();
            Telvimex.DMCore.CUI.CUIColorScheme cuiColorManager12 = new Telvimex.DMCore.CUI.CUIColorScheme();
            Telvimex.DMCore.CUI.CUIColorScheme cuiColorManager13 = new Telvimex.DMCore.CUI.CUIColorScheme();
            Telvimex.DMCore.CUI.CUIColorScheme cuiColorManager14 = new Telvimex.DMCore.CUI.CUIColorScheme();
            Telvimex.DMCore.CUI.CUIColorScheme cuiColorManager15 = new Telvimex.DMCore.CUI.CUIColorScheme();
            Telvimex.DMCore.CUI.CUIColorScheme cuiColorManager16 = new Telvimex.DMCore.CUI.CUIColorScheme();
            Telvimex.DMCore.CUI.CUIColorScheme cuiColorManager17 = new Telvimex.DMCore.CUI.CUIColorScheme();
            Telvimex.DMCore.CUI.CUIColorScheme cuiColorManager18 = new Telvimex.DMCore.CUI.CUIColorScheme();
            Telvimex.DMCore.CUI.CUIColorScheme cuiColorManager19 = new Telvimex.DMCore.CUI.CUIColorScheme();
            Telvimex.DMCore.CUI.CUIColorScheme cuiColorManager20 = new Telvimex.DMCore.CUI.CUIColorScheme();
            Telvimex.DMCore.CUI.CUIColorScheme cuiColorManager21 = new Telvimex.DMCore.CUI.CUIColorScheme();
            Telvimex.DMCore.CUI.CUIColorScheme cuiColorManager22 = new Telvimex.DMCore.CUI.CUIColorScheme();
            Telvimex.DMCore.CUI.CUIColorScheme cuiColorManager23 = new Telvimex.DMCore.CUI.CUIColorScheme();
            Telvimex.DMCore.CUI.CUIColorScheme cuiColorManager24 = new Telvimex.DMCore.CUI.CUIColorScheme();
            Telvimex.DMCore.CUI.CUIColorScheme cuiColorManager25 = new Telvimex.DMCore.CUI.CUIColorScheme();
            Telvimex.DMCore.CUI.CUIColorScheme cuiColorManager26 = new Telvimex.DMCore.CUI.CUIColorScheme();
            Telvimex.DMCore.CUI.CUIColorScheme cuiColorManager27 = new Telvimex.DMCore.CUI.CUIColorScheme();
            Telvimex.DMCore.CUI.CUIColorScheme cuiColorManager28 = new Telvimex.DMCore.CUI.CUIColorScheme();
            Telvimex.DMCore.CUI.CUIColorScheme cuiColorManager29 = new Telvimex.DMCore.CUI.CUIColorScheme();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject5 = new DevExpress.Utils.SerializableAppearanceObject();
            Telvimex.DMCore.CUI.CUIColorScheme cuiColorManager30 = new Telvimex.DMCore.CUI.CUIColorScheme();
            Telvimex.DMCore.CUI.CUIColorScheme cuiColorManager31 = new Telvimex.DMCore.CUI.CUIColorScheme();
            Telvimex.DMCore.CUI.CUIColorScheme cuiColorManager32 = new Telvimex.DMCore.CUI.CUIColorScheme();
            this.buttonPanel = new Telvimex.LC120.ControlKit.LcGroupPanel();
            this.btnApply = new DevExpress.XtraEditors.SimpleButton();
            this.btnOk = new DevExpress.XtraEditors.SimpleButton();
            this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
            this.contentPanel = new Telvimex.LC120.ControlKit.LcGroupPanel();
            this.tabControl = new DevExpress.XtraTab.XtraTabControl();
            this.tabPageParameters = new DevExpress.XtraTab.XtraTabPage();
            this.spinEditThreshold = new DevExpress.XtraEditors.SpinEdit();
            this.lblGeneName = new DevExpress.XtraEditors.LabelControl();
            this.lblThreshold = new DevExpress.XtraEditors.LabelControl();
            this.cmbGene = new DevExpress.XtraEditors.ComboBoxEdit();
            this.grpPnlDye2 = new Telvimex.LC120.ControlKit.LcGroupPanel();
            this.spinEditUnknownDye2 = new DevExpress.XtraEditors.SpinEdit();
            this.lblUnknownDye2 = new DevExpress.XtraEditors.LabelControl();
            this.spinEditValidDye2 = new DevExpress.XtraEditors.SpinEdit();
            this.lblValidDye2 = new DevExpress.XtraEditors.LabelControl();
            this.grpPnlDye1 = new Telvimex.LC120.ControlKit.LcGroupPanel();
            this.spinEditUnknownDye1 = new DevExpress.XtraEditors.SpinEdit();
            this.lblUnknownDye1 = new DevExpress.XtraEditors.LabelControl();
            this.spinEditValidDye1 = new DevExpress.XtraEditors.SpinEdit();
            this.lblValidDye1 = new DevExpress.XtraEditors.LabelControl();
            this.lcGroupPanel1 = new Telvimex.LC120.ControlKit.LcGroupPanel();
            this.tabPageGenes = new DevExpress.XtraTab.XtraTabPage();
            this.gridControlGenes = new Telvimex.LC120.Infrastructure.Common.Controls.Grids.AddRemoveContextMenuGridControl();
            this.geneSettingsBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.gridViewGenes = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colNumber = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colRemoved = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repItemCheckEditRemoved = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.repButtonEditEfficiency = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
            this.repItemSpinEditCqMax = new DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit();
            this.repItemSpinEditSlopeMin = new DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit();
            this.repItemSpinEditEPFMin = new DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit();
            this.gridView2 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colGeneName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colPoints = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colExcluded1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colIsEfficiencyFromStandardCurve = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colEfficiencyFromStdCurve = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colEfficiencyFromUser = new DevExpress.XtraGrid.Columns.GridColumn();
            this.tabPageSamples = new DevExpress.XtraTab.XtraTabPage();
            this.gridControlSamples = new Telvimex.LC120.Infrastructure.Common.Controls.Grids.AddRemoveContextMenuGridControl();
            this.sampleSettingsBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colSampleNumber = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colSampleName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colSampleRemoved = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repItemCheckEditSampleRemoved = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.cuiStyleProvider = new Telvimex.DMCore.CUI.CUIStyleProvider();
            this.cuiButtonProvider1 = new Telvimex.DMCore.CUI.CUIButtonProvider();
            this.buttonPanel.SuspendLayout();
            this.contentPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tabControl)).BeginInit();
            this.tabControl.SuspendLayout();
            this.tabPageParameters.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.spinEditThreshold.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbGene.Properties)).BeginInit();
            this.grpPnlDye2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.spinEditUnknownDye2.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.spinEditValidDye2.Properties)).BeginInit();
            this.grpPnlDye1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.spinEditUnknownDye1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.spinEditValidDye1.Properties)).BeginInit();
            this.lcGroupPanel1.SuspendLayout();
            this.tabPageGenes.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridControlGenes)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.geneSettingsBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewGenes)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repItemCheckEditRemoved)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repButtonEditEfficiency)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repItemSpinEditCqMax)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repItemSpinEditSlopeMin)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repItemSpinEditEPFMin)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView2)).BeginInit();
            this.tabPageSamples.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridControlSamples)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.sampleSettingsBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repItemCheckEditSampleRemoved)).BeginInit();
            this.SuspendLayout();
            // 
            // buttonPanel
            // 
            this.buttonPanel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(226)))), ((int)(((byte)(239)))));
            this.buttonPanel.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(250)))), ((int)(((byte)(250)))), ((int)(((byte)(250)))));
            this.buttonPanel.Controls.Add(this.btnApply);
            this.buttonPanel.Controls.Add(this.btnOk);
            this.buttonPanel.Controls.Add(this.btnCancel);
            this.cuiStyleProvider.SetCUIColorScheme(this.buttonPanel, cuiColorManager1);
            resources.ApplyResources(this.buttonPanel, "buttonPanel");
            this.buttonPanel.HeaderColor = System.Drawing.Color.FromArgb(((int)(((byte)(228)))), ((int)(((byte)(238)))), ((int)(((byte)(245)))));
            this.buttonPanel.HeaderPanelHeight = 0;
            this.buttonPanel.Name = "buttonPanel";
            // 
            // btnApply
            // 
            this.cuiStyleProvider.SetCUIColorScheme(this.btnApply, cuiColorManager2);
            resources.ApplyResources(this.btnApply, "btnApply");
            this.btnApply.LookAndFeel.SkinName = "CUI 30";
            this.btnApply.LookAndFeel.UseDefaultLookAndFeel = false;
            this.btnApply.Name = "btnApply";
            this.btnApply.Click += new System.EventHandler(this.BtnApplyClick);
            // 
            // btnOk
            // 
            this.cuiButtonProvider1.SetButtonKind(this.btnOk, Telvimex.DMCore.CUI.ButtonKind.Primary);
            this.cuiStyleProvider.SetCUIColorScheme(this.btnOk, cuiColorManager5);
            resources.ApplyResources(this.btnOk, "btnOk");
            this.btnOk.LookAndFeel.SkinName = "CUI 30";
            this.btnOk.LookAndFeel.UseDefaultLookAndFeel = false;
            this.btnOk.Name = "btnOk";
            this.btnOk.Click += new System.EventHandler(this.BtnOkClick);
            // 
            // btnCancel
            // 
            this.cuiButtonProvider1.SetButtonKind(this.btnCancel, Telvimex.DMCore.CUI.ButtonKind.Primary);
            this.cuiStyleProvider.SetCUIColorScheme(this.btnCancel, cuiColorManager9);
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.LookAndFeel.SkinName = "CUI 30";
            this.btnCancel.LookAndFeel.UseDefaultLookAndFeel = false;
            this.btnCancel.Name = "btnCancel";
            // 
            // contentPanel
            // 
            resources.ApplyResources(this.contentPanel, "contentPanel");
            this.contentPanel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(226)))), ((int)(((byte)(239)))));
            this.contentPanel.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(250)))), ((int)(((byte)(250)))), ((int)(((byte)(250)))));
            this.contentPanel.Controls.Add(this.tabControl);
            this.cuiStyleProvider.SetCUIColorScheme(this.contentPanel, cuiColorManager10);
            this.contentPanel.HeaderColor = System.Drawing.Color.FromArgb(((int)(((byte)(228)))), ((int)(((byte)(238)))), ((int)(((byte)(245)))));
            this.contentPanel.HeaderPanelHeight = 0;
            this.contentPanel.Name = "contentPanel";
            // 
            // tabControl
            // 
            this.cuiStyleProvider.SetCUIColorScheme(this.tabControl, cuiColorManager11);
            resources.ApplyResources(this.tabControl, "tabControl");
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedTabPage = this.tabPageParameters;
            this.tabControl.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.tabPageParameters,
            this.tabPageGenes,
            this.tabPageSamples});
            // 
            // tabPageParameters
            // 
            this.tabPageParameters.Controls.Add(this.spinEditThreshold);
            this.tabPageParameters.Controls.Add(this.cmbGene);
            this.tabPageParameters.Controls.Add(this.grpPnlDye2);
            this.tabPageParameters.Controls.Add(this.grpPnlDye1);
            this.tabPageParameters.Controls.Add(this.lcGroupPanel1);
            this.cuiStyleProvider.SetCUIColorScheme(this.tabPageParameters, cuiColorManager12);
            this.tabPageParameters.Name = "tabPageParameters";
            resources.ApplyResources(this.tabPageParameters, "tabPageParameters");
            // 
            // spinEditThreshold
            // 
            this.cuiStyleProvider.SetCUIColorScheme(this.spinEditThreshold, cuiColorManager13);
            resources.ApplyResources(this.spinEditThreshold, "spinEditThreshold");
            this.spinEditThreshold.Name = "spinEditThreshold";
            this.spinEditThreshold.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.spinEditThreshold.Properties.EditValueChangedFiringMode = DevExpress.XtraEditors.Controls.EditValueChangedFiringMode.Default;
            this.spinEditThreshold.Properties.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.spinEditThreshold.Properties.Mask.EditMask = resources.GetString("spinEditThreshold.Properties.Mask.EditMask");
            this.spinEditThreshold.Properties.Mask.UseMaskAsDisplayFormat = ((bool)(resources.GetObject("spinEditThreshold.Properties.Mask.UseMaskAsDisplayFormat")));
            // 
            // lblGeneName
            // 
            this.cuiStyleProvider.SetCUIColorScheme(this.lblGeneName, cuiColorManager14);
            resources.ApplyResources(this.lblGeneName, "lblGeneName");
            this.lblGeneName.Name = "lblGeneName";
            // 
            // lblThreshold
            // 
            this.cuiStyleProvider.SetCUIColorScheme(this.lblThreshold, cuiColorManager15);
            resources.ApplyResources(this.lblThreshold, "lblThreshold");
            this.lblThreshold.Name = "lblThreshold";
            // 
            // cmbGene
            // 
            this.cuiStyleProvider.SetCUIColorScheme(this.cmbGene, cuiColorManager16);
            resources.ApplyResources(this.cmbGene, "cmbGene");
            this.cmbGene.Name = "cmbGene";
            this.cmbGene.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("cmbGene.Properties.Buttons"))))});
            this.cmbGene.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            // 
            // grpPnlDye2
            // 
            this.grpPnlDye2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(228)))), ((int)(((byte)(238)))), ((int)(((byte)(245)))));
            this.grpPnlDye2.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(250)))), ((int)(((byte)(250)))), ((int)(((byte)(250)))));
            this.grpPnlDye2.Controls.Add(this.spinEditUnknownDye2);
            this.grpPnlDye2.Controls.Add(this.lblUnknownDye2);
            this.grpPnlDye2.Controls.Add(this.spinEditValidDye2);
            this.grpPnlDye2.Controls.Add(this.lblValidDye2);
            cuiColorManager17.Config = "Control.GroupLevel2";
            this.cuiStyleProvider.SetCUIColorScheme(this.grpPnlDye2, cuiColorManager17);
            this.grpPnlDye2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.grpPnlDye2.HeaderColor = System.Drawing.Color.FromArgb(((int)(((byte)(242)))), ((int)(((byte)(247)))), ((int)(((byte)(250)))));
            resources.ApplyResources(this.grpPnlDye2, "grpPnlDye2");
            this.grpPnlDye2.Name = "grpPnlDye2";
            // 
            // spinEditUnknownDye2
            // 
            this.cuiStyleProvider.SetCUIColorScheme(this.spinEditUnknownDye2, cuiColorManager18);
            resources.ApplyResources(this.spinEditUnknownDye2, "spinEditUnknownDye2");
            this.spinEditUnknownDye2.Name = "spinEditUnknownDye2";
            this.spinEditUnknownDye2.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.spinEditUnknownDye2.Properties.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.spinEditUnknownDye2.Properties.Mask.EditMask = resources.GetString("spinEditUnknownDye2.Properties.Mask.EditMask");
            this.spinEditUnknownDye2.Properties.Mask.UseMaskAsDisplayFormat = ((bool)(resources.GetObject("spinEditUnknownDye2.Properties.Mask.UseMaskAsDisplayFormat")));
            // 
            // lblUnknownDye2
            // 
            this.cuiStyleProvider.SetCUIColorScheme(this.lblUnknownDye2, cuiColorManager19);
            resources.ApplyResources(this.lblUnknownDye2, "lblUnknownDye2");
            this.lblUnknownDye2.Name = "lblUnknownDye2";
            // 
            // spinEditValidDye2
            // 
            this.cuiStyleProvider.SetCUIColorScheme(this.spinEditValidDye2, cuiColorManager20);
            resources.ApplyResources(this.spinEditValidDye2, "spinEditValidDye2");
            this.spinEditValidDye2.Name = "spinEditValidDye2";
            this.spinEditValidDye2.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.spinEditValidDye2.Properties.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.spinEditValidDye2.Properties.Mask.EditMask = resources.GetString("spinEditValidDye2.Properties.Mask.EditMask");
            this.spinEditValidDye2.Properties.Mask.UseMaskAsDisplayFormat = ((bool)(resources.GetObject("spinEditValidDye2.Properties.Mask.UseMaskAsDisplayFormat")));
            // 
            // lblValidDye2
            // 
            this.cuiStyleProvider.SetCUIColorScheme(this.lblValidDye2, cuiColorManager21);
            resources.ApplyResources(this.lblValidDye2, "lblValidDye2");
            this.lblValidDye2.Name = "lblValidDye2";
            // 
            // grpPnlDye1
            // 
            this.grpPnlDye1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(228)))), ((int)(((byte)(238)))), ((int)(((byte)(245)))));
            this.grpPnlDye1.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(250)))), ((int)(((byte)(250)))), ((int)(((byte)(250)))));
            this.grpPnlDye1.Controls.Add(this.spinEditUnknownDye1);
            this.grpPnlDye1.Controls.Add(this.lblUnknownDye1);
            this.grpPnlDye1.Controls.Add(this.spinEditValidDye1);
            this.grpPnlDye1.Controls.Add(this.lblValidDye1);
            cuiColorManager22.Config = "Control.GroupLevel2";
            this.cuiStyleProvider.SetCUIColorScheme(this.grpPnlDye1, cuiColorManager22);
            this.grpPnlDye1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.grpPnlDye1.HeaderColor = System.Drawing.Color.FromArgb(((int)(((byte)(242)))), ((int)(((byte)(247)))), ((int)(((byte)(250)))));
            resources.ApplyResources(this.grpPnlDye1, "grpPnlDye1");
            this.grpPnlDye1.Name = "grpPnlDye1";
            // 
            // spinEditUnknownDye1
            // 
            this.cuiStyleProvider.SetCUIColorScheme(this.spinEditUnknownDye1, cuiColorManager23);
            resources.ApplyResources(this.spinEditUnknownDye1, "spinEditUnknownDye1");
            this.spinEditUnknownDye1.Name = "spinEditUnknownDye1";
            this.spinEditUnknownDye1.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.spinEditUnknownDye1.Properties.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.spinEditUnknownDye1.Properties.Mask.EditMask = resources.GetString("spinEditUnknownDye1.Properties.Mask.EditMask");
            this.spinEditUnknownDye1.Properties.Mask.UseMaskAsDisplayFormat = ((bool)(resources.GetObject("spinEditUnknownDye1.Properties.Mask.UseMaskAsDisplayFormat")));
            // 
            // lblUnknownDye1
            // 
            this.cuiStyleProvider.SetCUIColorScheme(this.lblUnknownDye1, cuiColorManager24);
            resources.ApplyResources(this.lblUnknownDye1, "lblUnknownDye1");
            this.lblUnknownDye1.Name = "lblUnknownDye1";
            // 
            // spinEditValidDye1
            // 
            this.cuiStyleProvider.SetCUIColorScheme(this.spinEditValidDye1, cuiColorManager25);
            resources.ApplyResources(this.spinEditValidDye1, "spinEditValidDye1");
            this.spinEditValidDye1.Name = "spinEditValidDye1";
            this.spinEditValidDye1.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.spinEditValidDye1.Properties.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.spinEditValidDye1.Properties.Mask.EditMask = resources.GetString("spinEditValidDye1.Properties.Mask.EditMask");
            this.spinEditValidDye1.Properties.Mask.UseMaskAsDisplayFormat = ((bool)(resources.GetObject("spinEditValidDye1.Properties.Mask.UseMaskAsDisplayFormat")));
            // 
            // lblValidDye1
            // 
            this.cuiStyleProvider.SetCUIColorScheme(this.lblValidDye1, cuiColorManager26);
            resources.ApplyResources(this.lblValidDye1, "lblValidDye1");
            this.lblValidDye1.Name = "lblValidDye1";
            // 
            // lcGroupPanel1
            // 
            this.lcGroupPanel1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(226)))), ((int)(((byte)(239)))));
            this.lcGroupPanel1.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(250)))), ((int)(((byte)(250)))), ((int)(((byte)(250)))));
            this.lcGroupPanel1.Controls.Add(this.lblThreshold);
            this.lcGroupPanel1.Controls.Add(this.lblGeneName);
            this.cuiStyleProvider.SetCUIColorScheme(this.lcGroupPanel1, cuiColorManager27);
            resources.ApplyResources(this.lcGroupPanel1, "lcGroupPanel1");
            this.lcGroupPanel1.HeaderColor = System.Drawing.Color.FromArgb(((int)(((byte)(228)))), ((int)(((byte)(238)))), ((int)(((byte)(245)))));
            this.lcGroupPanel1.HeaderPanelHeight = 0;
            this.lcGroupPanel1.Name = "lcGroupPanel1";
            // 
            // tabPageGenes
            // 
            this.tabPageGenes.Controls.Add(this.gridControlGenes);
            this.cuiStyleProvider.SetCUIColorScheme(this.tabPageGenes, cuiColorManager28);
            this.tabPageGenes.Name = "tabPageGenes";
            resources.ApplyResources(this.tabPageGenes, "tabPageGenes");
            // 
            // gridControlGenes
            // 
            this.cuiStyleProvider.SetCUIColorScheme(this.gridControlGenes, cuiColorManager29);
            this.gridControlGenes.DataSource = this.geneSettingsBindingSource;
            resources.ApplyResources(this.gridControlGenes, "gridControlGenes");
            this.gridControlGenes.MainView = this.gridViewGenes;
            this.gridControlGenes.Name = "gridControlGenes";
            this.gridControlGenes.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repButtonEditEfficiency,
            this.repItemCheckEditRemoved,
            this.repItemSpinEditCqMax,
            this.repItemSpinEditSlopeMin,
            this.repItemSpinEditEPFMin});
            this.gridControlGenes.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridViewGenes,
            this.gridView2});
            // 
            // gridViewGenes
            // 
            this.gridViewGenes.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.gridViewGenes.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colNumber,
            this.colName,
            this.colRemoved});
            this.gridViewGenes.GridControl = this.gridControlGenes;
            this.gridViewGenes.Name = "gridViewGenes";
            this.gridViewGenes.OptionsCustomization.AllowColumnMoving = false;
            this.gridViewGenes.OptionsCustomization.AllowFilter = false;
            this.gridViewGenes.OptionsCustomization.AllowGroup = false;
            this.gridViewGenes.OptionsCustomization.AllowQuickHideColumns = false;
            this.gridViewGenes.OptionsCustomization.AllowSort = false;
            this.gridViewGenes.OptionsFilter.AllowColumnMRUFilterList = false;
            this.gridViewGenes.OptionsFilter.AllowFilterEditor = false;
            this.gridViewGenes.OptionsFilter.AllowMRUFilterList = false;
            this.gridViewGenes.OptionsView.ShowGroupPanel = false;
            this.gridViewGenes.OptionsView.ShowIndicator = false;
            this.gridViewGenes.CustomColumnDisplayText += new DevExpress.XtraGrid.Views.Base.CustomColumnDisplayTextEventHandler(this.GridView_CustomColumnDisplayText);
            // 
            // colNumber
            // 
            this.colNumber.AppearanceCell.Options.UseTextOptions = true;
            this.colNumber.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            resources.ApplyResources(this.colNumber, "colNumber");
            this.colNumber.FieldName = "colNumber";
            this.colNumber.Name = "colNumber";
            this.colNumber.OptionsColumn.AllowEdit = false;
            this.colNumber.OptionsColumn.ReadOnly = true;
            this.colNumber.UnboundType = DevExpress.Data.UnboundColumnType.Integer;
            // 
            // colName
            // 
            resources.ApplyResources(this.colName, "colName");
            this.colName.FieldName = "GeneName";
            this.colName.Name = "colName";
            this.colName.OptionsColumn.AllowEdit = false;
            this.colName.OptionsColumn.ReadOnly = true;
            // 
            // colRemoved
            // 
            this.colRemoved.AppearanceHeader.Options.UseTextOptions = true;
            this.colRemoved.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            resources.ApplyResources(this.colRemoved, "colRemoved");
            this.colRemoved.ColumnEdit = this.repItemCheckEditRemoved;
            this.colRemoved.FieldName = "Removed";
            this.colRemoved.Name = "colRemoved";
            // 
            // repItemCheckEditRemoved
            // 
            resources.ApplyResources(this.repItemCheckEditRemoved, "repItemCheckEditRemoved");
            this.repItemCheckEditRemoved.Name = "repItemCheckEditRemoved";
            this.repItemCheckEditRemoved.EditValueChanged += new System.EventHandler(this.RepItem_EditValueChanged);
            // 
            // repButtonEditEfficiency
            // 
            this.repButtonEditEfficiency.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("repButtonEditEfficiency.Buttons"))), resources.GetString("repButtonEditEfficiency.Buttons1"), ((int)(resources.GetObject("repButtonEditEfficiency.Buttons2"))), ((bool)(resources.GetObject("repButtonEditEfficiency.Buttons3"))), ((bool)(resources.GetObject("repButtonEditEfficiency.Buttons4"))), ((bool)(resources.GetObject("repButtonEditEfficiency.Buttons5"))), ((DevExpress.XtraEditors.ImageLocation)(resources.GetObject("repButtonEditEfficiency.Buttons6"))), ((System.Drawing.Image)(resources.GetObject("repButtonEditEfficiency.Buttons7"))), new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject5, resources.GetString("repButtonEditEfficiency.Buttons8"), resources.GetObject("repButtonEditEfficiency.Buttons9"), ((DevExpress.Utils.SuperToolTip)(resources.GetObject("repButtonEditEfficiency.Buttons10"))), ((bool)(resources.GetObject("repButtonEditEfficiency.Buttons11"))))});
            this.repButtonEditEfficiency.DisplayFormat.FormatString = "0.0";
            this.repButtonEditEfficiency.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.repButtonEditEfficiency.EditFormat.FormatString = "0.0";
            this.repButtonEditEfficiency.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.repButtonEditEfficiency.Mask.UseMaskAsDisplayFormat = ((bool)(resources.GetObject("repButtonEditEfficiency.Mask.UseMaskAsDisplayFormat")));
            this.repButtonEditEfficiency.Name = "repButtonEditEfficiency";
            // 
            // repItemSpinEditCqMax
            // 
            resources.ApplyResources(this.repItemSpinEditCqMax, "repItemSpinEditCqMax");
            this.repItemSpinEditCqMax.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.repItemSpinEditCqMax.DisplayFormat.FormatString = "0.0";
            this.repItemSpinEditCqMax.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.repItemSpinEditCqMax.EditFormat.FormatString = "0.0";
            this.repItemSpinEditCqMax.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.repItemSpinEditCqMax.Name = "repItemSpinEditCqMax";
            // 
            // repItemSpinEditSlopeMin
            // 
            resources.ApplyResources(this.repItemSpinEditSlopeMin, "repItemSpinEditSlopeMin");
            this.repItemSpinEditSlopeMin.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.repItemSpinEditSlopeMin.DisplayFormat.FormatString = "0.0";
            this.repItemSpinEditSlopeMin.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.repItemSpinEditSlopeMin.EditFormat.FormatString = "0.0";
            this.repItemSpinEditSlopeMin.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.repItemSpinEditSlopeMin.Name = "repItemSpinEditSlopeMin";
            // 
            // repItemSpinEditEPFMin
            // 
            resources.ApplyResources(this.repItemSpinEditEPFMin, "repItemSpinEditEPFMin");
            this.repItemSpinEditEPFMin.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.repItemSpinEditEPFMin.DisplayFormat.FormatString = "0.0";
            this.repItemSpinEditEPFMin.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.repItemSpinEditEPFMin.EditFormat.FormatString = "0.0";
            this.repItemSpinEditEPFMin.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.repItemSpinEditEPFMin.Name = "repItemSpinEditEPFMin";
            // 
            // gridView2
            // 
            this.gridView2.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colGeneName,
            this.colPoints,
            this.colExcluded1,
            this.colIsEfficiencyFromStandardCurve,
            this.colEfficiencyFromStdCurve,
            this.colEfficiencyFromUser});
            this.gridView2.GridControl = this.gridControlGenes;
            this.gridView2.Name = "gridView2";
            // 
            // colGeneName
            // 
            this.colGeneName.FieldName = "GeneName";
            this.colGeneName.Name = "colGeneName";
            resources.ApplyResources(this.colGeneName, "colGeneName");
            // 
            // colPoints
            // 
            this.colPoints.FieldName = "Points";
            this.colPoints.Name = "colPoints";
            resources.ApplyResources(this.colPoints, "colPoints");
            // 
            // colExcluded1
            // 
            this.colExcluded1.FieldName = "Excluded";
            this.colExcluded1.Name = "colExcluded1";
            resources.ApplyResources(this.colExcluded1, "colExcluded1");
            // 
            // colIsEfficiencyFromStandardCurve
            // 
            this.colIsEfficiencyFromStandardCurve.FieldName = "IsEfficiencyFromStandardCurve";
            this.colIsEfficiencyFromStandardCurve.Name = "colIsEfficiencyFromStandardCurve";
            resources.ApplyResources(this.colIsEfficiencyFromStandardCurve, "colIsEfficiencyFromStandardCurve");
            // 
            // colEfficiencyFromStdCurve
            // 
            this.colEfficiencyFromStdCurve.FieldName = "EfficiencyFromStdCurve";
            this.colEfficiencyFromStdCurve.Name = "colEfficiencyFromStdCurve";
            resources.ApplyResources(this.colEfficiencyFromStdCurve, "colEfficiencyFromStdCurve");
            // 
            // colEfficiencyFromUser
            // 
            this.colEfficiencyFromUser.FieldName = "EfficiencyFromUser";
            this.colEfficiencyFromUser.Name = "colEfficiencyFromUser";
            resources.ApplyResources(this.colEfficiencyFromUser, "colEfficiencyFromUser");
            // 
            // tabPageSamples
            // 
            this.tabPageSamples.Controls.Add(this.gridControlSamples);
            this.cuiStyleProvider.SetCUIColorScheme(this.tabPageSamples, cuiColorManager30);
            this.tabPageSamples.Name = "tabPageSamples";
            resources.ApplyResources(this.tabPageSamples, "tabPageSamples");
            // 
            // gridControlSamples
            // 
            this.cuiStyleProvider.SetCUIColorScheme(this.gridControlSamples, cuiColorManager31);
            this.gridControlSamples.DataSource = this.sampleSettingsBindingSource;
            resources.ApplyResources(this.gridControlSamples, "gridControlSamples");
            this.gridControlSamples.MainView = this.gridView1;
            this.gridControlSamples.Name = "gridControlSamples";
            this.gridControlSamples.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repItemCheckEditSampleRemoved});
            this.gridControlSamples.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView1});
            // 
            // gridView1
            // 
            this.gridView1.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.gridView1.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colSampleNumber,
            this.colSampleName,
            this.colSampleRemoved});
            this.gridView1.GridControl = this.gridControlSamples;
            this.gridView1.Name = "gridView1";
            this.gridView1.OptionsCustomization.AllowColumnMoving = false;
            this.gridView1.OptionsCustomization.AllowFilter = false;
            this.gridView1.OptionsCustomization.AllowGroup = false;
            this.gridView1.OptionsCustomization.AllowQuickHideColumns = false;
            this.gridView1.OptionsCustomization.AllowSort = false;
            this.gridView1.OptionsFilter.AllowColumnMRUFilterList = false;
            this.gridView1.OptionsFilter.AllowFilterEditor = false;
            this.gridView1.OptionsFilter.AllowMRUFilterList = false;
            this.gridView1.OptionsView.ShowGroupPanel = false;
            this.gridView1.OptionsView.ShowIndicator = false;
            this.gridView1.CustomColumnDisplayText += new DevExpress.XtraGrid.Views.Base.CustomColumnDisplayTextEventHandler(this.GridView_CustomColumnDisplayText);
            // 
            // colSampleNumber
            // 
            resources.ApplyResources(this.colSampleNumber, "colSampleNumber");
            this.colSampleNumber.Name = "colSampleNumber";
            this.colSampleNumber.OptionsColumn.AllowEdit = false;
            this.colSampleNumber.OptionsColumn.ReadOnly = true;
            this.colSampleNumber.UnboundType = DevExpress.Data.UnboundColumnType.Integer;
            // 
            // colSampleName
            // 
            resources.ApplyResources(this.colSampleName, "colSampleName");
            this.colSampleName.FieldName = "SampleName";
            this.colSampleName.Name = "colSampleName";
            this.colSampleName.OptionsColumn.AllowEdit = false;
            this.colSampleName.OptionsColumn.ReadOnly = true;
            // 
            // colSampleRemoved
            // 
            this.colSampleRemoved.AppearanceHeader.Options.UseTextOptions = true;
            this.colSampleRemoved.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            resources.ApplyResources(this.colSampleRemoved, "colSampleRemoved");
            this.colSampleRemoved.ColumnEdit = this.repItemCheckEditSampleRemoved;
            this.colSampleRemoved.FieldName = "Removed";
            this.colSampleRemoved.Name = "colSampleRemoved";
            // 
            // repItemCheckEditSampleRemoved
            // 
            resources.ApplyResources(this.repItemCheckEditSampleRemoved, "repItemCheckEditSampleRemoved");
            this.repItemCheckEditSampleRemoved.Name = "repItemCheckEditSampleRemoved";
            this.repItemCheckEditSampleRemoved.EditValueChanged += new System.EventHandler(this.RepItem_EditValueChanged);
            // 
            // SettingsForm
            // 
            this.AcceptButton = this.btnOk;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.Controls.Add(this.contentPanel);
            this.Controls.Add(this.buttonPanel);
            this.cuiStyleProvider.SetCUIColorScheme(this, cuiColorManager32);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.LookAndFeel.SkinName = "CUI 30";
            this.LookAndFeel.UseDefaultLookAndFeel = false;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SettingsForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.Load += new System.EventHandler(this.SettingsFormLoad);
            this.buttonPanel.ResumeLayout(false);
            this.contentPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.tabControl)).EndInit();
            this.tabControl.ResumeLayout(false);
            this.tabPageParameters.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.spinEditThreshold.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbGene.Properties)).EndInit();
            this.grpPnlDye2.ResumeLayout(false);
            this.grpPnlDye2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.spinEditUnknownDye2.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.spinEditValidDye2.Properties)).EndInit();
            this.grpPnlDye1.ResumeLayout(false);
            this.grpPnlDye1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.spinEditUnknownDye1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.spinEditValidDye1.Properties)).EndInit();
            this.lcGroupPanel1.ResumeLayout(false);
            this.lcGroupPanel1.PerformLayout();
            this.tabPageGenes.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridControlGenes)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.geneSettingsBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewGenes)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repItemCheckEditRemoved)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repButtonEditEfficiency)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repItemSpinEditCqMax)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repItemSpinEditSlopeMin)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repItemSpinEditEPFMin)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView2)).EndInit();
            this.tabPageSamples.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridControlSamples)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.sampleSettingsBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repItemCheckEditSampleRemoved)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
        private System.ComponentModel.BindingList<EndpointGenotypingGene> copyOfGenes;
        private System.Windows.Forms.BindingSource geneBindingSource;
        private System.ComponentModel.BindingList<EndpointGenotypingGene> originalGenes;
        private EndpointGenotypingSettings originalSettingsModel;
        private Telvimex.LC120.Infrastructure.Common.Controls.Charts.IScatterPlotSettings scatterPlotSettings;
        private EndpointGenotypingSettings settingsModel;
        private Telvimex.LC120.Infrastructure.Interface.Services.IWindowsProviderService windowsProvider;
        private Telvimex.LC120.Infrastructure.Common.Controls.Grids.MultiRowEditHandler multiRowEditHandler;
        private SpinEdit spinEditUnknownDye2;
        private LabelControl lblUnknownDye2;
        private SpinEdit spinEditValidDye2;
        private LabelControl lblValidDye2;
        private SpinEdit spinEditUnknownDye1;
        private LabelControl lblUnknownDye1;
        private SpinEdit spinEditValidDye1;
        private LabelControl lblValidDye1;
        private Telvimex.LC120.ControlKit.LcGroupPanel grpPnlDye2;
        private Telvimex.LC120.ControlKit.LcGroupPanel grpPnlDye1;
        private Telvimex.LC120.ControlKit.LcGroupPanel contentPanel;
        private Telvimex.LC120.ControlKit.LcGroupPanel buttonPanel;
        private DevExpress.XtraTab.XtraTabControl tabControl;
        private DevExpress.XtraTab.XtraTabPage tabPageParameters;
        private DevExpress.XtraTab.XtraTabPage tabPageGenes;
        private DevExpress.XtraTab.XtraTabPage tabPageSamples;
        private Telvimex.LC120.Infrastructure.Common.Controls.Grids.AddRemoveContextMenuGridControl gridControlGenes;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView2;
        private DevExpress.XtraGrid.Columns.GridColumn colGeneName;
        private DevExpress.XtraGrid.Columns.GridColumn colPoints;
        private DevExpress.XtraGrid.Columns.GridColumn colExcluded1;
        private DevExpress.XtraGrid.Columns.GridColumn colIsEfficiencyFromStandardCurve;
        private DevExpress.XtraGrid.Columns.GridColumn colEfficiencyFromStdCurve;
        private DevExpress.XtraGrid.Columns.GridColumn colEfficiencyFromUser;
        private DevExpress.XtraGrid.Views.Grid.GridView gridViewGenes;
        private DevExpress.XtraGrid.Columns.GridColumn colNumber;
        private DevExpress.XtraGrid.Columns.GridColumn colName;
        private DevExpress.XtraGrid.Columns.GridColumn colRemoved;
        private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit repButtonEditEfficiency;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit repItemCheckEditRemoved;
        private DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit repItemSpinEditCqMax;
        private DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit repItemSpinEditSlopeMin;
        private DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit repItemSpinEditEPFMin;
        private Telvimex.LC120.ControlKit.LcGroupPanel lcGroupPanel1;
        private Telvimex.LC120.Infrastructure.Common.Controls.Grids.AddRemoveContextMenuGridControl gridControlSamples;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView1;
        private DevExpress.XtraGrid.Columns.GridColumn colSampleNumber;
        private DevExpress.XtraGrid.Columns.GridColumn colSampleName;
        private DevExpress.XtraGrid.Columns.GridColumn colSampleRemoved;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit repItemCheckEditSampleRemoved;
        private System.Windows.Forms.BindingSource sampleSettingsBindingSource;
        private System.Windows.Forms.BindingSource geneSettingsBindingSource;
        private Telvimex.DMCore.CUI.CUIStyleProvider cuiStyleProvider;
        private Telvimex.DMCore.CUI.CUIButtonProvider cuiButtonProvider1;
        private LabelControl lblGeneName;
        private LabelControl lblThreshold;
        private ComboBoxEdit cmbGene;
        private SpinEdit spinEditThreshold;
    }
}
