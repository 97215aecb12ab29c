/*
 * Shows relative-quantification results in two tabs. The first tab's grid (grdResult with
 * allDataGridView) lists RelQuantDataSource rows, and the second (grdStatistical with
 * statisticalGridView) lists RelQuantStatisticalRow rows. Injected services and the workitem
 * controller are passed on to both grids, the presenter gets a back-reference, and data arrives
 * through SetDataSource and SetStatisticalDataSource. The constructor fixes the default column
 * order, and view event handlers hide removed rows, show '-' for calibrator ratios and show
 * failure text as tooltips. Saved layouts applied through InitializeFromUserSettings before OnLoad
 * stop the load step from auto-fitting column widths.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Columns;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.ObjectBuilder;
using Telvimex.LC120.Analysis.RelQuant.DataModel;
using Telvimex.LC120.Infrastructure.Common.Controls.Grids;
using Telvimex.LC120.Infrastructure.Common.Controls.Grids.ResultGridBase;
using Telvimex.LC120.Infrastructure.Common.Controls.Grids.StatisticalGridBase;
using Telvimex.LC120.Infrastructure.Common.Controls.LayoutView.Settings;
using Telvimex.LC120.Infrastructure.Interface.Services;
using Telvimex.LC120.Infrastructure.Interface.BusinessEntities;

namespace Telvimex.LC120.Analysis.RelQuant
{
    /// <summary>
    /// Rel quant result grid (SmartPart).
    /// </summary>
    [SmartPart]
    public class ResultTable : DevExpress.XtraEditors.XtraUserControl, IResultTable,IUserSettingsSupport
    {
        /// <summary>
        /// Controller reference for the work item.
        /// </summary>
        private RelQuantWorkItemController relQuantWorkItemController;

        /// <summary>
        /// Attach presenter.
        /// </summary>
        private ResultTablePresenter _presenter;

        /// <summary>
        /// Value whether the grid is initialized from settings, i.e OnLoad should not init the BestFitColumns 
        /// </summary>
        private bool isGridInitializedFromSettings;

        /// <summary>
        /// Reference for windows provider service - set to the grid
        /// </summary>
        [ServiceDependency]
        public IWindowsProviderService WindowsProviderService
        {
            // Reading returns the result grid's service only; writing gives the same instance to
            // both grids. Assign it here rather than on one grid, so the statistical grid is not
            // left without it.
            get { return grdResult.WindowsProviderService; }
            set
            {
                grdResult.WindowsProviderService = value;
                grdStatistical.WindowsProviderService = value;
            }
        }

        /// <summary>
        /// Reference for dirty state manager - set to the grid.
        /// </summary>
        [ServiceDependency]
        public IDirtyStateManager DirtyStateManager
        {
            // Unlike the other service properties, this one is stored on the grid views rather
            // than the grid controls, and the getter reports the all-data view's manager.
            get { return allDataGridView.DirtyStateManager; }
            set
            {
                allDataGridView.DirtyStateManager = value;
                statisticalGridView.DirtyStateManager = value;
            }
        }

        /// <summary>
        /// Reference for shell extension service - set to the grid.
        /// </summary>
        [ServiceDependency]
        public IShellExtensionService ShellExtensionService
        {
            // Same pattern as WindowsProviderService: read from the result grid, written to both
            // grids.
            get { return grdResult.ShellExtensionService; }
            set
            {
                grdResult.ShellExtensionService = value;
                grdStatistical.ShellExtensionService = value;
            }
        }

        /// <summary>
        /// Reference for shell information provider service - set to the grid.
        /// </summary>
        [ServiceDependency]
        public IShellInformationProviderService ShellInformationProviderService
        {
            // Same pattern again; both grids receive the instance and the getter reflects
            // grdResult.
            get { return grdResult.ShellInformationProviderService; }
            set
            {
                grdResult.ShellInformationProviderService = value;
                grdStatistical.ShellInformationProviderService = value;
            }
        }

        /// <summary>
        /// View constructor.
        /// </summary>
        public ResultTable()
        {
            // Required designer support.
            InitializeComponent();

            // UserPaint with AllPaintingInWmPaint and DoubleBuffer makes the control paint into an
            // off-screen buffer inside WM_PAINT without a separate background erase, which reduces
            // flicker. UpdateStyles applies the new flags at once.
            this.SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
            this.UpdateStyles();

            #region Default column initialization

            // Default columns initialization
            this.allDataGridView.Columns["ConditionName"].Visible = false;
            // Columns are looked up by field name, so 'ConditionName' reaches the column named
            // Condition and 'DisplayRelativeRatio' reaches RelativeRatio. Each pair first hides
            // the column, which takes it out of the visible order, then sets VisibleIndex. In
            // DevExpress a non-negative VisibleIndex shows the column again at that slot, so
            // running the pairs with rising indexes 4 to 27 builds the default order. Every field
            // named here must have a column in the view when the constructor runs, because the
            // indexer result is used directly.
            this.allDataGridView.Columns["ConditionName"].VisibleIndex = 4;
            this.allDataGridView.Columns["Cq"].Visible = false;
            this.allDataGridView.Columns["Cq"].VisibleIndex = 5;
            this.allDataGridView.Columns["CqMean"].Visible = false;
            this.allDataGridView.Columns["CqMean"].VisibleIndex = 6;
            this.allDataGridView.Columns["CqError"].Visible = false;
            this.allDataGridView.Columns["CqError"].VisibleIndex = 7;
            this.allDataGridView.Columns["Excluded"].Visible = false;
            this.allDataGridView.Columns["Excluded"].VisibleIndex = 8;
            this.allDataGridView.Columns["SampleType"].Visible = false;
            this.allDataGridView.Columns["SampleType"].VisibleIndex = 9;
            this.allDataGridView.Columns["SampleRole"].Visible = false;
            this.allDataGridView.Columns["SampleRole"].VisibleIndex = 10;
            this.allDataGridView.Columns["GeneType"].Visible = false;
            this.allDataGridView.Columns["GeneType"].VisibleIndex = 11;
            this.allDataGridView.Columns["ConditionType"].Visible = false;
            this.allDataGridView.Columns["ConditionType"].VisibleIndex = 12;
            this.allDataGridView.Columns["Replicate"].Visible = false;
            this.allDataGridView.Columns["Replicate"].VisibleIndex = 13;
            this.allDataGridView.Columns["DisplayRelativeRatio"].Visible = false;
            this.allDataGridView.Columns["DisplayRelativeRatio"].VisibleIndex = 14;
            this.allDataGridView.Columns["RelativeRatioError"].Visible = false;
            this.allDataGridView.Columns["RelativeRatioError"].VisibleIndex = 15;
            this.allDataGridView.Columns["DisplayNormalizedRatio"].Visible = false;
            this.allDataGridView.Columns["DisplayNormalizedRatio"].VisibleIndex = 16;
            this.allDataGridView.Columns["NormalizedRatioError"].Visible = false;
            this.allDataGridView.Columns["NormalizedRatioError"].VisibleIndex = 17;
            this.allDataGridView.Columns["DisplayScaledRatio"].Visible = false;
            this.allDataGridView.Columns["DisplayScaledRatio"].VisibleIndex = 18;
            this.allDataGridView.Columns["ScaledRatioError"].Visible = false;
            this.allDataGridView.Columns["ScaledRatioError"].VisibleIndex = 19;
            this.allDataGridView.Columns["Dye"].Visible = false;
            this.allDataGridView.Columns["Dye"].VisibleIndex = 20;
            this.allDataGridView.Columns["EditedCall"].Visible = false;
            this.allDataGridView.Columns["EditedCall"].VisibleIndex = 21;
            this.allDataGridView.Columns["Failure"].Visible = false;
            this.allDataGridView.Columns["Failure"].VisibleIndex = 22;
            this.allDataGridView.Columns["Slope"].Visible = false;
            this.allDataGridView.Columns["Slope"].VisibleIndex = 23;
            this.allDataGridView.Columns["EPF"].Visible = false;
            this.allDataGridView.Columns["EPF"].VisibleIndex = 24;
            this.allDataGridView.Columns["Notes"].Visible = false;
            this.allDataGridView.Columns["Notes"].VisibleIndex = 25;
            this.allDataGridView.Columns["PreparationNote"].Visible = false;
            this.allDataGridView.Columns["PreparationNote"].VisibleIndex = 26;
            this.allDataGridView.Columns["Number"].Visible = false;
            this.allDataGridView.Columns["Number"].VisibleIndex = 27;

            //In the "Call" column of all available data tab the called state information is used, which should not shown in this tab. Remove it.
            GridColumn callColumn = this.allDataGridView.Columns.ColumnByFieldName("Call");
            // Call is removed from the view rather than hidden, so it is no longer part of the
            // view's columns at all. The null check keeps the constructor working when no column
            // is bound to that field.
            if (callColumn != null)
            {
                this.allDataGridView.Columns.Remove(callColumn);
            }

            //Rel Quant statistical data
            this.statisticalGridView.Columns["Color"].Visible = false;
            // Same hide-then-place pattern for the statistical view, with indexes 0 to 21. Here
            // the normalized and scaled ratio columns use the NormalizedRatio and ScaledRatio
            // fields, not the Display* fields of the all-data view.
            this.statisticalGridView.Columns["Color"].VisibleIndex = 0;
            this.statisticalGridView.Columns["MasterReplicate"].Visible = false;
            this.statisticalGridView.Columns["MasterReplicate"].VisibleIndex = 1;
            this.statisticalGridView.Columns["SampleName"].Visible = false;
            this.statisticalGridView.Columns["SampleName"].VisibleIndex = 2;
            this.statisticalGridView.Columns["GeneName"].Visible = false;
            this.statisticalGridView.Columns["GeneName"].VisibleIndex = 3;
            this.statisticalGridView.Columns["Condition"].Visible = false;
            this.statisticalGridView.Columns["Condition"].VisibleIndex = 4;
            this.statisticalGridView.Columns["DisplayRelativeRatio"].Visible = false;
            this.statisticalGridView.Columns["DisplayRelativeRatio"].VisibleIndex = 5;
            this.statisticalGridView.Columns["RelativeRatioError"].Visible = false;
            this.statisticalGridView.Columns["RelativeRatioError"].VisibleIndex = 6;
            this.statisticalGridView.Columns["NormalizedRatio"].Visible = false;
            this.statisticalGridView.Columns["NormalizedRatio"].VisibleIndex = 7;
            this.statisticalGridView.Columns["NormalizedRatioError"].Visible = false;
            this.statisticalGridView.Columns["NormalizedRatioError"].VisibleIndex = 8;
            this.statisticalGridView.Columns["ScaledRatio"].Visible = false;
            this.statisticalGridView.Columns["ScaledRatio"].VisibleIndex = 9;
            this.statisticalGridView.Columns["ScaledRatioError"].Visible = false;
            this.statisticalGridView.Columns["ScaledRatioError"].VisibleIndex = 10;
            this.statisticalGridView.Columns["CqMean"].Visible = false;
            this.statisticalGridView.Columns["CqMean"].VisibleIndex = 11;
            this.statisticalGridView.Columns["CqError"].Visible = false;
            this.statisticalGridView.Columns["CqError"].VisibleIndex = 12;
            this.statisticalGridView.Columns["SampleType"].Visible = false;
            this.statisticalGridView.Columns["SampleType"].VisibleIndex = 13;
            this.statisticalGridView.Columns["SampleRole"].Visible = false;
            this.statisticalGridView.Columns["SampleRole"].VisibleIndex = 14;
            this.statisticalGridView.Columns["GeneType"].Visible = false;
            this.statisticalGridView.Columns["GeneType"].VisibleIndex = 15;
            this.statisticalGridView.Columns["ConditionType"].Visible = false;
            this.statisticalGridView.Columns["ConditionType"].VisibleIndex = 16;
            this.statisticalGridView.Columns["Excluded"].Visible = false;
            this.statisticalGridView.Columns["Excluded"].VisibleIndex = 17;
            this.statisticalGridView.Columns["Dye"].Visible = false;
            this.statisticalGridView.Columns["Dye"].VisibleIndex = 18;
            this.statisticalGridView.Columns["Failure"].Visible = false;
            this.statisticalGridView.Columns["Failure"].VisibleIndex = 19;
            this.statisticalGridView.Columns["ReplicatePositions"].Visible = false;
            this.statisticalGridView.Columns["ReplicatePositions"].VisibleIndex = 20;
            this.statisticalGridView.Columns["Number"].Visible = false;
            this.statisticalGridView.Columns["Number"].VisibleIndex = 21;

            //In the "Position" column of statistical available data tab the position information is not shown. Remove it.
            GridColumn positionColumn = this.statisticalGridView.Columns.ColumnByFieldName("Position");
            // As with Call, nothing happens when the view has no Position column; when it has one,
            // the column is removed rather than hidden.
            if (positionColumn != null)
            {
                statisticalGridView.Columns.Remove(positionColumn);
            }
            #endregion
        }

        #region Properties
        /// <summary>
        /// The presenter object is set.
        /// </summary>
        [CreateNew]
        public ResultTablePresenter Presenter
        {
            get { return _presenter; }
            set
            {
                // A null presenter is ignored and any presenter already set is kept. OnLoad calls
                // OnViewReady on the stored presenter unconditionally, so a presenter must be set
                // before the control loads.
                if (value != null)
                {
                    _presenter = value;
                    _presenter.View = this;
                }
            }
        }

        /// <summary>
        /// Getter/setter for rel quant workitem controller.
        /// </summary>
        public RelQuantWorkItemController RelQuantWorkItemController
        {
            get { return relQuantWorkItemController; }
            set 
            { 
                // A null controller is ignored and the previous one is kept. A non-null controller
                // is given to both grids as their AnalyticalViewsControllerBase before it is
                // stored here.
                if(value != null)
                {
                    this.grdResult.AnalyticalViewsControllerBase = value;
                    this.grdStatistical.AnalyticalViewsControllerBase = value;
                    relQuantWorkItemController = value;
                }
            }
        }

        #endregion

        #region Public API

        /// <summary>
        /// Handle the losing focus event occured in result table.
        /// </summary>
        public void HandleLosingFocus()
        {
            // Closes any open column-customization window of both views, so neither window stays
            // on screen after the control loses focus.
            allDataGridView.HideCustomization();
            statisticalGridView.HideCustomization();
        }

        /// <summary>
        /// Select the series in the control by their GUIDs.
        /// </summary>
        /// <param name="graphIds">List of GUIDs to be selected.</param>
        public void SelectSeries(IEnumerable<Guid> graphIds)
        {
            // The selection is applied to the all-data grid only; the statistical grid is not
            // touched.
            grdResult.SelectSeries(graphIds);
        }

        /// <summary>
        /// Initialize grid with new data source.
        /// </summary>
        /// <param name="data">Datasource of the grid. If null then grid is cleared.</param>     
        /// <param name="dyeOrderDefinition">Dye order definition.</param>
        public void SetDataSource(BindingList<RelQuantDataSource> data, IEnumerable<string> dyeOrderDefinition)
        {
            //Set the data source
            this.grdResult.DyeOrderDefinition = dyeOrderDefinition;
            // The dye order is set before DataSource, so it is already in place when the grid
            // binds the new rows. The tooltip handler later casts the view's DataSource back to
            // BindingList<RelQuantDataSource>, which matches the type accepted here.
            this.grdResult.DataSource = data;
        }

        /// <summary>
        /// Initialize the statistical grid with new data source.
        /// </summary>
        /// <param name="relQuantStatisticalDataSource">Datasource of the grid. If null then grid is cleared.</param>
        /// <param name="dyeOrderDefinition">Dye order definition.</param>
        public void SetStatisticalDataSource(BindingList<RelQuantStatisticalRow> relQuantStatisticalDataSource, IEnumerable<string> dyeOrderDefinition)
        {
            //Set the data source
            this.grdStatistical.DyeOrderDefinition = dyeOrderDefinition;
            // Same order as SetDataSource: dye order first, then the list. The row filter and the
            // tooltip handler read the rows back as RelQuantStatisticalRow items.
            this.grdStatistical.DataSource = relQuantStatisticalDataSource;
        }

        #endregion

        #region Events

        /// <summary>
        /// Showing the selected values in the tooltip when mouse in the view port.
        /// </summary>
        /// <param name="sender">The sender object.</param>
        /// <param name="e">The event data.</param>
        private void ToolTipController_GetActiveObjectInfo(object sender,  ToolTipControllerGetActiveObjectInfoEventArgs e)
        {
            // Both grid controls share toolTipController, so the handler tells them apart by the
            // hovered control's type and hit-tests the matching view at the mouse position.
            if (e.SelectedControl is ResultGridControl)
            {
                DevExpress.XtraGrid.Views.Grid.ViewInfo.GridHitInfo hitInfo = allDataGridView.CalcHitInfo(e.ControlMousePosition);

                // Only cells of the Failure column get a tooltip; anywhere else e.Info stays unset
                // and no tooltip appears. InRowCell is tested first, so hitInfo.Column is compared
                // only when the point lies in a data cell.
                if (hitInfo.InRowCell && hitInfo.Column.Equals(this.Failure))
                {
                    // Row handles follow the view's sorted and filtered order, so the handle is
                    // mapped to the index in the bound list before the list is indexed. For
                    // example, if sorting puts list item 7 in the top row, handle 0 maps to index
                    // 7.
                    int rowIndex = allDataGridView.GetDataSourceRowIndex(hitInfo.RowHandle);
                    // The tooltip shows the row's FailureFull text while the cell itself shows the
                    // Failure field. The empty title and ToolTipIconType.None leave that text as
                    // the whole tooltip.
                    e.Info = new ToolTipControlInfo(this.allDataGridView, ((BindingList<RelQuantDataSource>)allDataGridView.DataSource)[rowIndex].FailureFull, string.Empty, false, ToolTipIconType.None);
                }
            }
            else if (e.SelectedControl is StatisticalGridControl)
            {
                // Same lookup for the statistical grid, keyed on the staFailure column and showing
                // the row's FailureMessage.
                DevExpress.XtraGrid.Views.Grid.ViewInfo.GridHitInfo hitInfo = statisticalGridView.CalcHitInfo(e.ControlMousePosition);

                if (hitInfo.InRowCell && hitInfo.Column.Equals(this.staFailure))
                {
                    int rowIndex = statisticalGridView.GetDataSourceRowIndex(hitInfo.RowHandle);
                    // The view's DataSource must be the BindingList<RelQuantStatisticalRow> passed
                    // to SetStatisticalDataSource for this cast and the index from
                    // GetDataSourceRowIndex to line up.
                    e.Info = new ToolTipControlInfo(this.statisticalGridView, ((BindingList<RelQuantStatisticalRow>)statisticalGridView.DataSource)[rowIndex].FailureMessage, string.Empty, false, ToolTipIconType.None);
                }
            }
        }

        /// <summary>
        /// Hides the column customization of the grids on the page being left.
        /// </summary>
        /// <param name="sender">The sender object.</param>
        /// <param name="e">The event data.</param>
        private void TabControl_SelectedPageChanging(object sender, DevExpress.XtraTab.TabPageChangingEventArgs e)
        {
            //Whether the column customization is available on any grid then hide .
            foreach (object control in e.PrevPage.Controls)
            {
                // The event fires before the switch, and e.PrevPage is the page being left. Each
                // GridControl placed directly on that page has its main view cast to GridView and
                // its customization window closed. Grids nested inside other containers on the
                // page are not reached by this loop.
                if (control is DevExpress.XtraGrid.GridControl)
                {
                    ((DevExpress.XtraGrid.Views.Grid.GridView)((DevExpress.XtraGrid.GridControl)control).MainView).HideCustomization();
                }
            }
        }

        /// <summary>
        /// Raises the load event.
        /// </summary>
        /// <param name="e">Describes the raised event.</param>
        protected override void OnLoad(EventArgs e)
        {
            // The presenter is notified before base.OnLoad raises the Load event, so whatever
            // OnViewReady sets up is done before any Load subscribers run.
            _presenter.OnViewReady();
            base.OnLoad(e);
            // The tab-change handler is attached at load time. The BestFit below runs only when
            // InitializeFromUserSettings has not already applied saved layouts; otherwise fitting
            // would overwrite the restored column widths.
            xtraTabControl1.SelectedPageChanging += new DevExpress.XtraTab.TabPageChangingEventHandler(TabControl_SelectedPageChanging);			

            // if the grid is not intialized from the settings then call the BestFit on load.
            if (!isGridInitializedFromSettings)
            {
                //Fit the columns of both grids to their content.
                ((DevExpress.XtraGrid.Views.Grid.GridView)this.grdResult.MainView).BestFitColumns();
                ((DevExpress.XtraGrid.Views.Grid.GridView)this.grdStatistical.MainView).BestFitColumns();
            }
        }

        /// <summary>
        /// Filtering rows.
        /// </summary>
        /// <param name="sender">The sender object.</param>
        /// <param name="e">Event argument configuring the custom filter.</param>
        private void AllDataGridView_CustomRowFilter(object sender, DevExpress.XtraGrid.Views.Base.RowFilterEventArgs e)
        {
            // GetListSourceRow returns the bound list item for e.ListSourceRow. The 'as' cast
            // gives null for any other type, and such rows fall to the default branch.
            RelQuantDataSource uiDataSource = this.allDataGridView.DataController.GetListSourceRow(e.ListSourceRow) as RelQuantDataSource;
            if ((uiDataSource != null) && (uiDataSource.RemovedBySettings))
            {
                // Handled together with Visible=false hides the row whatever the view's own filter
                // says, so rows flagged RemovedBySettings never appear.
                e.Handled = true;
                e.Visible = false;
            }
            else {
                // Handled=false leaves the row to the view's active filter criteria, so ordinary
                // rows are still filtered normally.
                e.Handled = false;
            }
        }

        /// <summary>
        /// Show the calibrators value as  '-' in the grid
        /// </summary>
        /// <param name="sender">The sender component.</param>
        /// <param name="e">The event data.</param>
        private void StatisticalGridView_CustomColumnDisplayText(object sender, DevExpress.XtraGrid.Views.Base.CustomColumnDisplayTextEventArgs e)
        {
            //If the calibrator value for Normalized Ratio and Study Calibrator value for Sclaled ratio then set the value as '-' instead of 0
            if (e.Column == this.staNormalizedRatio)
            {
                // Only the displayed text changes; the bound ratio value on the row stays as it
                // is.
                RelQuantStatisticalRow uiStatisticalDataSource = this.statisticalGridView.GetRow(e.RowHandle) as RelQuantStatisticalRow;

                // Rows whose IsCalibrator flag is set show '-' in the normalized-ratio cell. Other
                // rows, and rows that are not RelQuantStatisticalRow, keep the number formatted as
                // 0.000E+0.
                if (uiStatisticalDataSource != null && uiStatisticalDataSource.IsCalibrator)
                {
                    e.DisplayText = "-";
                }
            }
            else if (e.Column == this.staScaledRatio)
            {
                RelQuantStatisticalRow uiStatisticalDataSource = this.statisticalGridView.GetRow(e.RowHandle) as RelQuantStatisticalRow;

                // The scaled-ratio column checks a different flag, IsStudyCalibrator. A row can
                // therefore show '-' in one ratio column and a number in the other.
                if (uiStatisticalDataSource != null && uiStatisticalDataSource.IsStudyCalibrator)
                {
                    e.DisplayText = "-";
                }
            }
        }

        /// <summary>
        /// Filtering rows.
        /// </summary>
        /// <param name="sender">The sender object.</param>
        /// <param name="e">Event argument configuring the custom filter.</param>
        private void StatisticalGridView_CustomRowFilter(object sender, DevExpress.XtraGrid.Views.Base.RowFilterEventArgs e)
        {
            // Same rule as AllDataGridView_CustomRowFilter, but statistical rows are hidden by
            // their Removed flag rather than RemovedBySettings.
            RelQuantStatisticalRow uiDataSource = this.statisticalGridView.DataController.GetListSourceRow(e.ListSourceRow) as RelQuantStatisticalRow;
            if ((uiDataSource != null) && (uiDataSource.Removed))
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

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The presenter, injected through [CreateNew], is disposed together with this
                // view. components holds the tooltip controller created in InitializeComponent.
                if (_presenter != null)
                {
                    _presenter.Dispose();
                }
                if (components != null)
                {
                    components.Dispose();
                }
            }
            // The base class is disposed last, on both the explicit and finalizer paths.
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ResultTable));
            this.grdResult = new Telvimex.LC120.Infrastructure.Common.Controls.Grids.ResultGridBase.ResultGridControl();
            this.allDataGridView = new Telvimex.LC120.Infrastructure.Common.Controls.Grids.ResultGridBase.ResultGridView();
            this.MasterReplicate = new DevExpress.XtraGrid.Columns.GridColumn();
            this.SampleRole = new DevExpress.XtraGrid.Columns.GridColumn();
            this.GeneType = new DevExpress.XtraGrid.Columns.GridColumn();
            this.Condition = new DevExpress.XtraGrid.Columns.GridColumn();
            this.ConditionType = new DevExpress.XtraGrid.Columns.GridColumn();
            this.EditedCall = new DevExpress.XtraGrid.Columns.GridColumn();
            this.Call = new DevExpress.XtraGrid.Columns.GridColumn();
            this.Cq = new DevExpress.XtraGrid.Columns.GridColumn();
            this.numericValueRepositoryItemTextEdit = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
            this.CqMean = new DevExpress.XtraGrid.Columns.GridColumn();
            this.CqError = new DevExpress.XtraGrid.Columns.GridColumn();
            this.RelativeRatio = new DevExpress.XtraGrid.Columns.GridColumn();
            this.RelativeRatioError = new DevExpress.XtraGrid.Columns.GridColumn();
            this.NormalizedRatio = new DevExpress.XtraGrid.Columns.GridColumn();
            this.NormalizedRatioError = new DevExpress.XtraGrid.Columns.GridColumn();
            this.ScaledRatio = new DevExpress.XtraGrid.Columns.GridColumn();
            this.ScaledRatioError = new DevExpress.XtraGrid.Columns.GridColumn();
            this.Failure = new DevExpress.XtraGrid.Columns.GridColumn();
            this.Slope = new DevExpress.XtraGrid.Columns.GridColumn();
            this.EPF = new DevExpress.XtraGrid.Columns.GridColumn();
            this.toolTipController = new DevExpress.Utils.ToolTipController(this.components);
            this.xtraTabControl1 = new DevExpress.XtraTab.XtraTabControl();
            this.xtraTabPage1 = new DevExpress.XtraTab.XtraTabPage();
            this.xtraTabPage2 = new DevExpress.XtraTab.XtraTabPage();
            this.grdStatistical = new Telvimex.LC120.Infrastructure.Common.Controls.Grids.StatisticalGridBase.StatisticalGridControl();
            this.statisticalGridView = new Telvimex.LC120.Infrastructure.Common.Controls.Grids.StatisticalGridBase.StatisticalGridView();
            this.staGeneType = new DevExpress.XtraGrid.Columns.GridColumn();
            this.staCondition = new DevExpress.XtraGrid.Columns.GridColumn();
            this.staConditionType = new DevExpress.XtraGrid.Columns.GridColumn();
            this.staCqMean = new DevExpress.XtraGrid.Columns.GridColumn();
            this.staNumericRepositoryItemTextEdit = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
            this.staCqError = new DevExpress.XtraGrid.Columns.GridColumn();
            this.staNumber = new DevExpress.XtraGrid.Columns.GridColumn();
            this.staRelativeRatio = new DevExpress.XtraGrid.Columns.GridColumn();
            this.staRelativeRatioError = new DevExpress.XtraGrid.Columns.GridColumn();
            this.staNormalizedRatio = new DevExpress.XtraGrid.Columns.GridColumn();
            this.staNormalizedRatioError = new DevExpress.XtraGrid.Columns.GridColumn();
            this.staScaledRatio = new DevExpress.XtraGrid.Columns.GridColumn();
            this.staScaledRatioError = new DevExpress.XtraGrid.Columns.GridColumn();
            this.staSampleType = new DevExpress.XtraGrid.Columns.GridColumn();
            this.staFailure = new DevExpress.XtraGrid.Columns.GridColumn();
            this.failureRepositoryItemCheckEdit = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            ((System.ComponentModel.ISupportInitialize)(this.grdResult)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.allDataGridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericValueRepositoryItemTextEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabControl1)).BeginInit();
            this.xtraTabControl1.SuspendLayout();
            this.xtraTabPage1.SuspendLayout();
            this.xtraTabPage2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdStatistical)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.statisticalGridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.staNumericRepositoryItemTextEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.failureRepositoryItemCheckEdit)).BeginInit();
            this.SuspendLayout();
            // 
            // grdResult
            // 
            this.grdResult.AnalyticalViewsControllerBase = null;
            resources.ApplyResources(this.grdResult, "grdResult");
            this.grdResult.LookAndFeel.SkinName = "CUI 30";
            this.grdResult.LookAndFeel.UseDefaultLookAndFeel = false;
            this.grdResult.MainView = this.allDataGridView;
            this.grdResult.Name = "grdResult";
            this.grdResult.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.numericValueRepositoryItemTextEdit});
            this.grdResult.ShellExtensionService = null;
            this.grdResult.ShellInformationProviderService = null;
            this.grdResult.ShowOnlyPredefinedDetails = true;
            this.grdResult.Tag = "Rel Quant";
            this.grdResult.ToolTipController = this.toolTipController;
            this.grdResult.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.allDataGridView});
            this.grdResult.WindowsProviderService = null;
            // 
            // allDataGridView
            // 
            this.allDataGridView.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.allDataGridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.MasterReplicate,
            this.SampleRole,
            this.GeneType,
            this.Condition,
            this.ConditionType,
            this.EditedCall,
            this.Call,
            this.Cq,
            this.CqMean,
            this.CqError,
            this.RelativeRatio,
            this.RelativeRatioError,
            this.NormalizedRatio,
            this.NormalizedRatioError,
            this.ScaledRatio,
            this.ScaledRatioError,
            this.Failure,
            this.Slope,
            this.EPF});
            this.allDataGridView.DirtyStateManager = null;
            this.allDataGridView.DyeOrderDefinition = ((System.Collections.Generic.IEnumerable<string>)(resources.GetObject("allDataGridView.DyeOrderDefinition")));
            this.allDataGridView.GridControl = this.grdResult;
            this.allDataGridView.Name = "allDataGridView";
            this.allDataGridView.NotifyGridLayoutChanged = false;
            this.allDataGridView.OptionsBehavior.EditorShowMode = DevExpress.Utils.EditorShowMode.MouseDown;
            this.allDataGridView.OptionsSelection.EnableAppearanceFocusedRow = false;
            this.allDataGridView.OptionsSelection.MultiSelect = true;
            this.allDataGridView.OptionsView.ColumnAutoWidth = false;
            this.allDataGridView.OptionsView.EnableAppearanceEvenRow = true;
            this.allDataGridView.OptionsView.ShowGroupPanel = false;
            this.allDataGridView.CustomRowFilter += new DevExpress.XtraGrid.Views.Base.RowFilterEventHandler(this.AllDataGridView_CustomRowFilter);
            // 
            // MasterReplicate
            // 
            resources.ApplyResources(this.MasterReplicate, "MasterReplicate");
            this.MasterReplicate.FieldName = "Replicate";
            this.MasterReplicate.Name = "MasterReplicate";
            this.MasterReplicate.OptionsColumn.AllowEdit = false;
            this.MasterReplicate.OptionsColumn.AllowFocus = false;
            this.MasterReplicate.SortMode = DevExpress.XtraGrid.ColumnSortMode.Custom;
            // 
            // SampleRole
            // 
            resources.ApplyResources(this.SampleRole, "SampleRole");
            this.SampleRole.FieldName = "SampleRole";
            this.SampleRole.Name = "SampleRole";
            this.SampleRole.OptionsColumn.AllowEdit = false;
            this.SampleRole.OptionsColumn.AllowFocus = false;
            // 
            // GeneType
            // 
            resources.ApplyResources(this.GeneType, "GeneType");
            this.GeneType.FieldName = "GeneType";
            this.GeneType.Name = "GeneType";
            this.GeneType.OptionsColumn.AllowEdit = false;
            this.GeneType.OptionsColumn.AllowFocus = false;
            // 
            // Condition
            // 
            resources.ApplyResources(this.Condition, "Condition");
            this.Condition.FieldName = "ConditionName";
            this.Condition.Name = "Condition";
            this.Condition.OptionsColumn.AllowEdit = false;
            this.Condition.OptionsColumn.AllowFocus = false;
            // 
            // ConditionType
            // 
            resources.ApplyResources(this.ConditionType, "ConditionType");
            this.ConditionType.FieldName = "ConditionType";
            this.ConditionType.Name = "ConditionType";
            this.ConditionType.OptionsColumn.AllowEdit = false;
            this.ConditionType.OptionsColumn.AllowFocus = false;
            // 
            // EditedCall
            // 
            resources.ApplyResources(this.EditedCall, "EditedCall");
            this.EditedCall.FieldName = "EditedCall";
            this.EditedCall.Name = "EditedCall";
            this.EditedCall.OptionsColumn.AllowEdit = false;
            this.EditedCall.OptionsColumn.AllowFocus = false;
            // 
            // Call
            // 
            resources.ApplyResources(this.Call, "Call");
            this.Call.FieldName = "Call";
            this.Call.Name = "Call";
            this.Call.OptionsColumn.AllowEdit = false;
            this.Call.OptionsColumn.AllowFocus = false;
            // 
            // Cq
            // 
            resources.ApplyResources(this.Cq, "Cq");
            this.Cq.ColumnEdit = this.numericValueRepositoryItemTextEdit;
            this.Cq.DisplayFormat.FormatString = "n2";
            this.Cq.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.Cq.FieldName = "Cq";
            this.Cq.Name = "Cq";
            this.Cq.OptionsColumn.AllowEdit = false;
            this.Cq.OptionsColumn.AllowFocus = false;
            // 
            // numericValueRepositoryItemTextEdit
            // 
            resources.ApplyResources(this.numericValueRepositoryItemTextEdit, "numericValueRepositoryItemTextEdit");
            this.numericValueRepositoryItemTextEdit.Name = "numericValueRepositoryItemTextEdit";
            // 
            // CqMean
            // 
            resources.ApplyResources(this.CqMean, "CqMean");
            this.CqMean.ColumnEdit = this.numericValueRepositoryItemTextEdit;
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
            this.CqError.ColumnEdit = this.numericValueRepositoryItemTextEdit;
            this.CqError.DisplayFormat.FormatString = "n2";
            this.CqError.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.CqError.FieldName = "CqError";
            this.CqError.Name = "CqError";
            this.CqError.OptionsColumn.AllowEdit = false;
            this.CqError.OptionsColumn.AllowFocus = false;
            // 
            // RelativeRatio
            // 
            resources.ApplyResources(this.RelativeRatio, "RelativeRatio");
            this.RelativeRatio.ColumnEdit = this.numericValueRepositoryItemTextEdit;
            this.RelativeRatio.DisplayFormat.FormatString = "0.000E+0";
            this.RelativeRatio.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.RelativeRatio.FieldName = "DisplayRelativeRatio";
            this.RelativeRatio.Name = "RelativeRatio";
            this.RelativeRatio.OptionsColumn.AllowEdit = false;
            this.RelativeRatio.OptionsColumn.AllowFocus = false;
            // 
            // RelativeRatioError
            // 
            resources.ApplyResources(this.RelativeRatioError, "RelativeRatioError");
            this.RelativeRatioError.ColumnEdit = this.numericValueRepositoryItemTextEdit;
            this.RelativeRatioError.DisplayFormat.FormatString = "0.000E+0";
            this.RelativeRatioError.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.RelativeRatioError.FieldName = "RelativeRatioError";
            this.RelativeRatioError.Name = "RelativeRatioError";
            this.RelativeRatioError.OptionsColumn.AllowEdit = false;
            this.RelativeRatioError.OptionsColumn.AllowFocus = false;
            // 
            // NormalizedRatio
            // 
            resources.ApplyResources(this.NormalizedRatio, "NormalizedRatio");
            this.NormalizedRatio.ColumnEdit = this.numericValueRepositoryItemTextEdit;
            this.NormalizedRatio.DisplayFormat.FormatString = "0.000E+0";
            this.NormalizedRatio.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.NormalizedRatio.FieldName = "DisplayNormalizedRatio";
            this.NormalizedRatio.Name = "NormalizedRatio";
            this.NormalizedRatio.OptionsColumn.AllowEdit = false;
            this.NormalizedRatio.OptionsColumn.AllowFocus = false;
            // 
            // NormalizedRatioError
            // 
            resources.ApplyResources(this.NormalizedRatioError, "NormalizedRatioError");
            this.NormalizedRatioError.ColumnEdit = this.numericValueRepositoryItemTextEdit;
            this.NormalizedRatioError.DisplayFormat.FormatString = "0.000E+0";
            this.NormalizedRatioError.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.NormalizedRatioError.FieldName = "NormalizedRatioError";
            this.NormalizedRatioError.Name = "NormalizedRatioError";
            this.NormalizedRatioError.OptionsColumn.AllowEdit = false;
            this.NormalizedRatioError.OptionsColumn.AllowFocus = false;
            // 
            // ScaledRatio
            // 
            resources.ApplyResources(this.ScaledRatio, "ScaledRatio");
            this.ScaledRatio.ColumnEdit = this.numericValueRepositoryItemTextEdit;
            this.ScaledRatio.DisplayFormat.FormatString = "0.000E+0";
            this.ScaledRatio.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.ScaledRatio.FieldName = "DisplayScaledRatio";
            this.ScaledRatio.Name = "ScaledRatio";
            this.ScaledRatio.OptionsColumn.AllowEdit = false;
            this.ScaledRatio.OptionsColumn.AllowFocus = false;
            // 
            // ScaledRatioError
            // 
            resources.ApplyResources(this.ScaledRatioError, "ScaledRatioError");
            this.ScaledRatioError.ColumnEdit = this.numericValueRepositoryItemTextEdit;
            this.ScaledRatioError.DisplayFormat.FormatString = "0.000E+0";
            this.ScaledRatioError.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.ScaledRatioError.FieldName = "ScaledRatioError";
            this.ScaledRatioError.Name = "ScaledRatioError";
            this.ScaledRatioError.OptionsColumn.AllowEdit = false;
            this.ScaledRatioError.OptionsColumn.AllowFocus = false;
            // 
            // Failure
            // 
            resources.ApplyResources(this.Failure, "Failure");
            this.Failure.FieldName = "Failure";
            this.Failure.Name = "Failure";
            this.Failure.OptionsColumn.AllowEdit = false;
            this.Failure.OptionsColumn.AllowFocus = false;
            // 
            // Slope
            // 
            resources.ApplyResources(this.Slope, "Slope");
            this.Slope.ColumnEdit = this.numericValueRepositoryItemTextEdit;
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
            this.EPF.ColumnEdit = this.numericValueRepositoryItemTextEdit;
            this.EPF.DisplayFormat.FormatString = "n2";
            this.EPF.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.EPF.FieldName = "EPF";
            this.EPF.Name = "EPF";
            this.EPF.OptionsColumn.AllowEdit = false;
            this.EPF.OptionsColumn.AllowFocus = false;
            // 
            // toolTipController
            // 
            this.toolTipController.InitialDelay = 1000;
            this.toolTipController.ReshowDelay = 1;
            this.toolTipController.GetActiveObjectInfo += new DevExpress.Utils.ToolTipControllerGetActiveObjectInfoEventHandler(this.ToolTipController_GetActiveObjectInfo);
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
            this.staNumericRepositoryItemTextEdit,
            this.failureRepositoryItemCheckEdit});
            this.grdStatistical.ShellExtensionService = null;
            this.grdStatistical.ShellInformationProviderService = null;
            this.grdStatistical.ShowOnlyPredefinedDetails = true;
            this.grdStatistical.Tag = "Rel Quant Statistical Data";
            this.grdStatistical.ToolTipController = this.toolTipController;
            this.grdStatistical.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.statisticalGridView});
            this.grdStatistical.WindowsProviderService = null;
            // 
            // statisticalGridView
            // 
            this.statisticalGridView.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.statisticalGridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.staGeneType,
            this.staCondition,
            this.staConditionType,
            this.staCqMean,
            this.staCqError,
            this.staNumber,
            this.staRelativeRatio,
            this.staRelativeRatioError,
            this.staNormalizedRatio,
            this.staNormalizedRatioError,
            this.staScaledRatio,
            this.staScaledRatioError,
            this.staSampleType,
            this.staFailure});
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
            this.statisticalGridView.CustomRowFilter += new DevExpress.XtraGrid.Views.Base.RowFilterEventHandler(this.StatisticalGridView_CustomRowFilter);
            this.statisticalGridView.CustomColumnDisplayText += new DevExpress.XtraGrid.Views.Base.CustomColumnDisplayTextEventHandler(this.StatisticalGridView_CustomColumnDisplayText);
            // 
            // staGeneType
            // 
            resources.ApplyResources(this.staGeneType, "staGeneType");
            this.staGeneType.FieldName = "GeneType";
            this.staGeneType.Name = "staGeneType";
            this.staGeneType.OptionsColumn.AllowEdit = false;
            this.staGeneType.OptionsColumn.AllowFocus = false;
            // 
            // staCondition
            // 
            resources.ApplyResources(this.staCondition, "staCondition");
            this.staCondition.FieldName = "Condition";
            this.staCondition.Name = "staCondition";
            this.staCondition.OptionsColumn.AllowEdit = false;
            this.staCondition.OptionsColumn.AllowFocus = false;
            // 
            // staConditionType
            // 
            resources.ApplyResources(this.staConditionType, "staConditionType");
            this.staConditionType.FieldName = "ConditionType";
            this.staConditionType.Name = "staConditionType";
            this.staConditionType.OptionsColumn.AllowEdit = false;
            this.staConditionType.OptionsColumn.AllowFocus = false;
            // 
            // staCqMean
            // 
            resources.ApplyResources(this.staCqMean, "staCqMean");
            this.staCqMean.ColumnEdit = this.staNumericRepositoryItemTextEdit;
            this.staCqMean.DisplayFormat.FormatString = "n2";
            this.staCqMean.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.staCqMean.FieldName = "CqMean";
            this.staCqMean.Name = "staCqMean";
            this.staCqMean.OptionsColumn.AllowEdit = false;
            this.staCqMean.OptionsColumn.AllowFocus = false;
            // 
            // staNumericRepositoryItemTextEdit
            // 
            resources.ApplyResources(this.staNumericRepositoryItemTextEdit, "staNumericRepositoryItemTextEdit");
            this.staNumericRepositoryItemTextEdit.Name = "staNumericRepositoryItemTextEdit";
            // 
            // staCqError
            // 
            resources.ApplyResources(this.staCqError, "staCqError");
            this.staCqError.ColumnEdit = this.staNumericRepositoryItemTextEdit;
            this.staCqError.DisplayFormat.FormatString = "n2";
            this.staCqError.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.staCqError.FieldName = "CqError";
            this.staCqError.Name = "staCqError";
            this.staCqError.OptionsColumn.AllowEdit = false;
            this.staCqError.OptionsColumn.AllowFocus = false;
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
            // staRelativeRatio
            // 
            resources.ApplyResources(this.staRelativeRatio, "staRelativeRatio");
            this.staRelativeRatio.ColumnEdit = this.staNumericRepositoryItemTextEdit;
            this.staRelativeRatio.DisplayFormat.FormatString = "0.000E+0";
            this.staRelativeRatio.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.staRelativeRatio.FieldName = "DisplayRelativeRatio";
            this.staRelativeRatio.Name = "staRelativeRatio";
            this.staRelativeRatio.OptionsColumn.AllowEdit = false;
            this.staRelativeRatio.OptionsColumn.AllowFocus = false;
            // 
            // staRelativeRatioError
            // 
            resources.ApplyResources(this.staRelativeRatioError, "staRelativeRatioError");
            this.staRelativeRatioError.ColumnEdit = this.staNumericRepositoryItemTextEdit;
            this.staRelativeRatioError.DisplayFormat.FormatString = "0.000E+0";
            this.staRelativeRatioError.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.staRelativeRatioError.FieldName = "RelativeRatioError";
            this.staRelativeRatioError.Name = "staRelativeRatioError";
            this.staRelativeRatioError.OptionsColumn.AllowEdit = false;
            this.staRelativeRatioError.OptionsColumn.AllowFocus = false;
            // 
            // staNormalizedRatio
            // 
            resources.ApplyResources(this.staNormalizedRatio, "staNormalizedRatio");
            this.staNormalizedRatio.ColumnEdit = this.staNumericRepositoryItemTextEdit;
            this.staNormalizedRatio.DisplayFormat.FormatString = "0.000E+0";
            this.staNormalizedRatio.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.staNormalizedRatio.FieldName = "NormalizedRatio";
            this.staNormalizedRatio.Name = "staNormalizedRatio";
            this.staNormalizedRatio.OptionsColumn.AllowEdit = false;
            this.staNormalizedRatio.OptionsColumn.AllowFocus = false;
            // 
            // staNormalizedRatioError
            // 
            resources.ApplyResources(this.staNormalizedRatioError, "staNormalizedRatioError");
            this.staNormalizedRatioError.ColumnEdit = this.staNumericRepositoryItemTextEdit;
            this.staNormalizedRatioError.DisplayFormat.FormatString = "0.000E+0";
            this.staNormalizedRatioError.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.staNormalizedRatioError.FieldName = "NormalizedRatioError";
            this.staNormalizedRatioError.Name = "staNormalizedRatioError";
            this.staNormalizedRatioError.OptionsColumn.AllowEdit = false;
            this.staNormalizedRatioError.OptionsColumn.AllowFocus = false;
            // 
            // staScaledRatio
            // 
            resources.ApplyResources(this.staScaledRatio, "staScaledRatio");
            this.staScaledRatio.ColumnEdit = this.staNumericRepositoryItemTextEdit;
            this.staScaledRatio.DisplayFormat.FormatString = "0.000E+0";
            this.staScaledRatio.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.staScaledRatio.FieldName = "ScaledRatio";
            this.staScaledRatio.Name = "staScaledRatio";
            this.staScaledRatio.OptionsColumn.AllowEdit = false;
            this.staScaledRatio.OptionsColumn.AllowFocus = false;
            // 
            // staScaledRatioError
            // 
            resources.ApplyResources(this.staScaledRatioError, "staScaledRatioError");
            this.staScaledRatioError.ColumnEdit = this.staNumericRepositoryItemTextEdit;
            this.staScaledRatioError.DisplayFormat.FormatString = "0.000E+0";
            this.staScaledRatioError.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.staScaledRatioError.FieldName = "ScaledRatioError";
            this.staScaledRatioError.Name = "staScaledRatioError";
            this.staScaledRatioError.OptionsColumn.AllowEdit = false;
            this.staScaledRatioError.OptionsColumn.AllowFocus = false;
            // 
            // staSampleType
            // 
            resources.ApplyResources(this.staSampleType, "staSampleType");
            this.staSampleType.FieldName = "SampleRole";
            this.staSampleType.Name = "staSampleType";
            this.staSampleType.OptionsColumn.AllowEdit = false;
            this.staSampleType.OptionsColumn.AllowFocus = false;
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
            // ResultTable
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.xtraTabControl1);
            this.DoubleBuffered = true;
            this.Name = "ResultTable";
            ((System.ComponentModel.ISupportInitialize)(this.grdResult)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.allDataGridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericValueRepositoryItemTextEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabControl1)).EndInit();
            this.xtraTabControl1.ResumeLayout(false);
            this.xtraTabPage1.ResumeLayout(false);
            this.xtraTabPage2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grdStatistical)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.statisticalGridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.staNumericRepositoryItemTextEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.failureRepositoryItemCheckEdit)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        #region Designer fields
        /// <summary>
        /// Container passed to the ToolTipController constructor, so disposing it in Dispose also
        /// disposes the tooltip controller.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private Telvimex.LC120.Infrastructure.Common.Controls.Grids.ResultGridBase.ResultGridControl grdResult;
        private Telvimex.LC120.Infrastructure.Common.Controls.Grids.ResultGridBase.ResultGridView allDataGridView;
        private DevExpress.XtraGrid.Columns.GridColumn Cq;
        /// <summary>
        /// Failure column of the all-data view; the tooltip handler compares the hovered column
        /// against this field.
        /// </summary>
        private DevExpress.XtraGrid.Columns.GridColumn Failure;
        private DevExpress.XtraGrid.Columns.GridColumn GeneType;
        /// <summary>
        /// Bound to the ConditionName field, which is the key the constructor uses to position it.
        /// </summary>
        private DevExpress.XtraGrid.Columns.GridColumn Condition;
        private DevExpress.XtraGrid.Columns.GridColumn ConditionType;
        private DevExpress.XtraGrid.Columns.GridColumn RelativeRatio;
        private DevExpress.XtraGrid.Columns.GridColumn NormalizedRatio;
        private DevExpress.XtraGrid.Columns.GridColumn ScaledRatio;
        private DevExpress.XtraGrid.Columns.GridColumn SampleRole;
        private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit numericValueRepositoryItemTextEdit;
        private DevExpress.XtraTab.XtraTabControl xtraTabControl1;
        private DevExpress.XtraTab.XtraTabPage xtraTabPage1;
        private DevExpress.XtraTab.XtraTabPage xtraTabPage2;
        private Telvimex.LC120.Infrastructure.Common.Controls.Grids.StatisticalGridBase.StatisticalGridControl grdStatistical;
        private Telvimex.LC120.Infrastructure.Common.Controls.Grids.StatisticalGridBase.StatisticalGridView statisticalGridView;
        private DevExpress.XtraGrid.Columns.GridColumn staRelativeRatioError;
        private DevExpress.XtraGrid.Columns.GridColumn staRelativeRatio;
        /// <summary>
        /// Compared in StatisticalGridView_CustomColumnDisplayText to decide where calibrator rows
        /// show '-'.
        /// </summary>
        private DevExpress.XtraGrid.Columns.GridColumn staNormalizedRatio;
        private DevExpress.XtraGrid.Columns.GridColumn staNormalizedRatioError;
        /// <summary>
        /// Counterpart of staNormalizedRatio for study calibrators in the display-text handler.
        /// </summary>
        private DevExpress.XtraGrid.Columns.GridColumn staScaledRatio;
        private DevExpress.XtraGrid.Columns.GridColumn staScaledRatioError;
        private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit staNumericRepositoryItemTextEdit;
        /// <summary>
        /// Shows the Replicate field and uses ColumnSortMode.Custom, so sorting on it raises the
        /// view's custom sort event instead of comparing values directly.
        /// </summary>
        private DevExpress.XtraGrid.Columns.GridColumn MasterReplicate;
        private DevExpress.XtraGrid.Columns.GridColumn CqMean;
        private DevExpress.XtraGrid.Columns.GridColumn CqError;
        private DevExpress.XtraGrid.Columns.GridColumn RelativeRatioError;
        private DevExpress.XtraGrid.Columns.GridColumn NormalizedRatioError;
        private DevExpress.XtraGrid.Columns.GridColumn ScaledRatioError;
        /// <summary>
        /// Default ascending sort key of the statistical view, so rows appear in Number order
        /// unless another sort is applied.
        /// </summary>
        private DevExpress.XtraGrid.Columns.GridColumn staNumber;
        /// <summary>
        /// Bound to the SampleRole field, not SampleType.
        /// </summary>
        private DevExpress.XtraGrid.Columns.GridColumn staSampleType;
        private DevExpress.XtraGrid.Columns.GridColumn staGeneType;
        private DevExpress.XtraGrid.Columns.GridColumn staCondition;
        private DevExpress.XtraGrid.Columns.GridColumn staConditionType;
        private DevExpress.XtraGrid.Columns.GridColumn staCqMean;
        private DevExpress.XtraGrid.Columns.GridColumn staCqError;
        /// <summary>
        /// Failure column of the statistical view; the tooltip handler matches it to show
        /// FailureMessage.
        /// </summary>
        private DevExpress.XtraGrid.Columns.GridColumn staFailure;
        /// <summary>
        /// Shared by both grid controls, with a 1000 ms initial delay and a 1 ms reshow delay.
        /// ToolTipController_GetActiveObjectInfo supplies its content.
        /// </summary>
        private DevExpress.Utils.ToolTipController toolTipController;
        /// <summary>
        /// Renders the statistical Failure field as a check box. ExportMode.Value makes exports
        /// carry the field value rather than the check box display.
        /// </summary>
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit failureRepositoryItemCheckEdit;
        private DevExpress.XtraGrid.Columns.GridColumn Slope;
        private DevExpress.XtraGrid.Columns.GridColumn EPF;
        private DevExpress.XtraGrid.Columns.GridColumn EditedCall;
        /// <summary>
        /// Created and added to the all-data view in InitializeComponent, then removed again by the
        /// constructor.
        /// </summary>
        private DevExpress.XtraGrid.Columns.GridColumn Call;
        #endregion

        #region Control dependent functions to support user settings persistncy - IUserSettingsSupport Implementation
        /// <summary>
        /// Gets the user settings from the specific control.
        /// </summary>
        public ViewUserSettingsBase GetUserSettings()
        {
            // Bundles both views' current layouts into one ResultViewUserSettings, so a single
            // settings object restores both tabs.
            return new ResultViewUserSettings()
            {
                ResultGridUserSettings = this.allDataGridView.GetUserSettings(),
                StatisticalGridUserSettings = this.statisticalGridView.GetUserSettings(),
            };
        }

        /// <summary>
        /// Initalize the specific control from the user settings.
        /// </summary>
        /// <param name="viewUserSettings">User settings of the specified control </param>
        public void InitializeFromUserSettings(ViewUserSettingsBase viewUserSettings)
        {
            //To initialize the grid from user settings, compare the view user setting with type of specific type user settings.
            ResultViewUserSettings resultViewUserSettings = viewUserSettings as ResultViewUserSettings;

            //If they are equal then initialize with the specific user settings.
            if (resultViewUserSettings != null)
            {
              // Only a ResultViewUserSettings is applied. Any other settings type, or null, is
              // ignored and the flag stays false, so OnLoad still best-fits the columns.
              this.allDataGridView.LoadUserSettings(resultViewUserSettings.ResultGridUserSettings);
              this.statisticalGridView.LoadUserSettings(resultViewUserSettings.StatisticalGridUserSettings);
              // The flag is read only in OnLoad, so it suppresses best-fit only when this method
              // runs before the control loads. Called later, it restores the layouts but does not
              // change fitting.
              this.isGridInitializedFromSettings = true;
            }
        }
        #endregion
    }
}
