using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.ObjectBuilder;
using Telvimex.LC120.Analysis.QualDetection.DataModel;
using Telvimex.LC120.Infrastructure.Common.Controls.Grids;
using Telvimex.LC120.Infrastructure.Common.Controls.Grids.ResultGridBase;
using Telvimex.LC120.Infrastructure.Common.Controls.LayoutView.Settings;
using System.Collections.Generic;

namespace Telvimex.LC120.Analysis.QualDetection
{
    /// <summary>
    /// The table view for viewing the results.
    /// </summary>
    [SmartPart]
    public partial class ResultTableView : XtraUserControl, IResultTableView, IUserSettingsSupport
    {
        #region Private Fields

        /// <summary>
        /// The work item controller for qualitative results, used to perform qualitative specific actions.
        /// </summary>
        private QualDetectionWorkItemController qualDetectionWorkItemController;

        /// <summary>
        /// Flag to indicate whether grid was initialized from user settings.
        /// </summary>
        private bool isGridInitializedFromSettings;
        #endregion

        /// <summary>
        /// Gets and sets the <see cref="WindowsProviderService"/>.
        /// </summary>
        /// <remarks>
        /// forwards the property to <see cref="ResultGridControl"/> control.
        /// </remarks>
        /// <seealso cref="ResultGridControl.WindowsProviderService"/>
        [ServiceDependency]
        public Telvimex.LC120.Infrastructure.Interface.Services.IWindowsProviderService WindowsProviderService
        {
            // Returns whatever service the grid control currently holds; this view keeps no copy
            // of its own.
            get
            {
                return grdResult.WindowsProviderService;
            }

            // The framework injects this as a service dependency, and it goes straight to the grid
            // control, which is the one that uses it.
            set 
            {
                grdResult.WindowsProviderService = value; 
            }
        }

        /// <summary>
        /// Gets and sets the <see cref="DirtyStateManager"/>.
        /// </summary>
        /// <remarks>
        /// forwards the property to <see cref="ResultGridView"/> control.
        /// </remarks>
        /// <seealso cref="ResultGridView.DirtyStateManager"/>
        [ServiceDependency]
        public Telvimex.LC120.Infrastructure.Interface.Services.IDirtyStateManager DirtyStateManager
        {
            get
            {
                // Reads from the grid view, not the grid control, unlike the other forwarded
                // services.
                return resultGridView1.DirtyStateManager;
            }

            set
            {
                // The dirty-state manager is set on the grid view, so the view can report its
                // changes through it.
                resultGridView1.DirtyStateManager = value;
            }
        }

        /// <summary>
        /// Gets and sets the <see cref="ShellExtensionService"/>.
        /// </summary>
        /// <remarks>
        /// forwards the property to <see cref="ResultGridControl"/> control.
        /// </remarks>
        /// <seealso cref="ResultGridControl.ShellExtensionService"/>
        [ServiceDependency]
        public Telvimex.LC120.Infrastructure.Interface.Services.IShellExtensionService ShellExtensionService
        {
            get
            {
                // Reads through to the grid control's current value.
                return grdResult.ShellExtensionService;
            }

            set 
            {
                // The framework injects this; the view only passes it on to the grid control.
                grdResult.ShellExtensionService = value; 
            }
        }

        /// <summary>
        /// Gets and sets the <see cref="ShellInformationProviderService"/>.
        /// </summary>
        /// <remarks>
        /// forwards the property to <see cref="ResultGridControl"/> control.
        /// </remarks>
        /// <seealso cref="ResultGridControl.ShellInformationProviderService"/>
        [ServiceDependency]
        public Telvimex.LC120.Infrastructure.Interface.Services.IShellInformationProviderService ShellInformationProviderService
        {
            get
            {
                // Reads through to the grid control's current value.
                return grdResult.ShellInformationProviderService;
            }

            set 
            {
                // The framework injects this; the view only passes it on to the grid control.
                grdResult.ShellInformationProviderService = value; 
            }
        }

        /// <summary>
        /// Constructor of class <see cref="ResultTableView"/>.
        /// </summary>
        public ResultTableView()
        {
            InitializeComponent();
            // Double buffering with full user painting reduces flicker when the grid repaints
            // large row sets.
            SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);

            UpdateStyles();

            // Each name here must exist in the view's column collection; otherwise the lookup
            // returns no column and this line throws. Visible is cleared first and VisibleIndex is
            // set afterwards. In XtraGrid, a non-negative VisibleIndex shows the column at that
            // position, so the columns end up in the fixed order 4 to 18. Reversing the two
            // assignments would hide the column again.
            resultGridView1.Columns["GeneTypeDescription"].Visible = false;
            resultGridView1.Columns["GeneTypeDescription"].VisibleIndex = 4;

