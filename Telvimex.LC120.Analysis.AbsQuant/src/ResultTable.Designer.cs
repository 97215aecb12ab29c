namespace Telvimex.LC120.Analysis.AbsQuant
{
    partial class ResultTable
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
            if (disposing)
            {
                if (_presenter != null)
                {
                    _presenter.Dispose();
                }

                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ResultTable));
            this.grdResult = new Telvimex.LC120.Infrastructure.Common.Controls.Grids.ResultGridBase.ResultGridControl();
            this.resultGridView = new Telvimex.LC120.Infrastructure.Common.Controls.Grids.ResultGridBase.ResultGridView();
            this.Replicate = new DevExpress.XtraGrid.Columns.GridColumn();
            this.editedCall = new DevExpress.XtraGrid.Columns.GridColumn();
            this.Call = new DevExpress.XtraGrid.Columns.GridColumn();
            this.Cq = new DevExpress.XtraGrid.Columns.GridColumn();
            this.CqMean = new DevExpress.XtraGrid.Columns.GridColumn();
            this.CqError = new DevExpress.XtraGrid.Columns.GridColumn();
            this.Concentration = new DevExpress.XtraGrid.Columns.GridColumn();
            this.ConcentrationMean = new DevExpress.XtraGrid.Columns.GridColumn();
            this.ConcentrationError = new DevExpress.XtraGrid.Columns.GridColumn();
            this.Standard = new DevExpress.XtraGrid.Columns.GridColumn();
            this.Slope = new DevExpress.XtraGrid.Columns.GridColumn();
            this.EPF = new DevExpress.XtraGrid.Columns.GridColumn();
            this.Failure = new DevExpress.XtraGrid.Columns.GridColumn();
            this.toolTipController = new DevExpress.Utils.ToolTipController();
            this.xtraTabControl1 = new DevExpress.XtraTab.XtraTabControl();
            this.xtraTabPage1 = new DevExpress.XtraTab.XtraTabPage();
            this.xtraTabPage2 = new DevExpress.XtraTab.XtraTabPage();
            this.grdStatistical = new Telvimex.LC120.Infrastructure.Common.Controls.Grids.StatisticalGridBase.StatisticalGridControl();
            this.statisticalGridView = new Telvimex.LC120.Infrastructure.Common.Controls.Grids.StatisticalGridBase.StatisticalGridView();
            this.staNumber = new DevExpress.XtraGrid.Columns.GridColumn();
            this.staFailure = new DevExpress.XtraGrid.Columns.GridColumn();
            this.failureRepositoryItemCheckEdit = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.staCqMean = new DevExpress.XtraGrid.Columns.GridColumn();
            this.staCqError = new DevExpress.XtraGrid.Columns.GridColumn();
            this.staConcentrationMean = new DevExpress.XtraGrid.Columns.GridColumn();
            this.staConcentrationError = new DevExpress.XtraGrid.Columns.GridColumn();
            this.staStandard = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemTextEdit = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
            this.staRepositoryItemTextEdit = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
            ((System.ComponentModel.ISupportInitialize)(this.grdResult)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.resultGridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabControl1)).BeginInit();
            this.xtraTabControl1.SuspendLayout();
            this.xtraTabPage1.SuspendLayout();
            this.xtraTabPage2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdStatistical)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.statisticalGridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.failureRepositoryItemCheckEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.staRepositoryItemTextEdit)).BeginInit();
            this.SuspendLayout();
            // 
            // grdResult
            // 
            this.grdResult.AnalyticalViewsControllerBase = null;
            resources.ApplyResources(this.grdResult, "grdResult");
            this.grdResult.LookAndFeel.SkinName = "CUI 30";
            this.grdResult.LookAndFeel.UseDefaultLookAndFeel = false;
            this.grdResult.MainView = this.resultGridView;
            this.grdResult.Name = "grdResult";
            this.grdResult.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemTextEdit});
            this.grdResult.ShellExtensionService = null;
            this.grdResult.ShellInformationProviderService = null;
            this.grdResult.ShowOnlyPredefinedDetails = true;
            this.grdResult.Tag = "Abs Quant";
            this.grdResult.ToolTipController = this.toolTipController;
            this.grdResult.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.resultGridView});
            this.grdResult.WindowsProviderService = null;
            // 
            // resultGridView
            // 
            this.resultGridView.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.resultGridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.Replicate,
            this.editedCall,
            this.Call,
            this.Cq,
            this.CqMean,
            this.CqError,
            this.Concentration,
            this.ConcentrationMean,
            this.ConcentrationError,
            this.Standard,
            this.Slope,
            this.EPF,
            this.Failure});
            this.resultGridView.DirtyStateManager = null;
            this.resultGridView.DyeOrderDefinition = ((System.Collections.Generic.IEnumerable<string>)(resources.GetObject("resultGridView.DyeOrderDefinition")));
            this.resultGridView.GridControl = this.grdResult;
            this.resultGridView.Name = "resultGridView";
            this.resultGridView.NotifyGridLayoutChanged = false;
            this.resultGridView.OptionsBehavior.EditorShowMode = DevExpress.Utils.EditorShowMode.MouseDown;
            this.resultGridView.OptionsSelection.EnableAppearanceFocusedRow = false;
            this.resultGridView.OptionsSelection.MultiSelect = true;
            this.resultGridView.OptionsView.ColumnAutoWidth = false;
            this.resultGridView.OptionsView.EnableAppearanceEvenRow = true;
            this.resultGridView.OptionsView.ShowGroupPanel = false;
            this.resultGridView.CustomRowFilter += new DevExpress.XtraGrid.Views.Base.RowFilterEventHandler(this.AllDataGridViewCustomRowFilter);
            // 
            // Replicate
            // 
            resources.ApplyResources(this.Replicate, "Replicate");
            this.Replicate.FieldName = "Replicate";
            this.Replicate.Name = "Replicate";
            this.Replicate.OptionsColumn.AllowEdit = false;
            this.Replicate.OptionsColumn.AllowFocus = false;
            this.Replicate.SortMode = DevExpress.XtraGrid.ColumnSortMode.Custom;
            // 
            // editedCall
            // 
            resources.ApplyResources(this.editedCall, "editedCall");
            this.editedCall.FieldName = "EditedCall";
            this.editedCall.Name = "editedCall";
            this.editedCall.OptionsColumn.AllowEdit = false;
            this.editedCall.OptionsColumn.AllowFocus = false;
            // 
            // Call
            // 
            resources.ApplyResources(this.Call, "Call");
            this.Call.ColumnEdit = this.repositoryItemTextEdit;
            this.Call.FieldName = "Call";
            this.Call.Name = "Call";
            this.Call.OptionsColumn.AllowEdit = false;
            this.Call.OptionsColumn.AllowFocus = false;
            // 
            // Cq
            // 
            resources.ApplyResources(this.Cq, "Cq");
            this.Cq.ColumnEdit = this.repositoryItemTextEdit;
            this.Cq.DisplayFormat.FormatString = "n2";
            this.Cq.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.Cq.FieldName = "Cq";
            this.Cq.Name = "Cq";
            this.Cq.OptionsColumn.AllowEdit = false;
            this.Cq.OptionsColumn.AllowFocus = false;
            // 
            // CqMean
            // 
            resources.ApplyResources(this.CqMean, "CqMean");
            this.CqMean.ColumnEdit = this.repositoryItemTextEdit;
            this.CqMean.DisplayFormat.FormatString = "n2";
            this.CqMean.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.CqMean.FieldName = "CqMean";
            this.CqMean.Name = "CqMean";
            this.CqMean.OptionsColumn.AllowEdit = false;
            this.CqMean.OptionsColumn.AllowFocus = false;
            // 
            // CqError
            // 
            resources.ApplyResources(this.CqError, "CqError");
            this.CqError.ColumnEdit = this.repositoryItemTextEdit;
            this.CqError.DisplayFormat.FormatString = "n2";
            this.CqError.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.CqError.FieldName = "CqError";
            this.CqError.Name = "CqError";
            this.CqError.OptionsColumn.AllowEdit = false;
            this.CqError.OptionsColumn.AllowFocus = false;
            // 
            // Concentration
            // 
            resources.ApplyResources(this.Concentration, "Concentration");
            this.Concentration.ColumnEdit = this.repositoryItemTextEdit;
            this.Concentration.DisplayFormat.FormatString = "0.000E+0";
            this.Concentration.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.Concentration.FieldName = "Concentration";
            this.Concentration.Name = "Concentration";
            this.Concentration.OptionsColumn.AllowEdit = false;
            this.Concentration.OptionsColumn.AllowFocus = false;
            // 
            // ConcentrationMean
            // 
            resources.ApplyResources(this.ConcentrationMean, "ConcentrationMean");
            this.ConcentrationMean.ColumnEdit = this.repositoryItemTextEdit;
            this.ConcentrationMean.DisplayFormat.FormatString = "0.000E+0";
            this.ConcentrationMean.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.ConcentrationMean.FieldName = "ConcentrationMean";
            this.ConcentrationMean.Name = "ConcentrationMean";
            this.ConcentrationMean.OptionsColumn.AllowEdit = false;
            this.ConcentrationMean.OptionsColumn.AllowFocus = false;
            // 
            // ConcentrationError
            // 
            resources.ApplyResources(this.ConcentrationError, "ConcentrationError");
            this.ConcentrationError.ColumnEdit = this.repositoryItemTextEdit;
            this.ConcentrationError.DisplayFormat.FormatString = "0.000E+0";
            this.ConcentrationError.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.ConcentrationError.FieldName = "ConcentrationError";
            this.ConcentrationError.Name = "ConcentrationError";
            this.ConcentrationError.OptionsColumn.AllowEdit = false;
            this.ConcentrationError.OptionsColumn.AllowFocus = false;
            // 
            // Standard
            // 
            resources.ApplyResources(this.Standard, "Standard");
            this.Standard.ColumnEdit = this.repositoryItemTextEdit;
            this.Standard.DisplayFormat.FormatString = "0.000E+0";
            this.Standard.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.Standard.FieldName = "Standard";
            this.Standard.Name = "Standard";
            this.Standard.OptionsColumn.AllowEdit = false;
            this.Standard.OptionsColumn.AllowFocus = false;
            // 
            // Slope
            // 
            resources.ApplyResources(this.Slope, "Slope");
            this.Slope.ColumnEdit = this.repositoryItemTextEdit;
            this.Slope.DisplayFormat.FormatString = "n2";
            this.Slope.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.Slope.FieldName = "Slope";
            this.Slope.Name = "Slope";
            this.Slope.OptionsColumn.AllowEdit = false;
            this.Slope.OptionsColumn.AllowFocus = false;
            // 
            // EPF
            // 
            resources.ApplyResources(this.EPF, "EPF");
            this.EPF.ColumnEdit = this.repositoryItemTextEdit;
            this.EPF.DisplayFormat.FormatString = "n2";
            this.EPF.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.EPF.FieldName = "EPF";
            this.EPF.Name = "EPF";
            this.EPF.OptionsColumn.AllowEdit = false;
            this.EPF.OptionsColumn.AllowFocus = false;
            // 
            // Failure
            // 
            resources.ApplyResources(this.Failure, "Failure");
            this.Failure.FieldName = "Failure";
            this.Failure.Name = "Failure";
            this.Failure.OptionsColumn.AllowEdit = false;
            this.Failure.OptionsColumn.AllowFocus = false;
            // 
            // toolTipController
            // 
            this.toolTipController.InitialDelay = 1000;
            this.toolTipController.ReshowDelay = 1;
            this.toolTipController.GetActiveObjectInfo += new DevExpress.Utils.ToolTipControllerGetActiveObjectInfoEventHandler(this.ToolTipControllerGetActiveObjectInfo);
            // 
            // xtraTabControl1
            // 
            resources.ApplyResources(this.xtraTabControl1, "xtraTabControl1");
            this.xtraTabControl1.LookAndFeel.SkinName = "CUI 30";
            this.xtraTabControl1.LookAndFeel.UseDefaultLookAndFeel = false;
            this.xtraTabControl1.Name = "xtraTabControl1";
            this.xtraTabControl1.SelectedTabPage = this.xtraTabPage1;
            this.xtraTabControl1.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.xtraTabPage1,
            this.xtraTabPage2});
            // 
            // xtraTabPage1
            // 
            this.xtraTabPage1.Controls.Add(this.grdResult);
            this.xtraTabPage1.Name = "xtraTabPage1";
            resources.ApplyResources(this.xtraTabPage1, "xtraTabPage1");
            // 
            // xtraTabPage2
            // 
            this.xtraTabPage2.Controls.Add(this.grdStatistical);
            this.xtraTabPage2.Name = "xtraTabPage2";
            resources.ApplyResources(this.xtraTabPage2, "xtraTabPage2");
            // 
            // grdStatistical
            // 
            this.grdStatistical.AnalyticalViewsControllerBase = null;
            resources.ApplyResources(this.grdStatistical, "grdStatistical");
            this.grdStatistical.LookAndFeel.SkinName = "CUI 30";
            this.grdStatistical.LookAndFeel.UseDefaultLookAndFeel = false;
            this.grdStatistical.MainView = this.statisticalGridView;
            this.grdStatistical.Name = "grdStatistical";
            this.grdStatistical.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.failureRepositoryItemCheckEdit,
            this.staRepositoryItemTextEdit});
            this.grdStatistical.ShellExtensionService = null;
            this.grdStatistical.ShellInformationProviderService = null;
            this.grdStatistical.ShowOnlyPredefinedDetails = true;
            this.grdStatistical.Tag = "Abs Quant Statistical Data";
            this.grdStatistical.ToolTipController = this.toolTipController;
            this.grdStatistical.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.statisticalGridView});
            this.grdStatistical.WindowsProviderService = null;
            // 
            // statisticalGridView
            // 
            this.statisticalGridView.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.statisticalGridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.staNumber,
            this.staFailure,
            this.staCqMean,
            this.staCqError,
            this.staConcentrationMean,
            this.staConcentrationError,
            this.staStandard});
            this.statisticalGridView.DirtyStateManager = null;
            this.statisticalGridView.DyeOrderDefinition = ((System.Collections.Generic.IEnumerable<string>)(resources.GetObject("statisticalGridView.DyeOrderDefinition")));
            this.statisticalGridView.GridControl = this.grdStatistical;
            this.statisticalGridView.Name = "statisticalGridView";
            this.statisticalGridView.NotifyGridLayoutChanged = false;
            this.statisticalGridView.OptionsSelection.EnableAppearanceFocusedRow = false;
            this.statisticalGridView.OptionsSelection.MultiSelect = true;
            this.statisticalGridView.OptionsView.ColumnAutoWidth = false;
            this.statisticalGridView.OptionsView.EnableAppearanceEvenRow = true;
            this.statisticalGridView.OptionsView.ShowGroupPanel = false;
            this.statisticalGridView.SortInfo.AddRange(new DevExpress.XtraGrid.Columns.GridColumnSortInfo[] {
            new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.staNumber, DevExpress.Data.ColumnSortOrder.Ascending)});
            this.statisticalGridView.CustomRowFilter += new DevExpress.XtraGrid.Views.Base.RowFilterEventHandler(this.StatisticalGridViewCustomRowFilter);
            // 
            // staNumber
            // 
            this.staNumber.AppearanceCell.Options.UseTextOptions = true;
            this.staNumber.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            resources.ApplyResources(this.staNumber, "staNumber");
            this.staNumber.FieldName = "Number";
            this.staNumber.Name = "staNumber";
            this.staNumber.OptionsColumn.AllowEdit = false;
            this.staNumber.OptionsColumn.AllowFocus = false;
            // 
            // staFailure
            // 
            resources.ApplyResources(this.staFailure, "staFailure");
            this.staFailure.ColumnEdit = this.failureRepositoryItemCheckEdit;
            this.staFailure.FieldName = "Failure";
            this.staFailure.Name = "staFailure";
            this.staFailure.OptionsColumn.AllowEdit = false;
            this.staFailure.OptionsColumn.AllowFocus = false;
            // 
            // failureRepositoryItemCheckEdit
            // 
            resources.ApplyResources(this.failureRepositoryItemCheckEdit, "failureRepositoryItemCheckEdit");
            this.failureRepositoryItemCheckEdit.ExportMode = DevExpress.XtraEditors.Repository.ExportMode.Value;
            this.failureRepositoryItemCheckEdit.Name = "failureRepositoryItemCheckEdit";
            // 
            // staCqMean
            // 
            resources.ApplyResources(this.staCqMean, "staCqMean");
            this.staCqMean.ColumnEdit = this.staRepositoryItemTextEdit;
            this.staCqMean.DisplayFormat.FormatString = "n2";
            this.staCqMean.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.staCqMean.FieldName = "CqMean";
            this.staCqMean.Name = "staCqMean";
            this.staCqMean.OptionsColumn.AllowEdit = false;
            this.staCqMean.OptionsColumn.AllowFocus = false;
            // 
            // staCqError
            // 
            resources.ApplyResources(this.staCqError, "staCqError");
            this.staCqError.ColumnEdit = this.staRepositoryItemTextEdit;
            this.staCqError.DisplayFormat.FormatString = "n2";
            this.staCqError.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.staCqError.FieldName = "CqError";
            this.staCqError.Name = "staCqError";
            this.staCqError.OptionsColumn.AllowEdit = false;
            this.staCqError.OptionsColumn.AllowFocus = false;
            // 
            // staConcentrationMean
            // 
            resources.ApplyResources(this.staConcentrationMean, "staConcentrationMean");
            this.staConcentrationMean.ColumnEdit = this.staRepositoryItemTextEdit;
            this.staConcentrationMean.DisplayFormat.FormatString = "0.000E+0";
            this.staConcentrationMean.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.staConcentrationMean.FieldName = "ConcentrationMean";
            this.staConcentrationMean.Name = "staConcentrationMean";
            this.staConcentrationMean.OptionsColumn.AllowEdit = false;
            this.staConcentrationMean.OptionsColumn.AllowFocus = false;
            // 
            // staConcentrationError
            // 
            resources.ApplyResources(this.staConcentrationError, "staConcentrationError");
            this.staConcentrationError.ColumnEdit = this.staRepositoryItemTextEdit;
            this.staConcentrationError.DisplayFormat.FormatString = "0.000E+0";
            this.staConcentrationError.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.staConcentrationError.FieldName = "ConcentrationError";
            this.staConcentrationError.Name = "staConcentrationError";
            this.staConcentrationError.OptionsColumn.AllowEdit = false;
            this.staConcentrationError.OptionsColumn.AllowFocus = false;
            // 
            // staStandard
            // 
            resources.ApplyResources(this.staStandard, "staStandard");
            this.staStandard.ColumnEdit = this.staRepositoryItemTextEdit;
            this.staStandard.DisplayFormat.FormatString = "0.000E+0";
            this.staStandard.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.staStandard.FieldName = "Standard";
            this.staStandard.Name = "staStandard";
            this.staStandard.OptionsColumn.AllowEdit = false;
            this.staStandard.OptionsColumn.AllowFocus = false;
            // 
            // repositoryItemTextEdit
            // 
            resources.ApplyResources(this.repositoryItemTextEdit, "repositoryItemTextEdit");
            this.repositoryItemTextEdit.Name = "repositoryItemTextEdit";
            // 
            // staRepositoryItemTextEdit
            // 
            resources.ApplyResources(this.staRepositoryItemTextEdit, "staRepositoryItemTextEdit");
            this.staRepositoryItemTextEdit.Name = "staRepositoryItemTextEdit";
            // 
            // ResultTable
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.xtraTabControl1);
            this.DoubleBuffered = true;
            this.Name = "ResultTable";
            ((System.ComponentModel.ISupportInitialize)(this.grdResult)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.resultGridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabControl1)).EndInit();
            this.xtraTabControl1.ResumeLayout(false);
            this.xtraTabPage1.ResumeLayout(false);
            this.xtraTabPage2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grdStatistical)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.statisticalGridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.failureRepositoryItemCheckEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.staRepositoryItemTextEdit)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private Telvimex.LC120.Infrastructure.Common.Controls.Grids.ResultGridBase.ResultGridControl grdResult;
        private Telvimex.LC120.Infrastructure.Common.Controls.Grids.ResultGridBase.ResultGridView resultGridView;
        private DevExpress.XtraGrid.Columns.GridColumn Cq;
        private DevExpress.XtraGrid.Columns.GridColumn CqMean;
        private DevExpress.XtraGrid.Columns.GridColumn CqError;
        private DevExpress.XtraGrid.Columns.GridColumn Concentration;
        private DevExpress.XtraGrid.Columns.GridColumn ConcentrationMean;
        private DevExpress.XtraGrid.Columns.GridColumn ConcentrationError;
        private DevExpress.XtraGrid.Columns.GridColumn Standard;
        private DevExpress.XtraGrid.Columns.GridColumn Slope;
        private DevExpress.XtraGrid.Columns.GridColumn EPF;
        private DevExpress.XtraGrid.Columns.GridColumn Failure;
        private DevExpress.XtraGrid.Columns.GridColumn Replicate;
        private DevExpress.XtraGrid.Columns.GridColumn Call;
        private DevExpress.XtraTab.XtraTabControl xtraTabControl1;
        private DevExpress.XtraTab.XtraTabPage xtraTabPage1;
        private DevExpress.XtraTab.XtraTabPage xtraTabPage2;
        private Telvimex.LC120.Infrastructure.Common.Controls.Grids.StatisticalGridBase.StatisticalGridControl grdStatistical;
        private Telvimex.LC120.Infrastructure.Common.Controls.Grids.StatisticalGridBase.StatisticalGridView statisticalGridView;
        private DevExpress.XtraGrid.Columns.GridColumn staCqMean;
        private DevExpress.XtraGrid.Columns.GridColumn staCqError;
        private DevExpress.XtraGrid.Columns.GridColumn staConcentrationMean;
        private DevExpress.XtraGrid.Columns.GridColumn staConcentrationError;
        private DevExpress.XtraGrid.Columns.GridColumn staStandard;
        private DevExpress.XtraGrid.Columns.GridColumn staFailure;
        private DevExpress.Utils.ToolTipController toolTipController;
        private DevExpress.XtraGrid.Columns.GridColumn editedCall;
        private DevExpress.XtraGrid.Columns.GridColumn staNumber;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit failureRepositoryItemCheckEdit;
        private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit repositoryItemTextEdit;
        private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit staRepositoryItemTextEdit;
    }
}
