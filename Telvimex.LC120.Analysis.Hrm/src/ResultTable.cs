/*
 * Hosts a DevExpress result grid that lists HRM data sources, one per row, and lets the user
 * regroup rows through a lookup editor in the Group column and add or remove positions from the
 * context menu. User actions are forwarded to ResultTablePresenter, which gets a back reference
 * through its View property. The injected services are stored on the grid control or grid view,
 * not in this class. SetDataSource must run before the grid filters rows, because the row filter
 * and the failure tooltip read the bound list. A saved layout applied through
 * InitializeFromUserSettings before OnLoad stops the automatic column best fit.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.ObjectBuilder;
using Telvimex.LC120.Analysis.Hrm.Controls;
using Telvimex.LC120.Analysis.Hrm.DataModel;
using Telvimex.LC120.Analysis.Hrm.Views.ResultTable;
using Telvimex.LC120.Infrastructure.Common.Controls.Grids;
using Telvimex.LC120.Infrastructure.Common.Controls.Grids.ResultGridBase;
using Telvimex.LC120.Infrastructure.Common.Controls.LayoutView.Settings;
using Telvimex.LC120.Infrastructure.Interface.BusinessEntities;
using Telvimex.LC120.Infrastructure.Interface.Services;
using System;

namespace Telvimex.LC120.Analysis.Hrm
{
	[SmartPart]
	public class ResultTable : XtraUserControl, IResultTable, IUserSettingsSupport
	{
		/// <summary>
		/// Hrm work item controller
		/// </summary>
		private HrmWorkItemController hrmWorkItemController;

		/// <summary>
		/// DataSources binding list that is bound to the grid
		/// </summary>
		private BindingList<HrmDataSource> dataSources;

		/// <summary>
		/// Indicates wether the grid was already initialized from user settings
		/// </summary>
		private bool isGridInitializedFromSettings;

		/// <summary>
		/// Presenter of this view
		/// </summary>
		private ResultTablePresenter _presenter;

		#region GUI

		/// <summary>
		/// Both items are rebuilt on every ContextMenuCreating, and ContextMenuShowing uses
		/// addButtonItem, so it relies on menu creation having run first.
		/// </summary>
		private BarButtonItem removeButtonItem;
		private BarButtonItem addButtonItem;

		private IContainer components;
		private HrmResultGridControl resultGridControl;
		private ResultGridView resultGridView;
		private ToolTipController toolTipController;
		private GridColumn failureGridColumn;
		private GridColumn groupGridColumn;
		private RepositoryItemGroupLookUpEdit repositoryItemGroupLookUpEdit;
		private BindingSource hrmGroupBindingSource;

		#endregion GUI

		#region Service
		/// <summary>
		/// Windows provider service from ResultGridControl
		/// </summary>
		[ServiceDependency]
		public IWindowsProviderService WindowsProviderService
		{
			// There is no backing field: the value lives on the grid control, so the injected
			// service configures the grid directly. The other three services follow the same
			// pattern, with DirtyStateManager stored on the grid view.
			get
			{
				return resultGridControl.WindowsProviderService;
			}
			set
			{
				resultGridControl.WindowsProviderService = value;
			}
		}
		/// <summary>
		/// DirtyStateManager from ResultGridView
		/// </summary>
		[ServiceDependency]
		public IDirtyStateManager DirtyStateManager
		{
			get
			{
				return resultGridView.DirtyStateManager;
			}
			set
			{
				resultGridView.DirtyStateManager = value;
			}
		}

		/// <summary>
		/// Shell extension service from ResultGridControl
		/// </summary>
		[ServiceDependency]
		public IShellExtensionService ShellExtensionService
		{
			get
			{
				return resultGridControl.ShellExtensionService;
			}
			set
			{
				resultGridControl.ShellExtensionService = value;
			}
		}
		/// <summary>
		/// ShellInformationProviderService from ResultGridControl
		/// </summary>
		[ServiceDependency]
		public IShellInformationProviderService ShellInformationProviderService
		{
			get
			{
				return resultGridControl.ShellInformationProviderService;
			}
			set
			{
				resultGridControl.ShellInformationProviderService = value;
			}
		}
		#endregion
		#region IResultTable implementation

		public bool GroupEditingEnabled
		{
			get { return groupGridColumn.OptionsColumn.AllowEdit; }
			set
			{
				// Layout-change notification is switched off while the edit flag changes. The
				// finally block sets it back to true even if the assignment throws, and it is set
				// to true rather than to its earlier value.
				resultGridView.NotifyGridLayoutChanged = false;
				try
				{
					groupGridColumn.OptionsColumn.AllowEdit = value;
				}
				finally
				{
					resultGridView.NotifyGridLayoutChanged = true;
				}
			}
		}

		#endregion

		/// <summary>
		/// Initializes a new instance of the ResultTable control
		/// </summary>
		public ResultTable()
		{
			// Creates the grid, the Failure and Group columns and the group lookup before the
			// column setup below touches them.
			InitializeComponent();

			//Avoid flickering in the GUI.
			//DevExpress.XtraGrid.GridControl has 2 own instances of DevExpress.XtraGrid.Views.Grid.GridView in itself:
			//GridView, LayoutView.Setting those styles to ControlStyles.UserPaint,
			//ControlStyles.AllPaintingInWmPaint and ControlStyles.DoubleBuffer will avoid flickering isssues.
			SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
			// Applies the style flags set just above to the control.
			UpdateStyles();

			//Visibility of the columns
			resultGridView.Columns["SampleType"].Visible = false;
			// Each column from Color through Number is hidden and given a VisibleIndex from 0 to
			// 10, which fixes its place in the column order. Every name used here must already
			// exist in the view's column collection.
			resultGridView.Columns["Color"].Visible = false;
			resultGridView.Columns["Color"].VisibleIndex = 0;
			resultGridView.Columns["Position"].Visible = false;
			resultGridView.Columns["Position"].VisibleIndex = 1;
			resultGridView.Columns["SampleName"].Visible = false;
			resultGridView.Columns["SampleName"].VisibleIndex = 2;
			resultGridView.Columns["GeneName"].Visible = false;
			resultGridView.Columns["GeneName"].VisibleIndex = 3;
			resultGridView.Columns["Group"].Visible = false;
			resultGridView.Columns["Group"].VisibleIndex = 4;
			resultGridView.Columns["Excluded"].Visible = false;
			resultGridView.Columns["Excluded"].VisibleIndex = 5;
			resultGridView.Columns["Failure"].Visible = false;
			resultGridView.Columns["Failure"].VisibleIndex = 6;
			resultGridView.Columns["Notes"].Visible = false;
			resultGridView.Columns["Notes"].VisibleIndex = 7;
			resultGridView.Columns["PreparationNote"].Visible = false;
			resultGridView.Columns["PreparationNote"].VisibleIndex = 8;
			resultGridView.Columns["Dye"].Visible = false;
			resultGridView.Columns["Dye"].VisibleIndex = 9;
			resultGridView.Columns["Number"].Visible = false;
			resultGridView.Columns["Number"].VisibleIndex = 10;

			// Excluded is dropped after being ordered. Failure is also dropped when the
			// CalibratorEnabled setting is off, and then the failure tooltip handler never finds
			// its column under the mouse.
			resultGridView.Columns.Remove(resultGridView.Columns["Excluded"]);

			if (!Properties.Settings.Default.CalibratorEnabled)
				resultGridView.Columns.Remove(resultGridView.Columns["Failure"]);
		}

		#region UserControl events

		protected override void OnLoad(EventArgs e)
		{
			// The presenter is told the view is ready before base.OnLoad raises Load. Columns are
			// best-fitted afterwards only when no saved layout was applied, so saved widths are
			// kept.
			Presenter.OnViewReady();

			base.OnLoad(e);

			if (!isGridInitializedFromSettings)
			{
				((GridView)resultGridControl.MainView).BestFitColumns();
			}
		}

		#endregion

		#region Properties

		/// <summary>
		/// Presenter of this view
		/// </summary>
		[CreateNew]
		public ResultTablePresenter Presenter
		{
			get { return _presenter; }
			set
			{
				// A null value is ignored and the current presenter stays; otherwise the new
				// presenter gets a back reference to this view.
				if (null != value)
				{
					_presenter = value;
					_presenter.View = this;
				}
			}
		}

		/// <inheritdoc />
		public HrmWorkItemController HrmWorkItemController
		{
			get { return hrmWorkItemController; }
			set
			{
				if (null != value)
				{
					// The controller is shared with the grid control. Null is ignored and leaves
					// both unchanged.
					resultGridControl.AnalyticalViewsControllerBase = value;
					hrmWorkItemController = value;
				}
			}
		}

		/// <inheritdoc />
		public IEnumerable<HrmDataSource> SelectedDataSources
		{
			// OfType keeps only HrmDataSource rows, and ToArray takes a snapshot, so a later
			// change of selection does not alter the result.
			get { return resultGridControl.GetSelectedRows().OfType<HrmDataSource>().ToArray(); }
		}

		#endregion Properties

		#region Public methods

		/// <summary>
		/// Hides the column customization form of the grid
		/// </summary>
		public void HandleLosingFocus()
		{
			resultGridView.HideCustomization();
		}

		/// <inheritdoc />
		public void SetDataSource(BindingList<HrmDataSource> data, BindingList<HrmGroup> groups, IEnumerable<string> dyeOrderDefinition)
		{
			// The list is kept in dataSources because the row filter indexes it by list source
			// row. The groups reach the Group lookup through hrmGroupBindingSource.
			resultGridControl.DyeOrderDefinition = dyeOrderDefinition;
			dataSources = data;
			resultGridControl.DataSource = dataSources;
			hrmGroupBindingSource.DataSource = groups;
		}

		/// <inheritdoc />
		public void SelectUnselectedRow()
		{
			// Adds one unselected row to the current selection, since SelectRow keeps the rows
			// already selected. With 10 rows and {2,3,5} selected it picks 4, the first gap; with
			// {2,3} it picks 4, the row after the block; with {8,9} it picks 7, the row before the
			// block.
			var selectedRows = resultGridView.GetSelectedRows();

			// With nothing selected the method does nothing.
			if (selectedRows.Any())
			{
				// When every row is already selected there is no unselected row to pick, so the
				// selection is cleared instead.
				if (selectedRows.Count() == resultGridView.RowCount)
				{
					resultGridView.ClearSelection();
				}
				else
				{
					// -1 marks that no gap has been found yet.
					int newFocusedRowHandle = -1;

					int minSelectedRowHandle = selectedRows.Min();
					int maxSelectedRowHandle = selectedRows.Max();

					for (int currentRowHandle = minSelectedRowHandle; currentRowHandle <= maxSelectedRowHandle; currentRowHandle++)
					{
						if (!selectedRows.Contains(currentRowHandle))
						{
							newFocusedRowHandle = currentRowHandle;
							break;
						}
					}

					// No gap means the selected rows form one block, so the row just after it is
					// used, or the row just before it when the block ends at the last row.
					if (newFocusedRowHandle == -1)
					{
						int rowHandleAfterLastSelectedRowHandle = maxSelectedRowHandle + 1;
						if (rowHandleAfterLastSelectedRowHandle < resultGridView.RowCount)
						{
							newFocusedRowHandle = rowHandleAfterLastSelectedRowHandle;
						}
						else
						{
							newFocusedRowHandle = minSelectedRowHandle - 1;
						}
					}

					resultGridView.SelectRow(newFocusedRowHandle);
					resultGridView.FocusedRowHandle = newFocusedRowHandle;
				}
			}
		}

		#endregion Public methods

		#region Event handlers

		/// <summary>
		/// Defines the tool tip for the failure column
		/// </summary>
		/// <param name="sender">Source of the event</param>
		/// <param name="e">Event arguments</param>
		private void ToolTipControllerGetActiveObjectInfo(object sender, ToolTipControllerGetActiveObjectInfoEventArgs e)
		{
			// Tooltips are built only for cells of the Failure column of the result grid; anywhere
			// else e.Info stays unset.
			if (e.SelectedControl is ResultGridControl)
			{
				var info = resultGridView.CalcHitInfo(e.ControlMousePosition);

				if (info.InRowCell && info.Column.Equals(failureGridColumn))
				{
					// The visual row handle is turned into an index in the bound list, because the
					// two can differ once the grid is sorted. The tooltip then shows that row's
					// FailureFull text, and the cast requires the grid's data source to be the
					// list passed to SetDataSource.
					int rowIndex = resultGridView.GetDataSourceRowIndex(info.RowHandle);
					e.Info = new ToolTipControlInfo(resultGridView, ((BindingList<HrmDataSource>)resultGridView.DataSource)[rowIndex].FailureFull, string.Empty, false, ToolTipIconType.WindLogo);
				}
			}
		}

		/// <summary>
		/// Occurs when the context menu should be created
		/// </summary>
		/// <param name="sender">Source of the event</param>
		/// <param name="e">Context menu contains all items</param>
		private void ContextMenuCreating(object sender, ContextMenuCreationEventArgs e)
		{
			removeButtonItem = new BarButtonItem();
			removeButtonItem.Caption = Telvimex.LC120.Analysis.Hrm.Properties.Resources.RemovePositionContextMenuCaption;
			// The new Ids continue after the highest Id among the existing links, so they do not
			// clash with them. Max needs at least one existing link, and Insert at index 2 needs
			// at least two.
			removeButtonItem.Id = e.ContextMenuLinks.Select(l => l.Item).Max(l => l.Id) + 1;
			removeButtonItem.Name = "removeButtonItem";
			removeButtonItem.ItemClick += OnRemoveButtonClick;

			addButtonItem = new BarButtonItem();
			addButtonItem.Caption = Telvimex.LC120.Analysis.Hrm.Properties.Resources.AddPositionContextMenuCaption;
			addButtonItem.Id = removeButtonItem.Id + 1;
			addButtonItem.Name = "addButtonItem";
			addButtonItem.ItemClick += OnAddButtonClick;

			// Remove starts a new separated group at position 2, and Add follows directly at
			// position 3.
			e.ContextMenuLinks.Insert(2, new LinkPersistInfo(removeButtonItem) { BeginGroup = true });
			e.ContextMenuLinks.Insert(3, new LinkPersistInfo(addButtonItem));
		}

		/// <summary>
		/// Occurs when the context menu for result grid should be shown
		/// </summary>
		/// <param name="sender">Source of the event</param>
		/// <param name="e">Context menu contains all items and allows to hide them</param>
		private void ContextMenuShowing(object sender, ContextMenuShowingEventArgs e)
		{
			// Add is re-enabled each time the menu opens, whatever the selection.
			addButtonItem.Enabled = true;
		}

		/// <summary>
		/// Filter all removed rows
		/// </summary>
		/// <param name="sender">Source of the event</param>
		/// <param name="e">Event arguments</param>
		private void GrdResult_CustomRowFilter(object sender, RowFilterEventArgs e)
		{
			// Rows flagged Removed are hidden while staying in the list. A null entry or any other
			// row falls back to the grid's default filtering.
			HrmDataSource dataSource = dataSources[e.ListSourceRow];
			if (null != dataSource && dataSource.Removed)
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
		/// Event handler for the position click in the data sources view
		/// </summary>
		/// <param name="sender">Event sender</param>
		/// <param name="itemClickEventArgs">Arguments for the click event</param>
		private void OnRemoveButtonClick(object sender, ItemClickEventArgs itemClickEventArgs)
		{
			Presenter.RemoveSelected();
		}
		/// <summary>
		/// Event handler for the position click into the data sources view
		/// </summary>
		/// <param name="sender">Event sender</param>
		/// <param name="itemClickEventArgs">Arguments for the click event</param>
		private void OnAddButtonClick(object sender, ItemClickEventArgs itemClickEventArgs)
		{
			Presenter.AddDataSources();
		}

		/// <summary>
		/// Handles the mouse down event for the grid. Selects the row item if the group edit control is clicked 
		/// but the row is not selected. This is a little hackish but neccessary because DevExpress does not provide
		/// a clean way to implement this.
		/// </summary>
		/// <param name="sender">Event sender</param>
		/// <param name="e">Arguments for the mouse down event</param>
		private void ResultGridViewMouseDown(object sender, MouseEventArgs e)
		{
			var view = sender as GridView;
			var hitInfo = view.CalcHitInfo(e.Location);
			// Only a plain click on a Group cell is taken over; with Shift or Ctrl held, the
			// grid's normal multi-selection handling runs.
			if (hitInfo.InRowCell && hitInfo.Column == groupGridColumn && (ModifierKeys & (Keys.Shift | Keys.Control)) == 0)
			{
				// Clicking an unselected row replaces the selection with that row, while clicking
				// inside an existing selection keeps it, so a group chosen next applies to all
				// selected rows.
				if (!view.IsRowSelected(hitInfo.RowHandle))
				{
					view.ClearSelection();
					view.SelectRow(hitInfo.RowHandle);
				}

				view.FocusedRowHandle = hitInfo.RowHandle;
				view.FocusedColumn = hitInfo.Column;
				view.ShowEditor();
				var edit = view.ActiveEditor;
				if (null != edit)
				{
					// The click is passed on to the opened editor, converting grid coordinates
					// through screen coordinates into the editor's own, so the same click acts on
					// the lookup. Marking it handled stops the grid from processing it again.
					edit.SendMouse(edit.PointToClient(view.GridControl.PointToScreen(e.Location)), e.Button);
					DXMouseEventArgs.GetMouseArgs(e).Handled = true;
				}
			}
		}

		/// <summary>
		/// Handle edit value changes of group look up control.
		/// </summary>
		/// <param name="sender">Event sender</param>
		/// <param name="e">Event arguments</param>
		private void RepositoryItemGroupLookUpEditEditValueChanging(object sender, ChangingEventArgs e)
		{
			// The editor is closed and the change cancelled, so the editor never writes the cell;
			// instead the presenter applies the chosen group to every selected row. A NewValue
			// that is not an HrmGroup would make the cast throw.
			resultGridView.CloseEditor();

			e.Cancel = true;

			Presenter.SetGroupForSelected((HrmGroup)e.NewValue);
		}

		private void RepositoryItemGroupLookUpEdit_AddGroupClick(object sender, EventArgs e)
		{
			// Closes the open lookup before the presenter assigns a new group to the selected
			// rows.
			resultGridView.CloseEditor();

			Presenter.AssignNewGroupForSelected();
		}

		#endregion Event handlers
		
		#region IUserSettingsSupport
		
		/// <summary>
		/// Gets the user settings.
		/// </summary>
		/// <returns>The user settings.</returns>
		public ViewUserSettingsBase GetUserSettings()
		{
			return resultGridView.GetUserSettings();
		}

		/// <summary>
		/// Initializes from user settings.
		/// </summary>
		/// <param name="viewUserSettings">The viewuser settings.</param>
		public void InitializeFromUserSettings(ViewUserSettingsBase viewUserSettings)
		{
			// Settings of any other type are ignored. The flag makes OnLoad skip the best fit, so
			// this must run before the control loads to have that effect.
			var settings = viewUserSettings as GridUserSettings;
			if (null != settings)
			{
				resultGridView.LoadUserSettings(settings);
				isGridInitializedFromSettings = true;
			}
		}
		#endregion
		#region Dispose resource

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Disposes the presenter and the designer container holding the binding source and
			// tooltip controller. The grid control is a child control and is disposed by
			// base.Dispose.
			if (disposing)
			{
				if (Presenter != null)
				{
					Presenter.Dispose();
				}

				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}
		#endregion

		#region Component Designer generated code

		/// <summary>
		/// Required method for Designer support
		/// </summary>
		private void InitializeComponent()
		{
			components = new Container();
			ComponentResourceManager resources = new ComponentResourceManager(typeof(ResultTable));
			resultGridControl = new HrmResultGridControl();
			resultGridView = new ResultGridView();
			failureGridColumn = new GridColumn();
			groupGridColumn = new GridColumn();
			repositoryItemGroupLookUpEdit = new RepositoryItemGroupLookUpEdit();
			hrmGroupBindingSource = new BindingSource(components);
			toolTipController = new ToolTipController(components);
			((ISupportInitialize)resultGridControl).BeginInit();
			((ISupportInitialize)resultGridView).BeginInit();
			((ISupportInitialize)repositoryItemGroupLookUpEdit).BeginInit();
			((ISupportInitialize)hrmGroupBindingSource).BeginInit();
			SuspendLayout();
			// 
			// resultGridControl
			// 
			resultGridControl.AnalyticalViewsControllerBase = null;
			resources.ApplyResources(resultGridControl, "resultGridControl");
			resultGridControl.EnableExcluding = false;
			resultGridControl.LookAndFeel.SkinName = "CUI 30";
			resultGridControl.LookAndFeel.UseDefaultLookAndFeel = false;
			resultGridControl.MainView = resultGridView;
			resultGridControl.Name = "resultGridControl";
			resultGridControl.RepositoryItems.AddRange(new RepositoryItem[] { repositoryItemGroupLookUpEdit });
			resultGridControl.ShellExtensionService = null;
			resultGridControl.ShellInformationProviderService = null;
			resultGridControl.ShowOnlyPredefinedDetails = true;
			resultGridControl.Tag = "High Resolution Melting";
			resultGridControl.ToolTipController = toolTipController;
			resultGridControl.ViewCollection.AddRange(new BaseView[] { resultGridView });
			resultGridControl.WindowsProviderService = null;
			resultGridControl.ContextMenuCreating += ContextMenuCreating;
			resultGridControl.ContextMenuShowing += ContextMenuShowing;
			// 
			// resultGridView
			// 
			resultGridView.BorderStyle = BorderStyles.NoBorder;
			resultGridView.Columns.AddRange(new GridColumn[] { failureGridColumn, groupGridColumn });
			resultGridView.DirtyStateManager = null;
			resultGridView.DyeOrderDefinition = (IEnumerable<string>)resources.GetObject("resultGridView.DyeOrderDefinition");
			resultGridView.GridControl = resultGridControl;
			resultGridView.Name = "resultGridView";
			resultGridView.NotifyGridLayoutChanged = false;
			resultGridView.OptionsBehavior.EditorShowMode = EditorShowMode.MouseDown;
			resultGridView.OptionsSelection.EnableAppearanceFocusedRow = false;
			resultGridView.OptionsSelection.MultiSelect = true;
			resultGridView.OptionsView.ColumnAutoWidth = false;
			resultGridView.OptionsView.EnableAppearanceEvenRow = true;
			resultGridView.OptionsView.ShowGroupPanel = false;
			resultGridView.CustomRowFilter += GrdResult_CustomRowFilter;
			resultGridView.MouseDown += ResultGridViewMouseDown;
			// 
			// failureGridColumn
			// 
			resources.ApplyResources(failureGridColumn, "failureGridColumn");
			failureGridColumn.FieldName = "Failure";
			failureGridColumn.Name = "failureGridColumn";
			failureGridColumn.OptionsColumn.AllowEdit = false;
			failureGridColumn.OptionsColumn.AllowFocus = false;
			// 
			// groupGridColumn
			// 
			resources.ApplyResources(groupGridColumn, "groupGridColumn");
			groupGridColumn.ColumnEdit = repositoryItemGroupLookUpEdit;
			groupGridColumn.FieldName = "Group";
			groupGridColumn.FilterMode = ColumnFilterMode.DisplayText;
			groupGridColumn.Name = "groupGridColumn";
			groupGridColumn.OptionsColumn.AllowSort = DefaultBoolean.True;
			// 
			// repositoryItemGroupLookUpEdit
			// 
			resources.ApplyResources(repositoryItemGroupLookUpEdit, "repositoryItemGroupLookUpEdit");
			repositoryItemGroupLookUpEdit.Buttons.AddRange(new EditorButton[] {
				new EditorButton((ButtonPredefines)resources.GetObject("repositoryItemGroupLookUpEdit.Buttons"))});
			repositoryItemGroupLookUpEdit.Columns.AddRange(new LookUpColumnInfo[] {
				new LookUpColumnInfo(
					resources.GetString("repositoryItemGroupLookUpEdit.Columns"),
					resources.GetString("repositoryItemGroupLookUpEdit.Columns1"),
					(int)resources.GetObject("repositoryItemGroupLookUpEdit.Columns2"),
					(FormatType)resources.GetObject("repositoryItemGroupLookUpEdit.Columns3"),
					resources.GetString("repositoryItemGroupLookUpEdit.Columns4"),
					(bool)resources.GetObject("repositoryItemGroupLookUpEdit.Columns5"),
					(HorzAlignment)resources.GetObject("repositoryItemGroupLookUpEdit.Columns6"))});
			repositoryItemGroupLookUpEdit.DataSource = hrmGroupBindingSource;
			repositoryItemGroupLookUpEdit.DisplayMember = "GroupName";
			repositoryItemGroupLookUpEdit.Name = "repositoryItemGroupLookUpEdit";
			repositoryItemGroupLookUpEdit.PopupFormMinSize = new Size(130, 0);
			repositoryItemGroupLookUpEdit.PopupWidth = 130;
			repositoryItemGroupLookUpEdit.SearchMode = SearchMode.OnlyInPopup;
			repositoryItemGroupLookUpEdit.ShowHeader = false;
			repositoryItemGroupLookUpEdit.AddGroupClick += RepositoryItemGroupLookUpEdit_AddGroupClick;
			repositoryItemGroupLookUpEdit.EditValueChanging += RepositoryItemGroupLookUpEditEditValueChanging;
			// 
			// hrmGroupBindingSource
			// 
			hrmGroupBindingSource.DataSource = typeof(HrmGroup);
			// 
			// toolTipController
			// 
			toolTipController.InitialDelay = 1000;
			toolTipController.ReshowDelay = 1;
			toolTipController.GetActiveObjectInfo += ToolTipControllerGetActiveObjectInfo;
			// 
			// ResultTable
			// 
			resources.ApplyResources(this, "$this");
			AutoScaleMode = AutoScaleMode.Font;
			Controls.Add(resultGridControl);
			Name = "ResultTable";
			((ISupportInitialize)resultGridControl).EndInit();
			((ISupportInitialize)resultGridView).EndInit();
			((ISupportInitialize)repositoryItemGroupLookUpEdit).EndInit();
			((ISupportInitialize)hrmGroupBindingSource).EndInit();
			ResumeLayout(false);
		}

		#endregion
	}
}