            resultGridView1.Columns["Cq"].Visible = false;
            resultGridView1.Columns["Cq"].VisibleIndex = 5;

            resultGridView1.Columns["Call"].Visible = false;
            resultGridView1.Columns["Call"].VisibleIndex = 6;

            resultGridView1.Columns["CombinedResult"].Visible = false;
            resultGridView1.Columns["CombinedResult"].VisibleIndex = 7;

            resultGridView1.Columns["Failure"].Visible = false;
            resultGridView1.Columns["Failure"].VisibleIndex = 8;

            resultGridView1.Columns["Excluded"].Visible = false;
            resultGridView1.Columns["Excluded"].VisibleIndex = 9;

            resultGridView1.Columns["SampleType"].Visible = false;
            resultGridView1.Columns["SampleType"].VisibleIndex = 10;

            resultGridView1.Columns["Replicate"].Visible = false;
            resultGridView1.Columns["Replicate"].VisibleIndex = 11;

            resultGridView1.Columns["Dye"].Visible = false;
            resultGridView1.Columns["Dye"].VisibleIndex = 12;

            resultGridView1.Columns["EditedCall"].Visible = false;
            resultGridView1.Columns["EditedCall"].VisibleIndex = 13;

            resultGridView1.Columns["Slope"].Visible = false;
            resultGridView1.Columns["Slope"].VisibleIndex = 14;

            resultGridView1.Columns["EPF"].Visible = false;
            resultGridView1.Columns["EPF"].VisibleIndex = 15;

            resultGridView1.Columns["Notes"].Visible = false;
            resultGridView1.Columns["Notes"].VisibleIndex = 16;

            resultGridView1.Columns["PreparationNote"].Visible = false;
            resultGridView1.Columns["PreparationNote"].VisibleIndex = 17;

            resultGridView1.Columns["Number"].Visible = false;
            resultGridView1.Columns["Number"].VisibleIndex = 18;
            
        }

        /// <summary>
        /// Saved user settings, if any, must already have been applied through
        /// InitializeFromUserSettings before this runs; otherwise the best fit below overwrites
        /// them.
        /// </summary>
        protected override void OnLoad(System.EventArgs e)
        {
            // The presenter binds the data before base.OnLoad raises Load, so handlers and the
            // best fit below see populated rows.
            _presenter.OnViewReady();

            base.OnLoad(e);

            // only need to fully auto-size if we did not provide any grid settings to start with:
            if (!isGridInitializedFromSettings)
            {
                ((GridView)grdResult.MainView).BestFitColumns();
            }
        }

        #region GUI event handlers

        #region XtraForm event handlers

        #region ToolTipController event handler

        /// <summary>
        /// Event handler to trigger a new row filter for the <see cref="QualDetectionDataSource"/> elements.
        /// </summary>
        /// <param name="sender">The event sender.</param>
        /// <param name="e">The event args.</param>
        private void AllDataGridViewCustomRowFilter(object sender, RowFilterEventArgs e)
        {
            // The row is looked up by its list-source index, because the filter runs for every
            // source row, hidden or not.
            QualDetectionDataSource item = resultGridView1.DataController.GetListSourceRow(e.ListSourceRow) as QualDetectionDataSource;
            if (item != null && item.RemovedBySettings)
            {
                // Rows flagged RemovedBySettings are always hidden, whatever the active filter
                // says.
                e.Handled = true;
                e.Visible = false;
            }
            else
            {
                // Leaving Handled false lets the grid's own filter decide whether the row is
                // visible.
                e.Handled = false;
            }
        }

        /// <summary>
        /// Event handler responsible for showing tool tips for cells that contain additional information.
        /// </summary>
        /// <param name="sender">The event sender.</param>
        /// <param name="e">The event args.</param>
        private void ToolTipControllerGetActiveObjectInfo(object sender, ToolTipControllerGetActiveObjectInfoEventArgs e)
        {
            // When the pointer is not over a cell, hit.Column can be null. The InRowCell check
            // runs first and keeps Equals from being called on it.
            GridHitInfo hit = resultGridView1.CalcHitInfo(e.ControlMousePosition);
            if (hit.InRowCell && hit.Column.Equals(colFailure))
            {
                // Row handles follow the current sort and filter, so the handle is mapped back to
                // the data-source index. For example, visible row 0 may be source row 7.
                int index = resultGridView1.GetDataSourceRowIndex(hit.RowHandle);
                // The cast assumes the bound source is the BindingList passed to SetDataSource.
                BindingList<QualDetectionDataSource> dataSource = (BindingList<QualDetectionDataSource>)resultGridView1.DataSource;
                // The cell shows the Failure text, while the tooltip shows FailureFull.
                e.Info = new ToolTipControlInfo(resultGridView1, dataSource[index].FailureFull, string.Empty, false, ToolTipIconType.WindLogo);
            }
        }

