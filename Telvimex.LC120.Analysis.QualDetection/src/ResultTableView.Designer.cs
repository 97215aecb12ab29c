namespace Telvimex.LC120.Analysis.QualDetection
{
    partial class ResultTableView
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ResultTableView));
            this.grdResult = new Telvimex.LC120.Infrastructure.Common.Controls.Grids.ResultGridBase.ResultGridControl();
            this.resultGridView1 = new Telvimex.LC120.Infrastructure.Common.Controls.Grids.ResultGridBase.ResultGridView();
            this.colGeneType = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemTextEditWithNA = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
            this.colCq = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemTextEdit = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
            this.colCall = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colCombinedResult = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colFailure = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colReplicate = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colEditedCall = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colSlope = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colEPF = new DevExpress.XtraGrid.Columns.GridColumn();
            this.toolTipController = new DevExpress.Utils.ToolTipController(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.grdResult)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.resultGridView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEditWithNA)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEdit)).BeginInit();
            this.SuspendLayout();
            // 
            // grdResult
            // 
            this.grdResult.AnalyticalViewsControllerBase = null;
            resources.ApplyResources(this.grdResult, "grdResult");
            this.grdResult.MainView = this.resultGridView1;
            this.grdResult.Name = "grdResult";
            this.grdResult.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemTextEdit,
            this.repositoryItemTextEditWithNA});
            this.grdResult.ShellExtensionService = null;
            this.grdResult.ShellInformationProviderService = null;
            this.grdResult.ShowOnlyPredefinedDetails = true;
            this.grdResult.Tag = "Qualitative Detection";
            this.grdResult.ToolTipController = this.toolTipController;
            this.grdResult.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.resultGridView1});
            this.grdResult.WindowsProviderService = null;
            // 
            // resultGridView1
            // 
            this.resultGridView1.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.resultGridView1.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colGeneType,
            this.colCq,
            this.colCall,
            this.colCombinedResult,
            this.colFailure,
            this.colReplicate,
            this.colEditedCall,
            this.colSlope,
            this.colEPF});
            this.resultGridView1.DirtyStateManager = null;
            this.resultGridView1.DyeOrderDefinition = ((System.Collections.Generic.IEnumerable<string>)(resources.GetObject("resultGridView1.DyeOrderDefinition")));
            this.resultGridView1.GridControl = this.grdResult;
            this.resultGridView1.Name = "resultGridView1";
            this.resultGridView1.NotifyGridLayoutChanged = false;
            this.resultGridView1.OptionsBehavior.EditorShowMode = DevExpress.Utils.EditorShowMode.MouseDown;
            this.resultGridView1.OptionsSelection.EnableAppearanceFocusedRow = false;
            this.resultGridView1.OptionsSelection.MultiSelect = true;
            this.resultGridView1.OptionsView.ColumnAutoWidth = false;
            this.resultGridView1.OptionsView.EnableAppearanceEvenRow = true;
            this.resultGridView1.OptionsView.ShowGroupPanel = false;
            this.resultGridView1.CustomRowFilter += new DevExpress.XtraGrid.Views.Base.RowFilterEventHandler(this.AllDataGridViewCustomRowFilter);
            // 
            // colGeneType
            // 
            resources.ApplyResources(this.colGeneType, "colGeneType");
            this.colGeneType.ColumnEdit = this.repositoryItemTextEditWithNA;
            this.colGeneType.FieldName = "GeneTypeDescription";
            this.colGeneType.Name = "colGeneType";
            this.colGeneType.OptionsColumn.AllowEdit = false;
            this.colGeneType.OptionsColumn.AllowFocus = false;
            // 
            // repositoryItemTextEditWithNA
            // 
            this.repositoryItemTextEditWithNA.AllowNullInput = DevExpress.Utils.DefaultBoolean.True;
            resources.ApplyResources(this.repositoryItemTextEditWithNA, "repositoryItemTextEditWithNA");
            this.repositoryItemTextEditWithNA.Name = "repositoryItemTextEditWithNA";
            // 
            // colCq
            // 
            resources.ApplyResources(this.colCq, "colCq");
            this.colCq.ColumnEdit = this.repositoryItemTextEdit;
            this.colCq.DisplayFormat.FormatString = "n2";
            this.colCq.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.colCq.FieldName = "Cq";
            this.colCq.Name = "colCq";
            this.colCq.OptionsColumn.AllowEdit = false;
            this.colCq.OptionsColumn.AllowFocus = false;
            // 
            // repositoryItemTextEdit
            // 
            resources.ApplyResources(this.repositoryItemTextEdit, "repositoryItemTextEdit");
            this.repositoryItemTextEdit.Name = "repositoryItemTextEdit";
            // 
            // colCall
            // 
            resources.ApplyResources(this.colCall, "colCall");
            this.colCall.ColumnEdit = this.repositoryItemTextEdit;
            this.colCall.FieldName = "Call";
            this.colCall.Name = "colCall";
            this.colCall.OptionsColumn.AllowEdit = false;
            this.colCall.OptionsColumn.AllowFocus = false;
            // 
            // colCombinedResult
            // 
            resources.ApplyResources(this.colCombinedResult, "colCombinedResult");
            this.colCombinedResult.ColumnEdit = this.repositoryItemTextEditWithNA;
            this.colCombinedResult.FieldName = "CombinedResult";
            this.colCombinedResult.Name = "colCombinedResult";
            this.colCombinedResult.OptionsColumn.AllowEdit = false;
            this.colCombinedResult.OptionsColumn.AllowFocus = false;
            // 
            // colFailure
            // 
            resources.ApplyResources(this.colFailure, "colFailure");
            this.colFailure.FieldName = "Failure";
            this.colFailure.Name = "colFailure";
            this.colFailure.OptionsColumn.AllowEdit = false;
            this.colFailure.OptionsColumn.AllowFocus = false;
            // 
            // colReplicate
            // 
            resources.ApplyResources(this.colReplicate, "colReplicate");
            this.colReplicate.FieldName = "Replicate";
            this.colReplicate.Name = "colReplicate";
            this.colReplicate.OptionsColumn.AllowEdit = false;
            this.colReplicate.OptionsColumn.AllowFocus = false;
            // 
            // colEditedCall
            // 
            resources.ApplyResources(this.colEditedCall, "colEditedCall");
            this.colEditedCall.FieldName = "EditedCall";
            this.colEditedCall.Name = "colEditedCall";
            this.colEditedCall.OptionsColumn.AllowEdit = false;
            this.colEditedCall.OptionsColumn.AllowFocus = false;
            // 
            // colSlope
            // 
            resources.ApplyResources(this.colSlope, "colSlope");
            this.colSlope.ColumnEdit = this.repositoryItemTextEdit;
            this.colSlope.DisplayFormat.FormatString = "n2";
            this.colSlope.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.colSlope.FieldName = "Slope";
            this.colSlope.Name = "colSlope";
            this.colSlope.OptionsColumn.AllowEdit = false;
            this.colSlope.OptionsColumn.AllowFocus = false;
            // 
            // colEPF
            // 
            resources.ApplyResources(this.colEPF, "colEPF");
            this.colEPF.ColumnEdit = this.repositoryItemTextEdit;
            this.colEPF.DisplayFormat.FormatString = "n2";
            this.colEPF.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.colEPF.FieldName = "EPF";
            this.colEPF.Name = "colEPF";
            this.colEPF.OptionsColumn.AllowEdit = false;
            this.colEPF.OptionsColumn.AllowFocus = false;
            // 
            // toolTipController
            // 
            this.toolTipController.InitialDelay = 1000;
            this.toolTipController.ReshowDelay = 1;
            this.toolTipController.GetActiveObjectInfo += new DevExpress.Utils.ToolTipControllerGetActiveObjectInfoEventHandler(this.ToolTipControllerGetActiveObjectInfo);
            // 
            // ResultTableView
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.grdResult);
            this.Name = "ResultTableView";
            this.Tag = "Qualitative Detection";
            ((System.ComponentModel.ISupportInitialize)(this.grdResult)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.resultGridView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEditWithNA)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEdit)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private Telvimex.LC120.Infrastructure.Common.Controls.Grids.ResultGridBase.ResultGridControl grdResult;
        private Telvimex.LC120.Infrastructure.Common.Controls.Grids.ResultGridBase.ResultGridView resultGridView1;
        private DevExpress.XtraGrid.Columns.GridColumn colGeneType;
        private DevExpress.XtraGrid.Columns.GridColumn colCq;
        private DevExpress.XtraGrid.Columns.GridColumn colCall;
        private DevExpress.XtraGrid.Columns.GridColumn colCombinedResult;
        private DevExpress.XtraGrid.Columns.GridColumn colFailure;
        private DevExpress.XtraGrid.Columns.GridColumn colReplicate;
        private DevExpress.XtraGrid.Columns.GridColumn colEditedCall;
        private DevExpress.XtraGrid.Columns.GridColumn colSlope;
        private DevExpress.XtraGrid.Columns.GridColumn colEPF;
        private DevExpress.Utils.ToolTipController toolTipController;
        private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit repositoryItemTextEdit;
        private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit repositoryItemTextEditWithNA;
    }
}
