namespace Telvimex.LC120.Analysis.TmCalling.Dialogs
{
    partial class TmCallingSettingsDialog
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
            this.components = new System.ComponentModel.Container();
            Telvimex.DMCore.CUI.CUIColorScheme cuiColorScheme1 = new Telvimex.DMCore.CUI.CUIColorScheme();
            Telvimex.DMCore.CUI.CUIColorScheme cuiColorScheme6 = new Telvimex.DMCore.CUI.CUIColorScheme();
            Telvimex.DMCore.CUI.CUIColorScheme cuiColorScheme7 = new Telvimex.DMCore.CUI.CUIColorScheme();
            Telvimex.DMCore.CUI.CUIColorScheme cuiColorScheme2 = new Telvimex.DMCore.CUI.CUIColorScheme();
            Telvimex.DMCore.CUI.CUIColorScheme cuiColorScheme3 = new Telvimex.DMCore.CUI.CUIColorScheme();
            Telvimex.DMCore.CUI.CUIColorScheme cuiColorScheme4 = new Telvimex.DMCore.CUI.CUIColorScheme();
            Telvimex.DMCore.CUI.CUIColorScheme cuiColorScheme12 = new Telvimex.DMCore.CUI.CUIColorScheme();
            Telvimex.DMCore.CUI.CUIColorScheme cuiColorScheme13 = new Telvimex.DMCore.CUI.CUIColorScheme();
            Telvimex.DMCore.CUI.CUIColorScheme cuiColorScheme14 = new Telvimex.DMCore.CUI.CUIColorScheme();
            Telvimex.DMCore.CUI.CUIColorScheme cuiColorScheme15 = new Telvimex.DMCore.CUI.CUIColorScheme();
            Telvimex.DMCore.CUI.CUIColorScheme cuiColorScheme16 = new Telvimex.DMCore.CUI.CUIColorScheme();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject1 = new DevExpress.Utils.SerializableAppearanceObject();
            Telvimex.DMCore.CUI.CUIColorScheme cuiColorScheme5 = new Telvimex.DMCore.CUI.CUIColorScheme();
            Telvimex.DMCore.CUI.CUIColorScheme cuiColorScheme17 = new Telvimex.DMCore.CUI.CUIColorScheme();
            Telvimex.DMCore.CUI.CUIColorScheme cuiColorScheme18 = new Telvimex.DMCore.CUI.CUIColorScheme();
            this.cuiStyleProvider = new Telvimex.DMCore.CUI.CUIStyleProvider();
            this.buttonPanel = new Telvimex.LC120.ControlKit.LcGroupPanel();
            this.btnApply = new DevExpress.XtraEditors.SimpleButton();
            this.pictureEdit1 = new DevExpress.XtraEditors.PictureEdit();
            this.btnOk = new DevExpress.XtraEditors.SimpleButton();
            this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
            this.contentPanel = new Telvimex.LC120.ControlKit.LcGroupPanel();
            this.tabControl = new DevExpress.XtraTab.XtraTabControl();
            this.tabPageAreas = new DevExpress.XtraTab.XtraTabPage();
            this.settingsGrid = new DevExpress.XtraGrid.GridControl();
            this.settingsGridView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.labelCol = new DevExpress.XtraGrid.Columns.GridColumn();
            this.minTempCol = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemTextEditTemp = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
            this.maxTempCol = new DevExpress.XtraGrid.Columns.GridColumn();
            this.minDtCol = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemTextEditDt = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
            this.maxDtCol = new DevExpress.XtraGrid.Columns.GridColumn();
            this.tabPageGenes = new DevExpress.XtraTab.XtraTabPage();
            this.gridControlGenes = new Telvimex.LC120.Infrastructure.Common.Controls.Grids.AddRemoveContextMenuGridControl();
            this.geneBindingSource = new System.Windows.Forms.BindingSource(this.components);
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
            this.sampleBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colSampleNumber = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colSampleName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colSampleRemoved = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repItemCheckEditSampleRemoved = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.cuiButtonProvider1 = new Telvimex.DMCore.CUI.CUIButtonProvider();
            this.dxErrorProvider1 = new DevExpress.XtraEditors.DXErrorProvider.DXErrorProvider(this.components);
            this.buttonPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureEdit1.Properties)).BeginInit();
            this.contentPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tabControl)).BeginInit();
            this.tabControl.SuspendLayout();
            this.tabPageAreas.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.settingsGrid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.settingsGridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEditTemp)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEditDt)).BeginInit();
            this.tabPageGenes.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridControlGenes)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.geneBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewGenes)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repItemCheckEditRemoved)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repButtonEditEfficiency)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repItemSpinEditCqMax)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repItemSpinEditSlopeMin)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repItemSpinEditEPFMin)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView2)).BeginInit();
            this.tabPageSamples.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridControlSamples)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.sampleBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repItemCheckEditSampleRemoved)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dxErrorProvider1)).BeginInit();
            this.SuspendLayout();
            // 
            // buttonPanel
            // 
            this.buttonPanel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(226)))), ((int)(((byte)(239)))));
            this.buttonPanel.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(250)))), ((int)(((byte)(250)))), ((int)(((byte)(250)))));
            this.buttonPanel.Controls.Add(this.btnApply);
            this.buttonPanel.Controls.Add(this.pictureEdit1);
            this.buttonPanel.Controls.Add(this.btnOk);
            this.buttonPanel.Controls.Add(this.btnCancel);
            this.cuiStyleProvider.SetCUIColorScheme(this.buttonPanel, cuiColorScheme1);
            this.buttonPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.buttonPanel.HeaderColor = System.Drawing.Color.FromArgb(((int)(((byte)(228)))), ((int)(((byte)(238)))), ((int)(((byte)(245)))));
            this.buttonPanel.HeaderPanelHeight = 0;
            this.buttonPanel.Location = new System.Drawing.Point(0, 357);
            this.buttonPanel.Name = "buttonPanel";
            this.buttonPanel.Padding = new System.Windows.Forms.Padding(12, 6, 12, 1);
            this.buttonPanel.Size = new System.Drawing.Size(476, 40);
            this.buttonPanel.TabIndex = 2;
            // 
            // btnApply
            // 
            this.btnApply.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cuiStyleProvider.SetCUIColorScheme(this.btnApply, cuiColorScheme6);
            this.btnApply.Location = new System.Drawing.Point(383, 9);
            this.btnApply.LookAndFeel.SkinName = "CUI 30";
            this.btnApply.LookAndFeel.UseDefaultLookAndFeel = false;
            this.btnApply.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.btnApply.Name = "btnApply";
            this.btnApply.Size = new System.Drawing.Size(76, 25);
            this.btnApply.TabIndex = 5;
            this.btnApply.Text = "Apply";
            this.btnApply.Click += new System.EventHandler(this.BtnApplyClick);
            // 
            // pictureEdit1
            // 
            this.cuiStyleProvider.SetCUIColorScheme(this.pictureEdit1, cuiColorScheme7);
            this.pictureEdit1.Location = new System.Drawing.Point(15, 9);
            this.pictureEdit1.Name = "pictureEdit1";
            this.pictureEdit1.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.pictureEdit1.Properties.Appearance.BackColor2 = System.Drawing.Color.Transparent;
            this.pictureEdit1.Properties.Appearance.BorderColor = System.Drawing.Color.Transparent;
            this.pictureEdit1.Properties.Appearance.Options.UseBackColor = true;
            this.pictureEdit1.Properties.Appearance.Options.UseBorderColor = true;
            this.pictureEdit1.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.pictureEdit1.Properties.NullText = " ";
            this.pictureEdit1.Size = new System.Drawing.Size(32, 18);
            this.pictureEdit1.TabIndex = 4;
            // 
            // btnOk
            // 
            this.btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cuiButtonProvider1.SetButtonKind(this.btnOk, Telvimex.DMCore.CUI.ButtonKind.Continue);
            this.cuiStyleProvider.SetCUIColorScheme(this.btnOk, cuiColorScheme2);
            this.btnOk.Location = new System.Drawing.Point(219, 9);
            this.btnOk.LookAndFeel.SkinName = "CUI 30";
            this.btnOk.LookAndFeel.UseDefaultLookAndFeel = false;
            this.btnOk.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(76, 25);
            this.btnOk.TabIndex = 2;
            this.btnOk.Text = "OK";
            this.btnOk.Click += new System.EventHandler(this.BtnOkClick);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cuiButtonProvider1.SetButtonKind(this.btnCancel, Telvimex.DMCore.CUI.ButtonKind.Continue);
            this.cuiStyleProvider.SetCUIColorScheme(this.btnCancel, cuiColorScheme3);
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(301, 9);
            this.btnCancel.LookAndFeel.SkinName = "CUI 30";
            this.btnCancel.LookAndFeel.UseDefaultLookAndFeel = false;
            this.btnCancel.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(76, 25);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "Cancel";
            // 
            // contentPanel
            // 
            this.contentPanel.AutoScroll = true;
            this.contentPanel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(226)))), ((int)(((byte)(239)))));
            this.contentPanel.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(250)))), ((int)(((byte)(250)))), ((int)(((byte)(250)))));
            this.contentPanel.Controls.Add(this.tabControl);
            this.cuiStyleProvider.SetCUIColorScheme(this.contentPanel, cuiColorScheme4);
            this.contentPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.contentPanel.HeaderColor = System.Drawing.Color.FromArgb(((int)(((byte)(228)))), ((int)(((byte)(238)))), ((int)(((byte)(245)))));
            this.contentPanel.HeaderPanelHeight = 0;
            this.contentPanel.Location = new System.Drawing.Point(0, 0);
            this.contentPanel.Name = "contentPanel";
            this.contentPanel.Padding = new System.Windows.Forms.Padding(12);
            this.contentPanel.Size = new System.Drawing.Size(476, 357);
            this.contentPanel.TabIndex = 3;
            // 
            // tabControl
            // 
            this.cuiStyleProvider.SetCUIColorScheme(this.tabControl, cuiColorScheme12);
            this.tabControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl.Location = new System.Drawing.Point(12, 12);
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedTabPage = this.tabPageAreas;
            this.tabControl.Size = new System.Drawing.Size(452, 333);
            this.tabControl.TabIndex = 1;
            this.tabControl.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.tabPageAreas,
            this.tabPageGenes,
            this.tabPageSamples});
            // 
            // tabPageAreas
            // 
            this.tabPageAreas.Controls.Add(this.settingsGrid);
            this.cuiStyleProvider.SetCUIColorScheme(this.tabPageAreas, cuiColorScheme13);
            this.tabPageAreas.Name = "tabPageAreas";
            this.tabPageAreas.Size = new System.Drawing.Size(445, 304);
            this.tabPageAreas.Text = "Areas";
            // 
            // settingsGrid
            // 
            this.cuiStyleProvider.SetCUIColorScheme(this.settingsGrid, cuiColorScheme14);
            this.settingsGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.settingsGrid.Location = new System.Drawing.Point(0, 0);
            this.settingsGrid.MainView = this.settingsGridView;
            this.settingsGrid.Name = "settingsGrid";
            this.settingsGrid.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemTextEditTemp,
            this.repositoryItemTextEditDt});
            this.settingsGrid.Size = new System.Drawing.Size(445, 304);
            this.settingsGrid.TabIndex = 0;
            this.settingsGrid.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.settingsGridView});
            // 
            // settingsGridView
            // 
            this.settingsGridView.ActiveFilterEnabled = false;
            this.settingsGridView.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.settingsGridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.labelCol,
            this.minTempCol,
            this.maxTempCol,
            this.minDtCol,
            this.maxDtCol});
            this.settingsGridView.GridControl = this.settingsGrid;
            this.settingsGridView.Name = "settingsGridView";
            this.settingsGridView.OptionsCustomization.AllowColumnMoving = false;
            this.settingsGridView.OptionsCustomization.AllowFilter = false;
            this.settingsGridView.OptionsCustomization.AllowGroup = false;
            this.settingsGridView.OptionsCustomization.AllowQuickHideColumns = false;
            this.settingsGridView.OptionsCustomization.AllowSort = false;
            this.settingsGridView.OptionsDetail.EnableMasterViewMode = false;
            this.settingsGridView.OptionsFilter.AllowColumnMRUFilterList = false;
            this.settingsGridView.OptionsFilter.AllowFilterEditor = false;
            this.settingsGridView.OptionsFilter.AllowMRUFilterList = false;
            this.settingsGridView.OptionsMenu.EnableColumnMenu = false;
            this.settingsGridView.OptionsMenu.EnableGroupPanelMenu = false;
            this.settingsGridView.OptionsView.ShowGroupExpandCollapseButtons = false;
            this.settingsGridView.OptionsView.ShowGroupPanel = false;
            // 
            // labelCol
            // 
            this.labelCol.Caption = "Area #";
            this.labelCol.FieldName = "Label";
            this.labelCol.Name = "labelCol";
            this.labelCol.OptionsColumn.AllowEdit = false;
            this.labelCol.OptionsColumn.AllowFocus = false;
            this.labelCol.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            this.labelCol.OptionsFilter.AllowAutoFilter = false;
            this.labelCol.OptionsFilter.AllowFilter = false;
            this.labelCol.Visible = true;
            this.labelCol.VisibleIndex = 0;
            // 
            // minTempCol
            // 
            this.minTempCol.Caption = "Min Temperature";
            this.minTempCol.ColumnEdit = this.repositoryItemTextEditTemp;
            this.minTempCol.DisplayFormat.FormatString = "n2";
            this.minTempCol.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.minTempCol.FieldName = "MinTemp";
            this.minTempCol.Name = "minTempCol";
            this.minTempCol.Visible = true;
            this.minTempCol.VisibleIndex = 1;
            // 
            // repositoryItemTextEditTemp
            // 
            this.repositoryItemTextEditTemp.AllowNullInput = DevExpress.Utils.DefaultBoolean.True;
            this.repositoryItemTextEditTemp.AutoHeight = false;
            this.repositoryItemTextEditTemp.EditFormat.FormatString = "n2";
            this.repositoryItemTextEditTemp.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.repositoryItemTextEditTemp.Mask.EditMask = "n2";
            this.repositoryItemTextEditTemp.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Numeric;
            this.repositoryItemTextEditTemp.Name = "repositoryItemTextEditTemp";
            this.repositoryItemTextEditTemp.NullText = "<None>";
            this.repositoryItemTextEditTemp.NullValuePrompt = "<None>";
            this.repositoryItemTextEditTemp.NullValuePromptShowForEmptyValue = true;
            // 
            // maxTempCol
            // 
            this.maxTempCol.Caption = "Max Temperature";
            this.maxTempCol.ColumnEdit = this.repositoryItemTextEditTemp;
            this.maxTempCol.DisplayFormat.FormatString = "n2";
            this.maxTempCol.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.maxTempCol.FieldName = "MaxTemp";
            this.maxTempCol.Name = "maxTempCol";
            this.maxTempCol.Visible = true;
            this.maxTempCol.VisibleIndex = 2;
            // 
            // minDtCol
            // 
            this.minDtCol.Caption = "Min -dF/dT";
            this.minDtCol.ColumnEdit = this.repositoryItemTextEditDt;
            this.minDtCol.DisplayFormat.FormatString = "n4";
            this.minDtCol.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.minDtCol.FieldName = "MinDt";
            this.minDtCol.Name = "minDtCol";
            this.minDtCol.Visible = true;
            this.minDtCol.VisibleIndex = 3;
            // 
            // repositoryItemTextEditDt
            // 
            this.repositoryItemTextEditDt.AllowNullInput = DevExpress.Utils.DefaultBoolean.True;
            this.repositoryItemTextEditDt.AutoHeight = false;
            this.repositoryItemTextEditDt.EditFormat.FormatString = "n4";
            this.repositoryItemTextEditDt.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.repositoryItemTextEditDt.Mask.EditMask = "n4";
            this.repositoryItemTextEditDt.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Numeric;
            this.repositoryItemTextEditDt.Name = "repositoryItemTextEditDt";
            this.repositoryItemTextEditDt.NullText = "<None>";
            this.repositoryItemTextEditDt.NullValuePrompt = "<None>";
            this.repositoryItemTextEditDt.NullValuePromptShowForEmptyValue = true;
            // 
            // maxDtCol
            // 
            this.maxDtCol.Caption = "Max -dF/dT";
            this.maxDtCol.ColumnEdit = this.repositoryItemTextEditDt;
            this.maxDtCol.DisplayFormat.FormatString = "n4";
            this.maxDtCol.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.maxDtCol.FieldName = "MaxDt";
            this.maxDtCol.Name = "maxDtCol";
            this.maxDtCol.Visible = true;
            this.maxDtCol.VisibleIndex = 4;
            // 
            // tabPageGenes
            // 
            this.tabPageGenes.Controls.Add(this.gridControlGenes);
            this.cuiStyleProvider.SetCUIColorScheme(this.tabPageGenes, cuiColorScheme15);
            this.tabPageGenes.Name = "tabPageGenes";
            this.tabPageGenes.Size = new System.Drawing.Size(445, 304);
            this.tabPageGenes.Text = "Genes";
            // 
            // gridControlGenes
            // 
            cuiColorScheme16.Config = "Control.SelectionColor";
            this.cuiStyleProvider.SetCUIColorScheme(this.gridControlGenes, cuiColorScheme16);
            this.gridControlGenes.DataSource = this.geneBindingSource;
            this.gridControlGenes.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridControlGenes.Location = new System.Drawing.Point(0, 0);
            this.gridControlGenes.MainView = this.gridViewGenes;
            this.gridControlGenes.Name = "gridControlGenes";
            this.gridControlGenes.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repButtonEditEfficiency,
            this.repItemCheckEditRemoved,
            this.repItemSpinEditCqMax,
            this.repItemSpinEditSlopeMin,
            this.repItemSpinEditEPFMin});
            this.gridControlGenes.Size = new System.Drawing.Size(452, 311);
            this.gridControlGenes.TabIndex = 1;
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
            this.colNumber.Caption = "No";
            this.colNumber.FieldName = "colNumber";
            this.colNumber.Name = "colNumber";
            this.colNumber.OptionsColumn.AllowEdit = false;
            this.colNumber.OptionsColumn.ReadOnly = true;
            this.colNumber.UnboundType = DevExpress.Data.UnboundColumnType.Integer;
            this.colNumber.Visible = true;
            this.colNumber.VisibleIndex = 0;
            this.colNumber.Width = 60;
            // 
            // colName
            // 
            this.colName.Caption = "Name";
            this.colName.FieldName = "GeneName";
            this.colName.Name = "colName";
            this.colName.OptionsColumn.AllowEdit = false;
            this.colName.OptionsColumn.ReadOnly = true;
            this.colName.Visible = true;
            this.colName.VisibleIndex = 1;
            this.colName.Width = 280;
            // 
            // colRemoved
            // 
            this.colRemoved.AppearanceHeader.Options.UseTextOptions = true;
            this.colRemoved.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.colRemoved.Caption = "Removed";
            this.colRemoved.ColumnEdit = this.repItemCheckEditRemoved;
            this.colRemoved.FieldName = "Removed";
            this.colRemoved.Name = "colRemoved";
            this.colRemoved.Visible = true;
            this.colRemoved.VisibleIndex = 2;
            this.colRemoved.Width = 112;
            // 
            // repItemCheckEditRemoved
            // 
            this.repItemCheckEditRemoved.AutoHeight = false;
            this.repItemCheckEditRemoved.Name = "repItemCheckEditRemoved";
            this.repItemCheckEditRemoved.EditValueChanged += new System.EventHandler(this.RepItem_EditValueChanged);
            // 
            // repButtonEditEfficiency
            // 
            this.repButtonEditEfficiency.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Ellipsis, "...", -1, true, true, false, DevExpress.XtraEditors.ImageLocation.MiddleCenter, null, new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject1, "", null, null, true)});
            this.repButtonEditEfficiency.DisplayFormat.FormatString = "0.0";
            this.repButtonEditEfficiency.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.repButtonEditEfficiency.EditFormat.FormatString = "0.0";
            this.repButtonEditEfficiency.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.repButtonEditEfficiency.Mask.UseMaskAsDisplayFormat = true;
            this.repButtonEditEfficiency.Name = "repButtonEditEfficiency";
            // 
            // repItemSpinEditCqMax
            // 
            this.repItemSpinEditCqMax.AutoHeight = false;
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
            this.repItemSpinEditSlopeMin.AutoHeight = false;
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
            this.repItemSpinEditEPFMin.AutoHeight = false;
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
            this.colGeneName.Visible = true;
            this.colGeneName.VisibleIndex = 0;
            // 
            // colPoints
            // 
            this.colPoints.FieldName = "Points";
            this.colPoints.Name = "colPoints";
            this.colPoints.Visible = true;
            this.colPoints.VisibleIndex = 1;
            // 
            // colExcluded1
            // 
            this.colExcluded1.FieldName = "Excluded";
            this.colExcluded1.Name = "colExcluded1";
            this.colExcluded1.Visible = true;
            this.colExcluded1.VisibleIndex = 2;
            // 
            // colIsEfficiencyFromStandardCurve
            // 
            this.colIsEfficiencyFromStandardCurve.FieldName = "IsEfficiencyFromStandardCurve";
            this.colIsEfficiencyFromStandardCurve.Name = "colIsEfficiencyFromStandardCurve";
            this.colIsEfficiencyFromStandardCurve.Visible = true;
            this.colIsEfficiencyFromStandardCurve.VisibleIndex = 3;
            // 
            // colEfficiencyFromStdCurve
            // 
            this.colEfficiencyFromStdCurve.FieldName = "EfficiencyFromStdCurve";
            this.colEfficiencyFromStdCurve.Name = "colEfficiencyFromStdCurve";
            this.colEfficiencyFromStdCurve.Visible = true;
            this.colEfficiencyFromStdCurve.VisibleIndex = 4;
            // 
            // colEfficiencyFromUser
            // 
            this.colEfficiencyFromUser.FieldName = "EfficiencyFromUser";
            this.colEfficiencyFromUser.Name = "colEfficiencyFromUser";
            this.colEfficiencyFromUser.Visible = true;
            this.colEfficiencyFromUser.VisibleIndex = 5;
            // 
            // tabPageSamples
            // 
            this.tabPageSamples.Controls.Add(this.gridControlSamples);
            this.cuiStyleProvider.SetCUIColorScheme(this.tabPageSamples, cuiColorScheme17);
            this.tabPageSamples.Name = "tabPageSamples";
            this.tabPageSamples.Size = new System.Drawing.Size(445, 304);
            this.tabPageSamples.Text = "Samples";
            // 
            // gridControlSamples
            // 
            cuiColorScheme18.Config = "Control.SelectionColor";
            this.cuiStyleProvider.SetCUIColorScheme(this.gridControlSamples, cuiColorScheme18);
            this.gridControlSamples.DataSource = this.sampleBindingSource;
            this.gridControlSamples.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridControlSamples.Location = new System.Drawing.Point(0, 0);
            this.gridControlSamples.MainView = this.gridView1;
            this.gridControlSamples.Name = "gridControlSamples";
            this.gridControlSamples.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repItemCheckEditSampleRemoved});
            this.gridControlSamples.Size = new System.Drawing.Size(452, 311);
            this.gridControlSamples.TabIndex = 2;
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
            this.colSampleNumber.Caption = "No";
            this.colSampleNumber.Name = "colSampleNumber";
            this.colSampleNumber.OptionsColumn.AllowEdit = false;
            this.colSampleNumber.OptionsColumn.ReadOnly = true;
            this.colSampleNumber.UnboundType = DevExpress.Data.UnboundColumnType.Integer;
            this.colSampleNumber.Visible = true;
            this.colSampleNumber.VisibleIndex = 0;
            this.colSampleNumber.Width = 60;
            // 
            // colSampleName
            // 
            this.colSampleName.Caption = "Name";
            this.colSampleName.FieldName = "SampleName";
            this.colSampleName.Name = "colSampleName";
            this.colSampleName.OptionsColumn.AllowEdit = false;
            this.colSampleName.OptionsColumn.ReadOnly = true;
            this.colSampleName.Visible = true;
            this.colSampleName.VisibleIndex = 1;
            this.colSampleName.Width = 280;
            // 
            // colSampleRemoved
            // 
            this.colSampleRemoved.AppearanceHeader.Options.UseTextOptions = true;
            this.colSampleRemoved.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.colSampleRemoved.Caption = "Removed";
            this.colSampleRemoved.ColumnEdit = this.repItemCheckEditSampleRemoved;
            this.colSampleRemoved.FieldName = "Removed";
            this.colSampleRemoved.Name = "colSampleRemoved";
            this.colSampleRemoved.Visible = true;
            this.colSampleRemoved.VisibleIndex = 2;
            this.colSampleRemoved.Width = 112;
            // 
            // repItemCheckEditSampleRemoved
            // 
            this.repItemCheckEditSampleRemoved.AutoHeight = false;
            this.repItemCheckEditSampleRemoved.Name = "repItemCheckEditSampleRemoved";
            this.repItemCheckEditSampleRemoved.EditValueChanged += new System.EventHandler(this.RepItem_EditValueChanged);
            // 
            // dxErrorProvider1
            // 
            this.dxErrorProvider1.ContainerControl = this;
            // 
            // TmCallingSettingsDialog
            // 
            this.AcceptButton = this.btnOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(476, 397);
            this.Controls.Add(this.contentPanel);
            this.Controls.Add(this.buttonPanel);
            this.cuiStyleProvider.SetCUIColorScheme(this, cuiColorScheme5);
            this.LookAndFeel.SkinName = "CUI 30";
            this.LookAndFeel.UseDefaultLookAndFeel = false;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "TmCallingSettingsDialog";
            this.ShowIcon = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Melting Analysis Parameters";
            this.Load += new System.EventHandler(this.TmCallingSettingsDialogLoad);
            this.buttonPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureEdit1.Properties)).EndInit();
            this.contentPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.tabControl)).EndInit();
            this.tabControl.ResumeLayout(false);
            this.tabPageAreas.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.settingsGrid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.settingsGridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEditTemp)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEditDt)).EndInit();
            this.tabPageGenes.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridControlGenes)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.geneBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewGenes)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repItemCheckEditRemoved)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repButtonEditEfficiency)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repItemSpinEditCqMax)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repItemSpinEditSlopeMin)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repItemSpinEditEPFMin)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView2)).EndInit();
            this.tabPageSamples.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridControlSamples)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.sampleBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repItemCheckEditSampleRemoved)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dxErrorProvider1)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private Telvimex.DMCore.CUI.CUIStyleProvider cuiStyleProvider;
        private Telvimex.DMCore.CUI.CUIButtonProvider cuiButtonProvider1;
        private Telvimex.LC120.ControlKit.LcGroupPanel buttonPanel;
        private DevExpress.XtraEditors.SimpleButton btnOk;
        private DevExpress.XtraEditors.SimpleButton btnCancel;
        private Telvimex.LC120.ControlKit.LcGroupPanel contentPanel;
        private DevExpress.XtraGrid.GridControl settingsGrid;
        private DevExpress.XtraGrid.Views.Grid.GridView settingsGridView;
        private DevExpress.XtraGrid.Columns.GridColumn labelCol;
        private DevExpress.XtraGrid.Columns.GridColumn maxDtCol;
        private DevExpress.XtraGrid.Columns.GridColumn maxTempCol;
        private DevExpress.XtraGrid.Columns.GridColumn minDtCol;
        private DevExpress.XtraGrid.Columns.GridColumn minTempCol;
        private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit repositoryItemTextEditTemp;
        private DevExpress.XtraEditors.DXErrorProvider.DXErrorProvider dxErrorProvider1;
        private DevExpress.XtraEditors.PictureEdit pictureEdit1;
        private DevExpress.XtraTab.XtraTabControl tabControl;
        private DevExpress.XtraTab.XtraTabPage tabPageGenes;
        private Telvimex.LC120.Infrastructure.Common.Controls.Grids.AddRemoveContextMenuGridControl gridControlGenes;
        private System.Windows.Forms.BindingSource geneBindingSource;
        private DevExpress.XtraGrid.Views.Grid.GridView gridViewGenes;
        private DevExpress.XtraGrid.Columns.GridColumn colNumber;
        private DevExpress.XtraGrid.Columns.GridColumn colName;
        private DevExpress.XtraGrid.Columns.GridColumn colRemoved;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit repItemCheckEditRemoved;
        private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit repButtonEditEfficiency;
        private DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit repItemSpinEditCqMax;
        private DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit repItemSpinEditSlopeMin;
        private DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit repItemSpinEditEPFMin;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView2;
        private DevExpress.XtraGrid.Columns.GridColumn colGeneName;
        private DevExpress.XtraGrid.Columns.GridColumn colPoints;
        private DevExpress.XtraGrid.Columns.GridColumn colExcluded1;
        private DevExpress.XtraGrid.Columns.GridColumn colIsEfficiencyFromStandardCurve;
        private DevExpress.XtraGrid.Columns.GridColumn colEfficiencyFromStdCurve;
        private DevExpress.XtraGrid.Columns.GridColumn colEfficiencyFromUser;
        private DevExpress.XtraTab.XtraTabPage tabPageAreas;
        private DevExpress.XtraTab.XtraTabPage tabPageSamples;
        private Telvimex.LC120.Infrastructure.Common.Controls.Grids.AddRemoveContextMenuGridControl gridControlSamples;
        private System.Windows.Forms.BindingSource sampleBindingSource;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView1;
        private DevExpress.XtraGrid.Columns.GridColumn colSampleNumber;
        private DevExpress.XtraGrid.Columns.GridColumn colSampleName;
        private DevExpress.XtraGrid.Columns.GridColumn colSampleRemoved;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit repItemCheckEditSampleRemoved;
        private DevExpress.XtraEditors.SimpleButton btnApply;
        private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit repositoryItemTextEditDt;
    }
}
