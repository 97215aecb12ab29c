/*
 * Hosts the result grid and forwards each injected service to the grid control or its view instead
 * of keeping it here. The container supplies a new presenter through Presenter, which links itself
 * back as the view. On load the presenter's OnViewReady calls SetDataSource with the model's rows,
 * and CustomRowFilter then hides rows flagged RemovedBySettings. Saved layouts arrive through
 * InitializeFromUserSettings, and when that runs before OnLoad the loaded column widths are kept
 * instead of being best-fitted.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.ObjectBuilder;
using Telvimex.LC120.Analysis.TmCalling.DataModel;
using Telvimex.LC120.Analysis.TmCalling.Properties;
using Telvimex.LC120.Infrastructure.Common.Controls.LayoutView.Settings;
using Telvimex.LC120.Infrastructure.Interface.BusinessEntities;
using Telvimex.LC120.Infrastructure.Interface.Services;
using Telvimex.LC120.Infrastructure.Common.Controls.Grids;

namespace Telvimex.LC120.Analysis.TmCalling
{
    /// <summary>
    /// Result grid with one row per well, showing up to five melting temperatures and, when
    /// enabled, a CTm column.
    /// </summary>
    [SmartPart]
    public class ResultTable : UserControl, IResultTable, IUserSettingsSupport
    {
        #region Private fields

        /// <summary>
        /// Set only through the Presenter setter and disposed together with this control.
        /// </summary>
        ResultTablePresenter _presenter;
        /// <summary>
        /// Stays false until InitializeFromUserSettings receives a GridUserSettings, and is read
        /// once in OnLoad.
        /// </summary>
        private bool isGridInitializedFromSettings;

        #endregion

        #region Service dependencies

        /// <summary>
        /// None of these service properties keep a value here; each reads and writes straight
        /// through to the grid, and InitializeComponent sets them to null until injection.
        /// </summary>
        [ServiceDependency]
        public IWindowsProviderService WindowsProviderService
        {
            get
            {
                return grdResult.WindowsProviderService;
            }
            set
            {
                grdResult.WindowsProviderService = value;
            }
        }

        /// <summary>
        /// Unlike the other services, this one is stored on the view rather than on the grid
        /// control.
        /// </summary>
        [ServiceDependency]
        public IDirtyStateManager DirtyStateManager
        {
            set
            {
                resultGridView.DirtyStateManager = value;
            }
            get
            {
                return resultGridView.DirtyStateManager;
            }
        }

        [ServiceDependency]
        public IShellExtensionService ShellExtensionService
        {
            get
            {
                return grdResult.ShellExtensionService;
            }
            set
            {
                grdResult.ShellExtensionService = value;
            }
        }

        [ServiceDependency]
        public IShellInformationProviderService ShellInformationProviderService
        {
            get
            {
                return grdResult.ShellInformationProviderService;
            }
            set
            {
                grdResult.ShellInformationProviderService = value;
            }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// InitializeComponent must run first, because the column changes below act on
        /// resultGridView and ctmColumn, which it creates.
        /// </summary>
        public ResultTable()
        {
            InitializeComponent();
            // Double buffering avoids flicker when the grid repaints.
            SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
            // Applies the style flags set just above so that double buffering takes effect.
            UpdateStyles();
            resultGridView.Columns["SampleType"].Visible = false;
            resultGridView.Columns["Excluded"].Visible = false;
            // Each hidden column is moved to the last index so that, if the user shows it again,
            // it appears at the end; the order of these calls sets their order there.
            resultGridView.Columns["Excluded"].VisibleIndex = resultGridView.Columns.Count - 1;
            resultGridView.Columns["Dye"].Visible = false;
            resultGridView.Columns["Dye"].VisibleIndex = resultGridView.Columns.Count - 1;
            resultGridView.Columns["Notes"].Visible = false;
            resultGridView.Columns["Notes"].VisibleIndex = resultGridView.Columns.Count - 1;
            resultGridView.Columns["PreparationNote"].Visible = false;
            resultGridView.Columns["PreparationNote"].VisibleIndex = resultGridView.Columns.Count - 1;
            resultGridView.Columns["Number"].Visible = false;
            resultGridView.Columns["Number"].VisibleIndex = resultGridView.Columns.Count - 1;

            // The CTm column is removed entirely, not just hidden, so users cannot bring it back
            // from column customization.
            if (!Settings.Default.ShowMeltingPeakCalibratorView)
            {
                ((DevExpress.XtraGrid.Views.Grid.GridView)grdResult.MainView).Columns.Remove(ctmColumn);
            }
        }

        #endregion

        #region Overriden methods

        /// <summary>
        /// The container must have injected Presenter before the control loads, because _presenter
        /// is used here without a null check.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            // The presenter fills the data source before base.OnLoad; columns are best-fitted only
            // when no saved layout was loaded, so saved widths are kept.
            _presenter.OnViewReady();
            base.OnLoad(e);
            if (!isGridInitializedFromSettings)
            {
                ((DevExpress.XtraGrid.Views.Grid.GridView)grdResult.MainView).BestFitColumns();
            }
        }

        #endregion

        #region IResultGrid members

        /// <summary>
        /// Reads and writes go through to grdResult, so the presenter's assignment in OnViewReady
        /// reaches the grid directly.
        /// </summary>
        public AnalyticalViewsControllerBase AnalyticalViewsControllerBase
        {
            get
            {
                return grdResult.AnalyticalViewsControllerBase;
            }
            set
            {
                // A null is ignored, so the grid keeps any controller it already has.
                if (value != null)
                {
                    grdResult.AnalyticalViewsControllerBase = value;
                }
            }
        }

        /// <summary>
        /// Called by the presenter when the analysis or its controller loses focus, so an open
        /// column customization window closes.
        /// </summary>
        public void HandleLosingFocus()
        {
            resultGridView.HideCustomization();
        }
		
        public void SelectSeries(IEnumerable<Guid> graphIds)
        {
            grdResult.SelectSeries(graphIds);
        }

        /// <summary>
        /// The dye order is assigned before DataSource, so it is already in place when the new list
        /// is bound.
        /// </summary>
        public void SetDataSource(BindingList<TmCallingDataSource> data, IEnumerable<string> dyeOrderDefinition)
        {
            grdResult.DyeOrderDefinition = dyeOrderDefinition;
            grdResult.DataSource = data;
        }

        #endregion

        #region Events

        /// <summary>
        /// Runs once for each row whenever the grid filters; e.ListSourceRow indexes the bound
        /// list, and a row that is not a TmCallingDataSource gives null and falls to the else
        /// branch.
        /// </summary>
        private void GrdResult_CustomRowFilter(object sender, RowFilterEventArgs e)
        {
            var row = resultGridView.DataController.GetListSourceRow(e.ListSourceRow) as TmCallingDataSource;
            // Rows marked RemovedBySettings are always hidden; other rows are left to the grid's
            // own filter by leaving Handled false.
            if (row != null && row.RemovedBySettings)
            {
                e.Handled = true;
                e.Visible = false;
            }
            else
            {
                e.Handled = false;
            }
        }

        #endregion

        #region IUserSettingsSupport

        /// <summary>
        /// Returns the view's current layout so it can later be passed back to
        /// InitializeFromUserSettings.
        /// </summary>
        public ViewUserSettingsBase GetUserSettings()
        {
            return resultGridView.GetUserSettings();
        }

        /// <summary>
        /// A null or any settings object that is not GridUserSettings is ignored, so the flag stays
        /// false and OnLoad best-fits the columns.
        /// </summary>
        public void InitializeFromUserSettings(ViewUserSettingsBase viewUserSettings)
        {
            var gridUserSettings = viewUserSettings as GridUserSettings;
            if (gridUserSettings != null)
            {
                resultGridView.LoadUserSettings(gridUserSettings);
                // Recorded so OnLoad does not overwrite the loaded column widths with a best fit.
                isGridInitializedFromSettings = true;
            }
        }

        #endregion

        #region IDisposable Members

        /// <summary>
        /// The presenter and components are released only on an explicit Dispose; a finalizer call
        /// reaches only the base.
        /// </summary>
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

        #endregion

        #region Visual Studio Controls

        private System.ComponentModel.IContainer components;
        private Telvimex.LC120.Infrastructure.Common.Controls.Grids.ResultGridBase.ResultGridView resultGridView;
        private DevExpress.XtraGrid.Columns.GridColumn tm1Column;
        private DevExpress.XtraGrid.Columns.GridColumn tm2Column;
        private DevExpress.XtraGrid.Columns.GridColumn tm3Column;
        /// <summary>
        /// Hosts resultGridView as its main view and holds the services that are forwarded to it.
        /// </summary>
        protected Telvimex.LC120.Infrastructure.Common.Controls.Grids.ResultGridBase.ResultGridControl grdResult;
        /// <summary>
        /// The field keeps its column even after the constructor removes it from the view, so code
        /// must not assume the column is still in the grid.
        /// </summary>
        private DevExpress.XtraGrid.Columns.GridColumn ctmColumn;
        private DevExpress.XtraGrid.Columns.GridColumn tm4Column;
        private DevExpress.XtraGrid.Columns.GridColumn tm5Column;
        /// <summary>
        /// Shared by all six columns; NullText shows a dash in place of an empty value.
        /// </summary>
        private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit repositoryItemTextEdit;

        /// <summary>
        /// The five Tm columns take visible indexes 10 to 14 and are read-only and unfocusable,
        /// while CTm at 15 keeps the defaults; the "#.00" format shows 72.456 as 72.46 and 0.5 as
        /// .50.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ResultTable));
			this.grdResult = new Telvimex.LC120.Infrastructure.Common.Controls.Grids.ResultGridBase.ResultGridControl();
			this.resultGridView = new Telvimex.LC120.Infrastructure.Common.Controls.Grids.ResultGridBase.ResultGridView();
			this.tm1Column = new DevExpress.XtraGrid.Columns.GridColumn();
			this.tm2Column = new DevExpress.XtraGrid.Columns.GridColumn();
			this.tm3Column = new DevExpress.XtraGrid.Columns.GridColumn();
			this.tm4Column = new DevExpress.XtraGrid.Columns.GridColumn();
			this.tm5Column = new DevExpress.XtraGrid.Columns.GridColumn();
			this.ctmColumn = new DevExpress.XtraGrid.Columns.GridColumn();
			this.repositoryItemTextEdit = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
            ((System.ComponentModel.ISupportInitialize)(this.grdResult)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.resultGridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEdit)).BeginInit();
            this.SuspendLayout();
            // 
            // grdResult
            // 
            this.grdResult.AnalyticalViewsControllerBase = null;
            this.grdResult.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grdResult.Location = new System.Drawing.Point(0, 0);
            this.grdResult.LookAndFeel.SkinName = "CUI 30";
            this.grdResult.LookAndFeel.UseDefaultLookAndFeel = false;
            this.grdResult.MainView = this.resultGridView;
            this.grdResult.Name = "grdResult";
            this.grdResult.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemTextEdit});
            this.grdResult.ShellExtensionService = null;
            this.grdResult.ShellInformationProviderService = null;
            this.grdResult.ShowOnlyPredefinedDetails = true;
            this.grdResult.Size = new System.Drawing.Size(1002, 358);
            this.grdResult.TabIndex = 0;
            this.grdResult.Tag = "Tm Calling";
            this.grdResult.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.resultGridView});
            this.grdResult.WindowsProviderService = null;
            // 
            // resultGridView
            // 
            this.resultGridView.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.resultGridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.tm1Column,
            this.tm2Column,
            this.tm3Column,
            this.tm4Column,
            this.tm5Column,
            this.ctmColumn});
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
            this.resultGridView.CustomRowFilter += new DevExpress.XtraGrid.Views.Base.RowFilterEventHandler(this.GrdResult_CustomRowFilter);
            // 
            // tm1Column
            // 
            this.tm1Column.Caption = "TM1 (°C)";
            this.tm1Column.ColumnEdit = this.repositoryItemTextEdit;
            this.tm1Column.DisplayFormat.FormatString = "#.00";
            this.tm1Column.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.tm1Column.FieldName = "Tm1";
            this.tm1Column.Name = "tm1Column";
            this.tm1Column.OptionsColumn.AllowEdit = false;
            this.tm1Column.OptionsColumn.AllowFocus = false;
            this.tm1Column.OptionsColumn.ReadOnly = true;
            this.tm1Column.Visible = true;
            this.tm1Column.VisibleIndex = 10;
            // 
            // tm2Column
            // 
            this.tm2Column.Caption = "TM2 (°C)";
            this.tm2Column.ColumnEdit = this.repositoryItemTextEdit;
            this.tm2Column.DisplayFormat.FormatString = "#.00";
            this.tm2Column.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.tm2Column.FieldName = "Tm2";
            this.tm2Column.Name = "tm2Column";
            this.tm2Column.OptionsColumn.AllowEdit = false;
            this.tm2Column.OptionsColumn.AllowFocus = false;
            this.tm2Column.OptionsColumn.ReadOnly = true;
            this.tm2Column.Visible = true;
            this.tm2Column.VisibleIndex = 11;
            // 
            // tm3Column
            // 
            this.tm3Column.Caption = "TM3 (°C)";
            this.tm3Column.ColumnEdit = this.repositoryItemTextEdit;
            this.tm3Column.DisplayFormat.FormatString = "#.00";
            this.tm3Column.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.tm3Column.FieldName = "Tm3";
            this.tm3Column.Name = "tm3Column";
            this.tm3Column.OptionsColumn.AllowEdit = false;
            this.tm3Column.OptionsColumn.AllowFocus = false;
            this.tm3Column.OptionsColumn.ReadOnly = true;
            this.tm3Column.Visible = true;
            this.tm3Column.VisibleIndex = 12;
            // 
            // tm4Column
            // 
            this.tm4Column.Caption = "TM4 (°C)";
            this.tm4Column.ColumnEdit = this.repositoryItemTextEdit;
            this.tm4Column.DisplayFormat.FormatString = "#.00";
            this.tm4Column.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.tm4Column.FieldName = "Tm4";
            this.tm4Column.Name = "tm4Column";
            this.tm4Column.OptionsColumn.AllowEdit = false;
            this.tm4Column.OptionsColumn.AllowFocus = false;
            this.tm4Column.OptionsColumn.ReadOnly = true;
            this.tm4Column.Visible = true;
            this.tm4Column.VisibleIndex = 13;
            // 
            // tm5Column
            // 
            this.tm5Column.Caption = "TM5 (°C)";
            this.tm5Column.ColumnEdit = this.repositoryItemTextEdit;
            this.tm5Column.DisplayFormat.FormatString = "#.00";
            this.tm5Column.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.tm5Column.FieldName = "Tm5";
            this.tm5Column.Name = "tm5Column";
            this.tm5Column.OptionsColumn.AllowEdit = false;
            this.tm5Column.OptionsColumn.AllowFocus = false;
            this.tm5Column.OptionsColumn.ReadOnly = true;
            this.tm5Column.Visible = true;
            this.tm5Column.VisibleIndex = 14;
            // 
            // ctmColumn
            // 
            this.ctmColumn.Caption = "CTM (°C)";
            this.ctmColumn.ColumnEdit = this.repositoryItemTextEdit;
            this.ctmColumn.DisplayFormat.FormatString = "#.00";
            this.ctmColumn.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.ctmColumn.FieldName = "CTm";
            this.ctmColumn.Name = "ctmColumn";
            this.ctmColumn.Visible = true;
            this.ctmColumn.VisibleIndex = 15;
            // 
            // repositoryItemTextEdit
            // 
            this.repositoryItemTextEdit.AutoHeight = false;
            this.repositoryItemTextEdit.Name = "repositoryItemTextEdit";
            this.repositoryItemTextEdit.NullText = "-";
            // 
            // ResultTable
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.grdResult);
            this.Name = "ResultTable";
            this.Size = new System.Drawing.Size(1002, 358);
            ((System.ComponentModel.ISupportInitialize)(this.grdResult)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.resultGridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEdit)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        /// <summary>
        /// The container creates a new presenter for each instance of this control and passes it in
        /// here.
        /// </summary>
        [CreateNew]
        public ResultTablePresenter Presenter
        {
            get
            {
                return _presenter;
            }
            set
            {
                // A null from the container is ignored, so an existing presenter is not lost.
                if (value != null)
                {
                    _presenter = value;
                    // The back link lets the presenter call SetDataSource and HandleLosingFocus on
                    // this control.
                    _presenter.View = this;
                }
            }
        }
    }
}
