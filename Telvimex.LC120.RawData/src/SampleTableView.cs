/*
 * Shows the raw data sources as a grid of per-sample rows. The grid's services are injected
 * through ServiceDependency properties that pass straight through to the grid control or its view.
 * The presenter arrives through the CreateNew setter, which links it back to this view; OnLoad
 * then calls its OnViewReady before the base load. If InitializeFromUserSettings has restored a
 * saved grid layout before loading, OnLoad keeps it; otherwise it best-fits the columns.
 * GetUserSettings and InitializeFromUserSettings carry the grid layout through the layout manager,
 * and Dispose releases the presenter along with the designer components.
 */
#region Using Directives
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Columns;
using Telvimex.LC120.Infrastructure.Common.Controls.Grids;
using Telvimex.LC120.Infrastructure.Common.Controls.Grids.ResultGridBase;
using Telvimex.LC120.Infrastructure.Interface;
using Telvimex.LC120.Infrastructure.Interface.Services;
using DevExpress.XtraGrid.Views.Grid;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.ObjectBuilder;
using Telvimex.LC120.Infrastructure.Common.Controls.LayoutView.Settings;
using Telvimex.LC120.Infrastructure.Interface.BusinessEntities;
#endregion
namespace Telvimex.LC120.RawData
{
    /// <summary>
    /// A view of sample table results. The predicate should realize a filter
    /// for the raw data sources.
    /// </summary>
    [SmartPart]
    public class SampleTableView : XtraUserControl, ISampleTableView, IUserSettingsSupport
    {
        #region Constants and Fields
        /// <summary>
        /// The presenter for this view.
        /// </summary>
        private SampleTableViewPresenter _presenter;
        /// <summary>
        /// If this is true, the grid has been initialized by settings.
        /// </summary>
        private bool isGridInitializedFromSettings;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private IContainer components;
        /// <summary>
        /// Designer-created grid control, its main view and three extra columns added to that view.
        /// </summary>
        private ResultGridControl grdSampleTable;
        private ResultGridView resultGridView1;
        private GridColumn masterReplicateGridColumn;
        private GridColumn conditionNameGridColumn;
        private GridColumn standardGridColumn;
        #endregion
        /// <summary>
        /// Constructor.
        /// </summary>
        public SampleTableView()
        {
            // The designer setup must run first, because the name-based column lookups below
            // expect the grid's columns to exist.
            InitializeComponent();
            // The Excluded column is removed entirely when present; if it is absent, nothing
            // changes.
            var columnInvisible = resultGridView1.Columns.ColumnByFieldName("Excluded");
            if (columnInvisible != null)
            {
                resultGridView1.Columns.Remove(columnInvisible);
            }
            // these columns are normally hidden, but become visible on demand
            resultGridView1.Columns["SampleType"].Visible = false;
            // A non-negative visible index would show the column again, so each keeps -1.
            resultGridView1.Columns["SampleType"].VisibleIndex = -1;
            // The same hiding is applied to the remaining on-demand columns; Concentration and
            // Replicate are also the fields bound by standardGridColumn and
            // masterReplicateGridColumn.
            resultGridView1.Columns["Concentration"].Visible = false;
            resultGridView1.Columns["Concentration"].VisibleIndex = -1;
            resultGridView1.Columns["Dye"].Visible = false;
            resultGridView1.Columns["Dye"].VisibleIndex = -1;
            resultGridView1.Columns["Replicate"].Visible = false;
            resultGridView1.Columns["Replicate"].VisibleIndex = -1;
            resultGridView1.Columns["Notes"].Visible = false;
            resultGridView1.Columns["Notes"].VisibleIndex = -1;
            resultGridView1.Columns["PreparationNote"].Visible = false;
            resultGridView1.Columns["PreparationNote"].VisibleIndex = -1;
            resultGridView1.Columns["Number"].Visible = false;
            resultGridView1.Columns["Number"].VisibleIndex = -1;
        }
        #region Properties
        /// <summary>
        /// The WindowsProviderService which is used by the quantification results grid.
        /// </summary>
        [ServiceDependency]
        public IWindowsProviderService WindowsProviderService
        {
            get
            {
                // No field of its own is kept; the service lives on the grid control.
                return grdSampleTable.WindowsProviderService;
            }
            set
            {
                grdSampleTable.WindowsProviderService = value;
            }
        }
        /// <summary>
        /// Dirty state manager.
        /// </summary>
        [ServiceDependency]
        public IDirtyStateManager DirtyStateManager
        {
            get
            {
                // Unlike the other services, the dirty state manager is held by the grid view, not
                // by the grid control.
                return resultGridView1.DirtyStateManager;
            }
            set
            {
                resultGridView1.DirtyStateManager = value;
            }
        }
        /// <summary>
        /// Sets the shell extension provider service.
        /// </summary>
        [ServiceDependency]
        public IShellExtensionService ShellExtensionService
        {
            get
            {
                return grdSampleTable.ShellExtensionService;
            }
            set
            {
                grdSampleTable.ShellExtensionService = value;
            }
        }
        /// <summary>
        /// Gets or sets the shell information provider.
        /// </summary>
        [ServiceDependency]
        public IShellInformationProviderService ShellInformationProviderService
        {
            get
            {
                return grdSampleTable.ShellInformationProviderService;
            }
            set
            {
                grdSampleTable.ShellInformationProviderService = value;
            }
        }
        /// <summary>
        /// Gets or sets the analytical views controller.
        /// </summary>
        /// <value>
        /// The analytical views controller.
        /// </value>
        public AnalyticalViewsControllerBase AnalyticalViewsControllerBase
        {
            get
            {
                return grdSampleTable.AnalyticalViewsControllerBase;
            }
            set
            {
                // A null value is ignored, so a controller set earlier stays in place.
                if (value != null)
                {
                    grdSampleTable.AnalyticalViewsControllerBase = value;
                }
            }
        }
        #endregion
        #region Methods
        /// <summary>
        /// Handles the losing focus.
        /// </summary>
        public void HandleLosingFocus()
        {
            // Closes the grid's column customization window so it does not stay open after focus
            // moves away.
            resultGridView1.HideCustomization();
        }
        /// <summary>
        /// Selects the series.
        /// </summary>
        /// <param name="graphIds">
        /// A list of graph ids.
        /// </param>
        public void SelectSeries(IEnumerable<Guid> graphIds)
        {
            // The graph ids are passed unchanged to the grid, which does the row selection.
            grdSampleTable.SelectSeries(graphIds);
        }
        /// <summary>
        /// Sets the data source.
        /// </summary>
        /// <param name="dataSource">
        /// The data source.
        /// </param>
        /// <param name="dyeOrderDefinition">The DyeOrderDefinition</param>
        public void SetDataSource(BindingList<RawDataSource> dataSource, IEnumerable<string> dyeOrderDefinition)
        {
            // The dye order is assigned before the data source, so it is already set when the rows
            // are bound.
            grdSampleTable.DyeOrderDefinition = dyeOrderDefinition;
            grdSampleTable.DataSource = dataSource;
        }
        #endregion
        #region IUserSettingsSupport Members
        /// <summary>
        /// Gets the user settings.
        /// </summary>
        /// <returns>The user settings as default user settings.</returns>
        public ViewUserSettingsBase GetUserSettings()
        {
            // The grid view's own layout settings are returned as this view's settings.
            return resultGridView1.GetUserSettings();
        }
        /// <summary>
        /// Initializes the grid from user settings.
        /// </summary>
        /// <param name="viewUserSettings">
        /// The view user settings.
        /// </param>
        public void InitializeFromUserSettings(ViewUserSettingsBase viewUserSettings)
        {
            var gridUserSettings = viewUserSettings as GridUserSettings;
            // Settings of any other type are ignored, and the flag stays false, so OnLoad still
            // best-fits the columns.
            if (gridUserSettings != null)
            {
                resultGridView1.LoadUserSettings(gridUserSettings);
                isGridInitializedFromSettings = true;
            }
        }
        #endregion
        protected override void OnLoad(EventArgs e)
        {
            // The presenter must already have been injected, since OnViewReady is called on it
            // before the base load runs.
            _presenter.OnViewReady();
            base.OnLoad(e);
            // Best fit runs only when no saved layout was loaded, so restored column widths are
            // not overwritten.
            if (!isGridInitializedFromSettings)
            {
                ((GridView)grdSampleTable.MainView).BestFitColumns();
            }
        }
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The presenter is disposed together with the view.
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
        /// <summary>
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(SampleTableView));
            this.grdSampleTable = new ResultGridControl();
            this.resultGridView1 = new ResultGridView();
            this.standardGridColumn = new GridColumn();
            this.masterReplicateGridColumn = new GridColumn();
            this.conditionNameGridColumn = new GridColumn();
            ((ISupportInitialize)(this.grdSampleTable)).BeginInit();
            ((ISupportInitialize)(this.resultGridView1)).BeginInit();
            this.SuspendLayout();
            //
            // grdSampleTable
            //
            this.grdSampleTable.AnalyticalViewsControllerBase = null;
            resources.ApplyResources(this.grdSampleTable, "grdSampleTable");
            this.grdSampleTable.LookAndFeel.SkinName = "CUI 30";
            this.grdSampleTable.LookAndFeel.UseDefaultLookAndFeel = false;
            this.grdSampleTable.MainView = this.resultGridView1;
            this.grdSampleTable.Name = "grdSampleTable";
            this.grdSampleTable.ShellExtensionService = null;
            this.grdSampleTable.ShellInformationProviderService = null;
            this.grdSampleTable.ShowOnlyPredefinedDetails = true;
            this.grdSampleTable.Tag = "Raw Data";
            this.grdSampleTable.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.resultGridView1});
            this.grdSampleTable.WindowsProviderService = null;
            //
            // resultGridView1
            //
            this.resultGridView1.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.resultGridView1.Columns.AddRange(new GridColumn[] {
            this.standardGridColumn,
            this.masterReplicateGridColumn,
            this.conditionNameGridColumn});
            this.resultGridView1.DirtyStateManager = null;
            this.resultGridView1.DyeOrderDefinition = ((IEnumerable<string>)(resources.GetObject("resultGridView1.DyeOrderDefinition")));
            this.resultGridView1.GridControl = this.grdSampleTable;
            this.resultGridView1.Name = "resultGridView1";
            this.resultGridView1.NotifyGridLayoutChanged = false;
            this.resultGridView1.OptionsBehavior.EditorShowMode = DevExpress.Utils.EditorShowMode.MouseDown;
            this.resultGridView1.OptionsSelection.EnableAppearanceFocusedRow = false;
            this.resultGridView1.OptionsSelection.MultiSelect = true;
            this.resultGridView1.OptionsView.EnableAppearanceEvenRow = true;
            this.resultGridView1.OptionsView.ShowGroupPanel = false;
            //
            // standardGridColumn
            //
            resources.ApplyResources(this.standardGridColumn, "standardGridColumn");
            this.standardGridColumn.DisplayFormat.FormatString = "0.000E+0";
            this.standardGridColumn.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.standardGridColumn.FieldName = "Concentration";
            this.standardGridColumn.Name = "standardGridColumn";
            this.standardGridColumn.OptionsColumn.AllowEdit = false;
            this.standardGridColumn.OptionsColumn.AllowFocus = false;
            //
            // masterReplicateGridColumn
            //
            resources.ApplyResources(this.masterReplicateGridColumn, "masterReplicateGridColumn");
            this.masterReplicateGridColumn.FieldName = "Replicate";
            this.masterReplicateGridColumn.Name = "masterReplicateGridColumn";
            this.masterReplicateGridColumn.OptionsColumn.AllowEdit = false;
            this.masterReplicateGridColumn.OptionsColumn.AllowFocus = false;
            this.masterReplicateGridColumn.SortMode = DevExpress.XtraGrid.ColumnSortMode.Custom;
            //
            // conditionNameGridColumn
            //
            resources.ApplyResources(this.conditionNameGridColumn, "conditionNameGridColumn");
            this.conditionNameGridColumn.FieldName = "ConditionName";
            this.conditionNameGridColumn.Name = "conditionNameGridColumn";
            this.conditionNameGridColumn.OptionsColumn.AllowEdit = false;
            this.conditionNameGridColumn.OptionsColumn.AllowFocus = false;
            //
            // SampleTableView
            //
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.grdSampleTable);
            this.Name = "SampleTableView";
            ((ISupportInitialize)(this.grdSampleTable)).EndInit();
            ((ISupportInitialize)(this.resultGridView1)).EndInit();
            this.ResumeLayout(false);
        }
        #region SmartPart constructor - do not modify
        /// <summary>
        /// The SmartPart presenter.
        /// </summary>
        [CreateNew]
        public SampleTableViewPresenter Presenter
        {
            set
            {
                // A null presenter is ignored; a real one receives this view as its View before
                // any lifecycle call.
                if (value != null)
                {
                    _presenter = value;
                    _presenter.View = this;
                }
            }
            get { return _presenter; }
        }
        #endregion
    }
}
