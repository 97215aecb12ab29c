/*
 * Hosts two DevExpress grids on separate tabs: one for per-row results and one for statistical
 * rows. It forwards services, the controller and the data lists to both grids. A presenter is
 * injected, given a back-reference to the view, and notified on load. Rows flagged as removed are
 * filtered out of each grid. Saved grid layouts can be read and restored; when none were restored
 * before load, columns are best-fitted instead.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.ObjectBuilder;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraTab;
using DevExpress.Utils;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using System;
using Telvimex.LC120.Infrastructure.Interface.Services;
using Telvimex.LC120.Infrastructure.Common.Controls.Grids.ResultGridBase;
using Telvimex.LC120.Infrastructure.Common.Controls.Grids.StatisticalGridBase;
using Telvimex.LC120.Analysis.AbsQuant.DataModel;
using Telvimex.LC120.Infrastructure.Interface.BusinessEntities;
using Telvimex.LC120.Infrastructure.Common.Controls.LayoutView.Settings;
using Telvimex.LC120.Infrastructure.Common.Controls.Grids;


namespace Telvimex.LC120.Analysis.AbsQuant
{
    /// <summary>
    /// Default view for the AbsQuant module.
    /// </summary>
    [SmartPart]
    public partial class ResultTable : XtraUserControl,
        IResultTable, IUserSettingsSupport
    {
        /// <summary>
        /// Held here and also pushed into both grids; only non-null values are ever stored.
        /// </summary>
        private AbsQuantWorkItemController absQuantWorkItemController;
        /// <summary>
        /// Set only by InitializeFromUserSettings; OnLoad reads it to decide whether to best-fit
        /// columns, so settings must be applied before the control loads for the saved layout to
        /// survive.
        /// </summary>
        private bool isGridInitializedFromSettings;

        #region Constructor
        public ResultTable()
        {
            // Designer setup must run first, because every step below looks up the columns it
            // creates.
            InitializeComponent();
            // Turns on user painting, whole painting in WM_PAINT and double buffering;
            // UpdateStyles applies the new flags to the existing window.
            SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer,
                     true);
            UpdateStyles();

            // hide unused columns
            resultGridView.Columns["Call"].Visible = false;
            // Each pair below sets a column's Visible flag and then its VisibleIndex, so the
            // indices, rising from 4 to 22, fix the relative order of the result columns.
            resultGridView.Columns["Cq"].Visible = false;
            resultGridView.Columns["Cq"].VisibleIndex = 4;
            resultGridView.Columns["Concentration"].Visible = false;
            resultGridView.Columns["Concentration"].VisibleIndex = 5;

            resultGridView.Columns["Call"].Visible = false;
            resultGridView.Columns["Call"].VisibleIndex = 6;
            resultGridView.Columns["Excluded"].Visible = false;
            resultGridView.Columns["Excluded"].VisibleIndex = 7;
            resultGridView.Columns["SampleType"].Visible = false;
            resultGridView.Columns["SampleType"].VisibleIndex = 8;
            resultGridView.Columns["Standard"].Visible = false;
            resultGridView.Columns["Standard"].VisibleIndex = 9;
            resultGridView.Columns["CqMean"].Visible = false;
            resultGridView.Columns["CqMean"].VisibleIndex = 10;
            resultGridView.Columns["CqError"].Visible = false;
            resultGridView.Columns["CqError"].VisibleIndex = 11;
            resultGridView.Columns["ConcentrationMean"].Visible = false;
            resultGridView.Columns["ConcentrationMean"].VisibleIndex = 12;
            resultGridView.Columns["ConcentrationError"].Visible = false;
            resultGridView.Columns["ConcentrationError"].VisibleIndex = 13;
            resultGridView.Columns["Replicate"].Visible = false;
            resultGridView.Columns["Replicate"].VisibleIndex = 14;
            resultGridView.Columns["Dye"].Visible = false;
            resultGridView.Columns["Dye"].VisibleIndex = 15;
            resultGridView.Columns["EditedCall"].Visible = false;
            resultGridView.Columns["EditedCall"].VisibleIndex = 16;
            resultGridView.Columns["Slope"].Visible = false;
            resultGridView.Columns["Slope"].VisibleIndex = 17;
            resultGridView.Columns["EPF"].Visible = false;
            resultGridView.Columns["EPF"].VisibleIndex = 18;
            resultGridView.Columns["Failure"].Visible = false;
            resultGridView.Columns["Failure"].VisibleIndex = 19;
            resultGridView.Columns["Notes"].Visible = false;
            resultGridView.Columns["Notes"].VisibleIndex = 20;
            resultGridView.Columns["PreparationNote"].Visible = false;
            resultGridView.Columns["PreparationNote"].VisibleIndex = 21;
            resultGridView.Columns["Number"].Visible = false;
            resultGridView.Columns["Number"].VisibleIndex = 22;

            // The statistical grid gets the same treatment, with indices 0 to 14 fixing its column
            // order.
            statisticalGridView.Columns["Color"].Visible = false;
            statisticalGridView.Columns["Color"].VisibleIndex = 0;
            statisticalGridView.Columns["MasterReplicate"].Visible = false;
            statisticalGridView.Columns["MasterReplicate"].VisibleIndex = 1;
            statisticalGridView.Columns["SampleName"].Visible = false;
            statisticalGridView.Columns["SampleName"].VisibleIndex = 2;
            statisticalGridView.Columns["GeneName"].Visible = false;
            statisticalGridView.Columns["GeneName"].VisibleIndex = 3;
            statisticalGridView.Columns["CqMean"].Visible = false;
            statisticalGridView.Columns["CqMean"].VisibleIndex = 4;
            statisticalGridView.Columns["CqError"].Visible = false;
            statisticalGridView.Columns["CqError"].VisibleIndex = 5;
            statisticalGridView.Columns["ConcentrationMean"].Visible = false;
            statisticalGridView.Columns["ConcentrationMean"].VisibleIndex = 6;
            statisticalGridView.Columns["ConcentrationError"].Visible = false;
            statisticalGridView.Columns["ConcentrationError"].VisibleIndex = 7;
            statisticalGridView.Columns["SampleType"].Visible = false;
            statisticalGridView.Columns["SampleType"].VisibleIndex = 8;
            statisticalGridView.Columns["Standard"].Visible = false;
            statisticalGridView.Columns["Standard"].VisibleIndex = 9;
            statisticalGridView.Columns["Excluded"].Visible = false;
            statisticalGridView.Columns["Excluded"].VisibleIndex = 10;
            statisticalGridView.Columns["Dye"].Visible = false;
            statisticalGridView.Columns["Dye"].VisibleIndex = 11;
            statisticalGridView.Columns["Number"].Visible = false;
            statisticalGridView.Columns["Number"].VisibleIndex = 12;
            statisticalGridView.Columns["ReplicatePositions"].Visible = false;
            statisticalGridView.Columns["ReplicatePositions"].VisibleIndex = 13;
            statisticalGridView.Columns["Failure"].Visible = false;
            statisticalGridView.Columns["Failure"].VisibleIndex = 14;

            // ColumnByFieldName returns null when no column is bound to that field, so the check
            // keeps Remove from being called on nothing; when present, the column is taken out of
            // the view entirely rather than hidden.
            var positionColumn = statisticalGridView.Columns.ColumnByFieldName("Position");
            if (positionColumn != null)
            {
                statisticalGridView.Columns.Remove(positionColumn);
            }
        }
        #endregion

        #region Service Dependencies

        /// <summary>
        /// The windows provider service.
        /// </summary>
        [ServiceDependency]
        public IWindowsProviderService WindowsProviderService
        {
            // The getter reads only the result grid; the setter gives both grids the same
            // instance, so they stay in step.
            get => grdResult.WindowsProviderService;
            set
            {
                grdResult.WindowsProviderService = value;
                grdStatistical.WindowsProviderService = value;
            }
        }

        /// <summary>
        /// The dirty state manager.
        /// </summary>
        [ServiceDependency]
        public IDirtyStateManager DirtyStateManager
        {
            // Both grid views share one dirty state manager; the getter reports the result view's.
            get => resultGridView.DirtyStateManager;
            set
            {
                resultGridView.DirtyStateManager = value;
                statisticalGridView.DirtyStateManager = value;
            }
        }

        /// <summary>
        /// Retrieves the shell extension service.
        /// </summary>
        [ServiceDependency]
        public IShellExtensionService ShellExtensionService
        {
            // Same pattern: one injected service is handed to both grids.
            get => grdResult.ShellExtensionService;
            set
            {
                grdResult.ShellExtensionService = value;
                grdStatistical.ShellExtensionService = value;
            }
        }

        /// <summary>
        /// Retrieves the shell informationprovider service.
        /// </summary>
        [ServiceDependency]
        public IShellInformationProviderService ShellInformationProviderService
        {
            // Same pattern: one injected service is handed to both grids.
            get => grdResult.ShellInformationProviderService;
            set
            {
                grdResult.ShellInformationProviderService = value;
                grdStatistical.ShellInformationProviderService = value;
            }
        }

        #endregion Service Dependencies

        #region Presenter Dependencies

        /// <summary>
        /// Disposed in this control's Dispose override.
        /// </summary>
        private ResultTablePresenter _presenter;

        /// <summary>
        /// CreateNew makes the object builder build a fresh presenter for this view; a null
        /// assignment is ignored and keeps any earlier one.
        /// </summary>
        [CreateNew]
        public ResultTablePresenter Presenter
        {
            get => _presenter;
            set
            {
                if (value != null)
                {
                    _presenter = value;
                    // Gives the presenter its back-reference, so it can call SetDataSource and the
                    // other members of this view.
                    _presenter.View = this;
                }
            }
        }

        #endregion Presenter Dependencies

        #region UI Events

        protected override void OnLoad(EventArgs e)
        {
            // The presenter is notified before base.OnLoad raises the Load event.
            _presenter.OnViewReady();
            base.OnLoad(e);

            // Subscribed at load, so tab changes made during designer setup are not handled.
            xtraTabControl1.SelectedPageChanging += TabControlSelectedPageChanging;

            // Best-fitting would overwrite column widths restored from saved settings, so it is
            // done only when none were applied.
            if (!isGridInitializedFromSettings)
            {
                ((GridView)grdResult.MainView).BestFitColumns();
                ((GridView)grdStatistical.MainView).BestFitColumns();
            }
        }
        #endregion UI Events

        #region Properties

        /// <summary>
        /// Null is ignored; a non-null controller goes to both grids and is then stored.
        /// </summary>
        public AbsQuantWorkItemController AbsQuantWorkItemController
        {
            get => absQuantWorkItemController;
            set
            {
                if (value != null)
                {
                    grdResult.AnalyticalViewsControllerBase = value;
                    grdStatistical.AnalyticalViewsControllerBase = value;
                    absQuantWorkItemController = value;
                }
            }
        }

        #endregion

        #region Public API

        /// <summary>
        /// Closes the column customization forms of both views, so they do not stay open when this
        /// view loses focus.
        /// </summary>
        public void HandleLosingFocus()
        {
            resultGridView.HideCustomization();
            statisticalGridView.HideCustomization();
        }

        /// <summary>
        /// Selection is forwarded to the result grid only; the statistical grid is not touched.
        /// </summary>
        public void SelectSeries(IEnumerable<Guid> graphIds)
        {
            grdResult.SelectSeries(graphIds);
        }

        /// <summary>
        /// The dye order is assigned before the data source, so it is already in place when the
        /// grid binds the rows.
        /// </summary>
        public void SetDataSource(
            BindingList<AbsQuantDataSource> data,
            IEnumerable<string> dyeOrderDefinition)
        {
            grdResult.DyeOrderDefinition = dyeOrderDefinition;
            grdResult.DataSource = data;
        }

        /// <summary>
        /// Same order as SetDataSource, applied to the statistical grid.
        /// </summary>
        public void SetStatisticalDataSource(
            BindingList<AbsQuantStatisticalRow> absQuantStatisticalDataSource,
            IEnumerable<string> dyeOrderDefinition)
        {
            grdStatistical.DyeOrderDefinition = dyeOrderDefinition;
            grdStatistical.DataSource = absQuantStatisticalDataSource;
        }

        #endregion Public API

        #region Grid Event Handlers

        /// <summary>
        /// Hides rows whose RemovedBySettings flag is set. Setting Handled with Visible false
        /// overrides the grid's own filter for that row. Any other row, including one that is not
        /// an AbsQuantDataSource, gets Handled false and goes through the grid's normal filtering.
        /// </summary>
        private void AllDataGridViewCustomRowFilter(object sender, RowFilterEventArgs e)
        {
            if (resultGridView.DataController.GetListSourceRow(e.ListSourceRow) is AbsQuantDataSource dataSourceRow
            && dataSourceRow.RemovedBySettings)
            {
                e.Handled = true;
                e.Visible = false;
            }
            else
            {
                e.Handled = false;
            }
        }

        /// <summary>
        /// Same rule for the statistical grid, keyed on the row's Removed flag.
        /// </summary>
        private void StatisticalGridViewCustomRowFilter(object sender, RowFilterEventArgs e)
        {
            if (statisticalGridView.DataController.GetListSourceRow(e.ListSourceRow) is AbsQuantStatisticalRow dataSourceRow
                && dataSourceRow.Removed)
            {
                e.Handled = true;
                e.Visible = false;
            }
            else
            {
                e.Handled = false;
            }
        }

        /// <summary>
        /// When the user leaves a tab, any column customization form opened from a grid on that
        /// page is closed. Only grids that are direct children of the previous page are found.
        /// </summary>
        private void TabControlSelectedPageChanging(object sender, TabPageChangingEventArgs e)
        {
            foreach (var c in e.PrevPage.Controls)
            {
                if (c is GridControl grid && grid.MainView is GridView view)
                {
                    view.HideCustomization();
                }
            }
        }
        #endregion Grid Event Handlers

        #region Events

        /// <summary>
        /// Supplies tooltips for the Failure columns of both grids. Hovering elsewhere leaves
        /// e.Info unset, so no tooltip is shown.
        /// </summary>
        private void ToolTipControllerGetActiveObjectInfo(object sender, ToolTipControllerGetActiveObjectInfoEventArgs e)
        {
            if (e.SelectedControl is ResultGridControl)
            {
                // Hit-testing turns the mouse position into a row and column; only a data cell in
                // the Failure column qualifies.
                GridHitInfo hitInfo = resultGridView.CalcHitInfo(e.ControlMousePosition);
                if (hitInfo.InRowCell && hitInfo.Column.Equals(Failure))
                {
                    // A row handle is a visual position after sorting and filtering. It is mapped
                    // back to an index in the bound list; for example, after a sort, handle 0 may
                    // map to list index 5, and that list item supplies the text. The cast expects
                    // the list passed to SetDataSource.
                    int dataSourceRowIndex = resultGridView.GetDataSourceRowIndex(hitInfo.RowHandle);

                    // The cell shows a short failure value, while the tooltip shows the row's full
                    // FailureFull text.
                    e.Info = new ToolTipControlInfo(
                        resultGridView, 
                        ((BindingList<AbsQuantDataSource>)resultGridView.DataSource)[dataSourceRowIndex].FailureFull, 
                        string.Empty, 
                        false, 
                        ToolTipIconType.Information);
                }
            }
            else if (e.SelectedControl is StatisticalGridControl)
            {
                // Same lookup for the statistical grid, using its own view and its own Failure
                // column.
                GridHitInfo hitInfo = statisticalGridView.CalcHitInfo(e.ControlMousePosition);
                if (hitInfo.InRowCell && hitInfo.Column.Equals(staFailure))
                {
                    int dataSourceRowIndex = statisticalGridView.GetDataSourceRowIndex(hitInfo.RowHandle);

                    // Shows the row's FailureMessage; the cast expects the list passed to
                    // SetStatisticalDataSource.
                    e.Info = new ToolTipControlInfo(
                        statisticalGridView,((BindingList<AbsQuantStatisticalRow>)
                        statisticalGridView.DataSource)[dataSourceRowIndex].FailureMessage,
                        string.Empty,
                        false,
                        ToolTipIconType.Information);
                }
            }
        }

        #endregion Events

        #region Implementation of IUserSettingsSupport

        /// <summary>
        /// Bundles the layouts of both grid views into one settings object, the form
        /// InitializeFromUserSettings accepts.
        /// </summary>
        public ViewUserSettingsBase GetUserSettings()
        {
            var resultViewUserSettings = new ResultViewUserSettings
                                             {
                                                 ResultGridUserSettings = resultGridView.GetUserSettings(),
                                                 StatisticalGridUserSettings =
                                                     statisticalGridView.GetUserSettings()
                                             };
            return resultViewUserSettings;
        }

        public void InitializeFromUserSettings(ViewUserSettingsBase viewUserSettings)
        {
            // Any other settings type is ignored; nothing is loaded and the flag stays false, so
            // OnLoad still best-fits the columns.
            if (viewUserSettings is ResultViewUserSettings resultViewUserSettings)
            {
                resultGridView.LoadUserSettings(resultViewUserSettings.ResultGridUserSettings);
                statisticalGridView.LoadUserSettings(resultViewUserSettings.StatisticalGridUserSettings);
                // Recorded only after both layouts are loaded, so OnLoad keeps the restored column
                // widths.
                isGridInitializedFromSettings = true;
            }
        }

        #endregion
    }
}