        #endregion

        #endregion

        #endregion

        #region Implementation of IResultTableView

        /// <summary>
        /// Gets and Sets the work item controller for qualitative results, used to perform qualitative specific actions.
        /// </summary>
        public QualDetectionWorkItemController QualDetectionWorkItemController
        {
            get
            {
                return qualDetectionWorkItemController;
            }

            set
            {
                // A null value is ignored, so the earlier controller stays in place on both the
                // grid and this view.
                if (value != null)
                {
                    // The grid control gets the controller too, so it can carry out controller
                    // actions on the data.
                    grdResult.AnalyticalViewsControllerBase = value;
                    qualDetectionWorkItemController = value;
                }
            }
        }

        /// <summary>
        /// Handles the LosingFocus events.
        /// </summary>
        public void HandleLosingFocus()
        {
            // Closes the column customization window when the analysis loses focus, so the window
            // does not float over other views.
            resultGridView1.HideCustomization();
        }

        /// <summary>
        /// Selects/highlights the series reference by <paramref name="graphIds"/>
        /// </summary>
        /// <param name="graphIds">The series ids.</param>
        public void SelectSeries(IEnumerable<Guid> graphIds)
        {
            grdResult.SelectSeries(graphIds);
        }

        /// <summary>
        /// Performs the binding of the <paramref name="data"/> to the <see cref="ResultGridControl"/>.
        /// </summary>
        /// <param name="data">The data to bind.</param>
        public void SetDataSource(BindingList<QualDetectionDataSource> data, IEnumerable<string> dyeOrderDefinition)
        {
            // The dye order is set before the data so the grid can apply it when the rows arrive.
            grdResult.DyeOrderDefinition = dyeOrderDefinition;
            grdResult.DataSource = data;
        }
        #endregion

        #region Implementation of IUserSettingsSupport

        /// <summary>
        /// Retrieves settings from grid control view (layout).
        /// </summary>
        /// <returns>
        /// Returns user settings specific derivation of a <see cref="ViewUserSettingsBase"/> class object.
        /// </returns>
        public ViewUserSettingsBase GetUserSettings()
        {
            return resultGridView1.GetUserSettings();
        }

        /// <summary>
        /// Configures grid view layout from stored settings. 
        /// </summary>
        /// <param name="viewUserSettings">
        /// A user settings specific derivation of a <see cref="ViewUserSettingsBase"/> class object.
        /// </param>
        public void InitializeFromUserSettings(ViewUserSettingsBase viewUserSettings)
        {
            ResultViewUserSettings resultViewUserSettings = viewUserSettings as ResultViewUserSettings;
            if (resultViewUserSettings != null)
            {
                // Only ResultViewUserSettings are applied. Any other type, including null, is
                // ignored, and the flag stays false so OnLoad auto-sizes the columns.
                resultGridView1.LoadUserSettings(resultViewUserSettings.ResultGridUserSettings);
                // Tells OnLoad to skip BestFitColumns, which would otherwise replace the restored
                // widths.
                isGridInitializedFromSettings = true;
            }
        }

        #endregion

        #region Dispose

        /// <summary>
        /// Gets and sets the presenter for the view.
        /// </summary>
        /// <returns>The presenter for the view.</returns>
        [CreateNew]
        public ResultTableViewPresenter Presenter
        {
            get
            {
                return _presenter;
            }

            set
            {
                // A null value is ignored. Setting View gives the presenter its back-reference to
                // this view.
                if (value != null)
                {
                    _presenter = value;
                    _presenter.View = this;
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (_presenter != null)
                {
                    // The view owns the presenter it was given, so the presenter is disposed with
                    // the view.
                    _presenter.Dispose();
                }

                if (components != null)
                {
                    components.Dispose();
                }
            }

            base.Dispose(disposing);
        }

        /// <summary>
        ///   The presenter of this view.
        /// </summary>
        private ResultTableViewPresenter _presenter;

        #endregion

    }
}
