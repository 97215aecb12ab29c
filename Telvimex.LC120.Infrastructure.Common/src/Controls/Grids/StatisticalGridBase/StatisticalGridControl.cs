using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;

using DevExpress.Data;
using DevExpress.XtraBars;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Registrator;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraPrinting;

using log4net;

using Microsoft.Practices.CompositeUI.EventBroker;

using Telvimex.LC120.Infrastructure.Interface.BusinessEntities;

namespace Telvimex.LC120.Infrastructure.Common.Controls.Grids.StatisticalGridBase
	{
	public class StatisticalGridControl : GridControl
		{
		#region Fields (12) 

		/// <summary>
		/// The controller whose WorkItem topic this grid subscribes to through SelectSeriesRange;
		/// GridView_SelectionChanged also calls its ChangeSelection.
		/// </summary>
		private AnalyticalViewsControllerBase analyticalViewsControllerBase;
		private BarManager barManager;
		private BarEditItem colorEditItem;
		private CsvExportOptions csvExportOptions;
		private static readonly ILog log = LogManager.GetLogger(typeof (StatisticalGridControl));
		private PopupMenu popupMenu;
		private PrintableComponentLink printableComponentLink;
		private PrintingSystem printingSystem;
		private RepositoryItemColorEdit repositoryItemColorEdit;
		/// <summary>
		/// Cleared while GridView_ShowGridMenu preloads the colour editor, so
		/// ColorEditItem_EditValueChanged does not write that preview colour back into the selected
		/// rows.
		/// </summary>
		private bool setRowColor = true;
		/// <summary>
		/// Cleared while SelectSeries applies a selection that came from elsewhere, so
		/// GridView_SelectionChanged does not send it back out.
		/// </summary>
		private bool userSelectionUpdate = true;
		/// <summary>
		/// Semi-transparent colour (alpha 155) written by the reset-colour item and shown in the
		/// editor when no selected row has a readable colour.
		/// </summary>
		private static readonly Color defaultDataColor = Color.FromArgb(155, 67, 123, 181);

		#endregion Fields 

		#region Constructors (1) 

		public StatisticalGridControl()
			{
			ContextMenu = new ContextMenu();

			ShowOnlyPredefinedDetails = true;

			// Options for the export: tab separators, plain text values and UTF-8 encoding.
			csvExportOptions = new CsvExportOptions
				{
					Separator = "\t", TextExportMode = TextExportMode.Text, Encoding = Encoding.UTF8
				};

			// The link renders this grid into printingSystem; ExportButtonItem_ItemClick builds
			// its document and then exports it.
			printableComponentLink = new PrintableComponentLink
				{
					Component = this
				};
			printingSystem = new PrintingSystem();
			printingSystem.Links.AddRange(new object[] {printableComponentLink});
			printableComponentLink.PrintingSystem = printingSystem;
			printableComponentLink.PrintingSystemBase = printingSystem;
			}

		#endregion Constructors 

		#region Properties (6) 

		public AnalyticalViewsControllerBase AnalyticalViewsControllerBase
			{
			get { return analyticalViewsControllerBase; }
			// A null value is ignored, so the controller cannot be cleared through this setter.
			// When a controller is replaced, the old subscription is removed first. The new one is
			// delivered on the UI thread, and UpdateSelection then applies the controller's
			// current selection.
			set
				{
				if (value != null)
					{
					if (analyticalViewsControllerBase != null)
						{
						UnsubscribeHandler();
						}
					analyticalViewsControllerBase = value;
					analyticalViewsControllerBase.WorkItem.EventTopics["topic://SelectionChanged"].AddSubscription
						(this, "SelectSeriesRange", analyticalViewsControllerBase.WorkItem, ThreadOption.UserInterface);
					UpdateSelection();
					}
				}
			}

		public override object DataSource
			{
			get {
				return base.DataSource;
			}
			set
				{
				// Accepts null, a StatisticalRowBase array, or a BindingList of a
				// StatisticalRowBase subclass. Any other value throws before the grid is touched.
				if (IsValidaDataSource(value))
					{
					var mainView = MainView as StatisticalGridView;
					if (mainView != null)
						{
						// Layout-change notification is off while the data is rebound and the
						// selection cleared, and it is turned back on afterwards.
						mainView.NotifyGridLayoutChanged = false;
						}
					base.DataSource = value;
					// Rebinding can leave rows selected, so every selected handle is unselected
					// and new data starts with no selection.
					foreach (int handle in ((GridView)MainView).GetSelectedRows())
						{
						((GridView) MainView).UnselectRow(handle);
						}
					if (mainView != null)
						{
						mainView.NotifyGridLayoutChanged = true;
						}

					}
				else
					{
					throw new ArgumentException("Data source objects must inherit from ResultRowBase");
					}
				}
			}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public IEnumerable<string> DyeOrderDefinition
			{
			// Passes straight through to the StatisticalGridView that is the main view.
			get { return (MainView as StatisticalGridView).DyeOrderDefinition; }
			set { (MainView as StatisticalGridView).DyeOrderDefinition = value; }
			}

		public Infrastructure.Interface.Services.IWindowsProviderService WindowsProviderService { get; set; }

		public Infrastructure.Interface.Services.IShellExtensionService ShellExtensionService { get; set; }

		public Infrastructure.Interface.Services.IShellInformationProviderService ShellInformationProviderService { get; set; }

		#endregion Properties 

		#region Delegates and Events (1) 

		// Events (1) 

		public event EventHandler<Infrastructure.Interface.EventArgs<Guid[]>> SelectedGraphsChanged;

		#endregion Delegates and Events 

		#region Methods (28) 

		private void CopyToClipBoardButtonItemItemClick(object sender, ItemClickEventArgs e)
			{
			MainView.CopyToClipboard();
			}

		/// <summary>
		/// Called only from GridView_ShowGridMenu, the first time a menu is requested. Every item
		/// and the repository editor are registered with the bar manager before the popup links to
		/// them. The BeginInit/EndInit pairs delay setup until all settings are made.
		/// </summary>
		private void CreatePopupMenu()
			{
			barManager = new BarManager();
			popupMenu = new PopupMenu();
			repositoryItemColorEdit = new RepositoryItemColorEdit();

			((ISupportInitialize)(barManager)).BeginInit();
			((ISupportInitialize)(popupMenu)).BeginInit();
			((ISupportInitialize)(repositoryItemColorEdit)).BeginInit();

			repositoryItemColorEdit.AutoHeight = false;
			repositoryItemColorEdit.Buttons.AddRange(new[]
			                                         	{
			                                         		new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)
			                                         	});
			repositoryItemColorEdit.Name = "repositoryItemColorEdit";
			repositoryItemColorEdit.ShowWebColors = false;
			repositoryItemColorEdit.ShowSystemColors = false;

			colorEditItem = new BarEditItem
				{
					Caption = StatisticalGridBase.ColorCaption,
					Edit = repositoryItemColorEdit,
					Id = 0,
					Name = "colorEditItem"
				};
			colorEditItem.EditValueChanged += ColorEditItem_EditValueChanged;

			var resetColorItem = new BarButtonItem
				{
					Caption = StatisticalGridBase.ResetColorCaption,
					Id = 1,
					Name = "resetColorButtonItem"
				};
			resetColorItem.ItemClick += ResetColorButtonItem_ItemClick;

			var includeItem = new BarButtonItem
				{
					Caption = StatisticalGridBase.IncludeCaption,
					Id = 2,
					Name = "includeButtonItem"
				};
			includeItem.ItemClick += IncludeButtonItem_ItemClick;

			var excludeItem = new BarButtonItem
				{
					Caption = StatisticalGridBase.ExcludeCaption,
					Id = 3,
					Name = "excludeButtonItem"
				};
			excludeItem.ItemClick += ExcludeButtonItem_ItemClick;

			var copyToClipBoardItem = new BarButtonItem
				{
					Caption = StatisticalGridBase.CopyToClipboardCaption,
					Id = 4,
					Name = "copyToClipBoardButtonItem"
				};
			copyToClipBoardItem.ItemClick += CopyToClipBoardButtonItemItemClick;

			var exportItem = new BarButtonItem
				{
					Caption = StatisticalGridBase.ExportCaption,
					Id = 5,
					Name = "exportButtonItem"

				};
			exportItem.ItemClick += ExportButtonItem_ItemClick;



			barManager.Form = FindForm();
			// Every item the popup links to is registered in this list.
			barManager.Items.AddRange(new BarItem[]
			                          	{
			                          		colorEditItem, 
			                          		resetColorItem, 
											includeItem,
			                          		excludeItem,
											copyToClipBoardItem,
											exportItem
			                          	});
			barManager.RepositoryItems.AddRange(new RepositoryItem[]
			                                    	{
			                                    		repositoryItemColorEdit
			                                    	});

			// The BeginGroup separators split the menu into colour, include/exclude, copy and
			// export groups.
			popupMenu.LinksPersistInfo.AddRange(new[]
			                                    	{
			                                    		new LinkPersistInfo(colorEditItem),
			                                    		new LinkPersistInfo(resetColorItem),
			                                    		new LinkPersistInfo(includeItem) {BeginGroup = true},
			                                    		new LinkPersistInfo(excludeItem),
														new LinkPersistInfo(copyToClipBoardItem){BeginGroup = true},
														new LinkPersistInfo(exportItem){BeginGroup = true}
			                                    	});
			popupMenu.Manager = barManager;
			popupMenu.Name = "popupMenu";


			((ISupportInitialize)(barManager)).EndInit();
			((ISupportInitialize)(popupMenu)).EndInit();
			((ISupportInitialize)(repositoryItemColorEdit)).EndInit();
			}

		/// <summary>
		/// The name resolves through the registrator that RegisterAvailableViewsCore adds.
		/// </summary>
		protected override BaseView CreateDefaultView()
			{
			return CreateView("StatisticalGridView");
			}

		/// <summary>
		/// Writes the colour picked in the popup to each selected row. Nothing is written while
		/// setRowColor is false, when the value is null (mixed colours), or when its ARGB value is
		/// 0, as it is for Color.Empty.
		/// </summary>
		private void ColorEditItem_EditValueChanged(object sender, EventArgs e)
			{
			if (setRowColor)
				{
				var color = colorEditItem.EditValue as Color?;

				if (color.HasValue)
					{
					if (color.Value.ToArgb() != 0)
						{
						IEnumerable<object> selectedRows = GetSelectedRows();

						foreach (object row in selectedRows)
							{
							SetPropertyValue(row, StatisticalGridBase.ColorColumnField, color.Value);
							}
						}
					}
				}
			}

		/// <summary>
		/// Joins the active experiment's file name, without its extension, to Tag. For example,
		/// "Run1.exp" with Tag "Peaks" gives "Run1 - Peaks". Without the service it logs an error
		/// and returns an empty string.
		/// </summary>
		private string BuildDefaultFileName()
			{
			string filename = string.Empty;

			if (ShellInformationProviderService != null)
				{
				string experimentName = ShellInformationProviderService.GetExperimentName(ShellInformationProviderService.ActiveExperimentId);
				string withoutExtension = Path.GetFileNameWithoutExtension(experimentName);

				filename = string.Format("{0} - {1}", withoutExtension, Tag);
				}
			else
				{
				log.Error("The ShellInformationProviderService was not initialized.");
				}

			return filename;
			}

		/// <summary>
		/// Calls a action delegate reseting the RaiseListChangedEvents flag to reduce overhead
		/// </summary>
		/// <typeparam name="T">the type of thing passed as a parameter to the action</typeparam>
		/// <param name="updateAction">what to do to update the rows</param>
		/// <param name="value">the value to apply</param>
		private void UpdateAllRows<T>(Action<T> updateAction, T value)
			{
			// For BindingList sources, ListChanged events are switched off by reflection so the
			// per-row updates do not each raise one. The finally block turns them back on and
			// calls ResetBindings so the grid refreshes once, even if the action throws. Array
			// sources run the action with no wrapping.
			var notifyRows = DataSource != null && IsBindingListDataSource(DataSource);

			if (notifyRows)
				{
				DataSource.GetType().GetProperty("RaiseListChangedEvents").SetValue(DataSource, false, null);
				}
			try
				{
				updateAction(value);
				}
			finally
				{
				if (notifyRows)
					{
					DataSource.GetType().GetProperty("RaiseListChangedEvents").SetValue(DataSource, true, null);
					DataSource.GetType().GetMethod("ResetBindings").Invoke(DataSource, null);
					}
				}

			}

		private void ExcludeButtonItem_ItemClick(object sender, ItemClickEventArgs e)
			{
			// Sets the excluded field to true on every selected row, with one list refresh at the
			// end.
			UpdateAllRows(SetExcludedValueForAll, true);
			}

		private void ExportButtonItem_ItemClick(object sender, ItemClickEventArgs e)
			{
			// Both services are required; otherwise the export is only logged. An empty file name,
			// as when the dialog is cancelled, does nothing.
			if (WindowsProviderService != null && ShellExtensionService != null)
				{
				string filename = ShellExtensionService.ShowSaveFileDialog(BuildDefaultFileName(),
				                                                           Properties.Settings.Default.ExportGridToFileFilter);

				if (!string.IsNullOrEmpty(filename))
					{
					// Rebuilds the printable document so the export reflects the grid's current
					// rows.
					printableComponentLink.CreateDocument();
					try
						{
						printingSystem.ExportToCsv(filename, csvExportOptions);
						}
					catch (Exception ex)
						{
						// Export failures are logged and shown to the user rather than rethrown.
						log.Error(string.Format(CultureInfo.CurrentCulture,
						                        "Error while exporting statistical result grid to file \"{0}\".", filename), ex);
						WindowsProviderService.ShowDetailedErrorMessage(ex.Message, StatisticalGridBase.ExportErrorCaption);
						}
					}
				}
			else
				{
				log.Error("The WindowsProviderService or ShellExtensionService was not initialized.");
				}
			}

		/// <summary>
		/// Runs when the main view is disposed. It detaches the selection handler, leaves the topic
		/// and clears the data; null passes IsValidaDataSource. It then disposes the menu objects
		/// and the printing objects that exist.
		/// </summary>
		private void GridView_Disposed(object sender, EventArgs e)
			{
			var gridView = MainView as GridView;
			if (gridView != null)
				{
				gridView.SelectionChanged -= GridView_SelectionChanged;
				}
			UnsubscribeHandler();
			DataSource = null;
			DataBindings.Clear();

			if (popupMenu != null)
				{
				popupMenu.Manager.Dispose();
				
				popupMenu.Dispose();
				}
			if (repositoryItemColorEdit != null)
				{
				repositoryItemColorEdit.Dispose();
				}
			if (colorEditItem != null)
				{
				colorEditItem.Dispose();
				}
			if (barManager != null)
				{
				barManager.Dispose();
				}
			if (printableComponentLink != null)
				{
				printableComponentLink.Dispose();
				}
			if (printingSystem != null)
				{
				printingSystem.Dispose();
				}

			analyticalViewsControllerBase = null;

			}

		/// <summary>
		/// The handlers are attached here because the main view exists once initialization ends;
		/// views that are not GridViews get none.
		/// </summary>
		public override void EndInit()
			{
			var gridView = MainView as GridView;
			if (gridView != null)
				{
				gridView.SelectionChanged += GridView_SelectionChanged;
				gridView.Disposed += GridView_Disposed;
				gridView.ShowGridMenu += GridView_ShowGridMenu;
				}
			base.EndInit();
			}

		private void GridView_SelectionChanged(object sender, SelectionChangedEventArgs e)
			{
			var view = (StatisticalGridView) MainView;
			// Acts only when the view allows it, the change did not come from SelectSeries, and
			// the grid has focus. Programmatic or unfocused changes are therefore not broadcast.
			if (view.HandleSelectionChanged &&  userSelectionUpdate && IsFocused)
				{
				var selected = view.GetSelectedRows();
				// The focused-row highlight is shown only while at least one row is selected.
				view.OptionsSelection.EnableAppearanceFocusedRow = selected.Length > 0;
				var graphIds = new List<Guid>();

				foreach (int rowHandle in selected)
					{
					var row = view.GetRow(rowHandle) as StatisticalRowBase;
					if (row != null)
						{
						graphIds.AddRange(row.GraphIds);
						}
					}
				// When the selected rows carry no graph ids, neither the controller nor
				// SelectedGraphsChanged is notified.
				if (graphIds.Count > 0)
					{
					if (analyticalViewsControllerBase != null)
						{
						analyticalViewsControllerBase.ChangeSelection(this, graphIds.ToArray());
						}
					if (SelectedGraphsChanged != null)
						{
						SelectedGraphsChanged(this, new Infrastructure.Interface.EventArgs<Guid[]>(graphIds.ToArray()));
						}
					}
				}
			}

		private void GridView_ShowGridMenu(object sender, GridMenuEventArgs e)
			{
			if (popupMenu == null)
				{
				// The menu is built lazily because barManager.Form needs the form that contains
				// the grid.
				CreatePopupMenu();
				}

			var view = (GridView)sender;

			GridHitInfo hitInfo = view.CalcHitInfo(e.Point);
			if (hitInfo.InRow || hitInfo.InRowCell)
				{
				var grid = view.GridControl;
				grid.Focus();

				// The right-clicked row is added to the current selection; the existing selection
				// is not cleared.
				view.SelectRow(hitInfo.RowHandle);

				Color? color = new Color?(defaultDataColor); // default for when nothing is selected

				// The editor shows the default colour when no colour is read, the shared colour
				// when all selected rows match, and null when they differ. For example, two red
				// rows and one blue row give null.
				List<Color> selectedColors = GetSelectedRowsColors();
				if (selectedColors.Count > 0)
					{
					IEnumerable<IGrouping<Color, Color>> colorGroups = selectedColors.GroupBy(c => c);
					if (colorGroups.Count() == 1)
						{
						color = colorGroups.Single().Key;
						}
					else
						{
						color = null;
						}
					}

				setRowColor = false;
				try
					{
					colorEditItem.EditValue = color;
					}
				finally
					{
					setRowColor = true;
					}

				// e.Point is in grid coordinates, so it is converted to screen coordinates for the
				// popup.
				popupMenu.ShowPopup(PointToScreen(e.Point));
				}
			}

		private void IncludeButtonItem_ItemClick(object sender, ItemClickEventArgs e)
			{
			UpdateAllRows(SetExcludedValueForAll, false);
			}

		private bool IsValidaDataSource(object toCheck)
			{
			if (toCheck == null)
				{
				// Null is accepted so the data source can be cleared, as GridView_Disposed does.
				return true;
				}
			if (toCheck is StatisticalRowBase[])
				{
				return true;
				}

			if (IsBindingListDataSource(toCheck))
				{
				return true;
				}
			return false;
			}
		public bool IsBindingListDataSource(object dataSource)
			{
			// Needs a non-null argument, because GetType is called directly; the callers here
			// check for null first.
			Type dataSourceType = dataSource.GetType();
			if (dataSourceType.IsGenericType && dataSourceType.GetGenericTypeDefinition() == typeof(BindingList<>))
				{
				// IsSubclassOf excludes the type itself, so BindingList<StatisticalRowBase> is
				// rejected and only lists of derived row types pass.
				if (dataSourceType.GetGenericArguments().First().IsSubclassOf(typeof(StatisticalRowBase)))				
					{
					return true;
					}
				}
			return false;
			}

		private void ResetColorButtonItem_ItemClick(object sender, ItemClickEventArgs e)
			{
			// Writes defaultDataColor to each selected row directly, without the batching that
			// UpdateAllRows gives.
			IEnumerable<object> selectedRows = GetSelectedRows();
			foreach (object row in selectedRows)
				{
				SetPropertyValue(row, StatisticalGridBase.ColorColumnField, defaultDataColor);
				}
			}

		/// <summary>
		/// Selects a series
		/// </summary>
		/// <param name="rowHandles">List of handles to be selected.  NB - these are NOT database primary keys</param>
		private void SelectSeries(List<int> rowHandles)
			{
			// A null list leaves the selection unchanged. Otherwise the selection is cleared and
			// replaced inside BeginSelection/EndSelection. userSelectionUpdate is false meanwhile,
			// so the change is not broadcast.
			if (rowHandles != null)
				{
				userSelectionUpdate = false;
				var gridView = (GridView) MainView;
				gridView.BeginSelection();
				gridView.ClearSelection();

				(MainView as GridView).OptionsSelection.EnableAppearanceFocusedRow = rowHandles.Count > 0;
				foreach (int row in rowHandles)
					{
					gridView.SelectRow(row);
					}

				gridView.EndSelection();
				userSelectionUpdate = true;
				}
			}

		public void SelectSeries(IEnumerable<Guid> graphIds)
			{
			if (graphIds != null)
				{
				var mainView = (GridView) MainView;

				var RowHandles = new List<int>();

				// A row matches when it shares at least one graph id with the request; handles are
				// row indices from 0 to RowCount - 1.
				for (int i = 0; i < mainView.RowCount; i++)
					{
					var row = mainView.GetRow(i) as StatisticalRowBase;
					if (row != null)
						{
						if (graphIds.Any(g => row.GraphIds.Contains(g)))
							{
							RowHandles.Add(i);
							}
						}
					}
				SelectSeries(RowHandles);
				}
			}

		public void SelectSeriesRange(object sender, Infrastructure.Interface.EventArgs<Guid[]> e)
			{
			// Ignores events this grid published itself. It then selects the matching rows and
			// scrolls to the lowest handle, so handles [7, 3] set TopRowIndex to 3.
			if (sender != this && e != null)
				{
				var handles = GetRowHandles(e.Data);
				SelectSeries(handles);
				var view = MainView as GridView;
				if (view != null && handles.Count>0)
					{
					view.TopRowIndex = handles.Min();
					}
				}
			}

		private void SetColorValueForAll(Color value)
			{
			// Writes the colour to each selected row; the signature fits the Action<T> that
			// UpdateAllRows takes.
			IEnumerable<object> selectedRows = GetSelectedRows();
			foreach (object row in selectedRows)
				{
				SetPropertyValue(row, StatisticalGridBase.ColorColumnField, value);
				}
			}

		private void SetExcludedValueForAll(bool value)
			{
			IEnumerable<object> selectedRows = GetSelectedRows();
			foreach (object row in selectedRows)
				{
				SetPropertyValue(row, StatisticalGridBase.ExcludedColumnField, value);
				}
			}

		/// <summary>
		/// A null item, or a missing property, is silently skipped. The value must be assignable to
		/// the property type, or SetValue throws.
		/// </summary>
		private void SetPropertyValue(object item, string propertyName, object value)
			{
			if (item != null)
				{
				Type type = item.GetType();
				PropertyInfo property = type.GetProperty(propertyName);
				if (property != null)
					{
					property.SetValue(item, value, null);
					}
				}
			}

		private void UnsubscribeHandler()
			{
			// Removes the subscription that the AnalyticalViewsControllerBase setter added.
			if (analyticalViewsControllerBase != null)
				{
				analyticalViewsControllerBase.WorkItem.EventTopics["topic://SelectionChanged"].RemoveSubscription(this,
					"SelectSeriesRange");
				}
			}

		/// <summary>
		/// Update the visual representation of the grid.  Must call this if you want to force a refreash (e.g. show new experiment)
		/// </summary>
		public void UpdateSelection()
			{
			if (AnalyticalViewsControllerBase != null)
				{
				SelectSeries(AnalyticalViewsControllerBase.SelectedGraphs);
				}
			}

		/// <summary>
		/// Adds the registrator that lets CreateDefaultView create a view named
		/// "StatisticalGridView".
		/// </summary>
		protected override void RegisterAvailableViewsCore(InfoCollection collection)
			{
			if (collection != null)
				{
				base.RegisterAvailableViewsCore(collection);
				collection.Add(new StatisticalGridViewInfoRegistrator());
				}
			}

		private IEnumerable<object> GetSelectedRows()
			{
			var gridView = MainView as GridView;
			if (gridView != null && gridView.SelectedRowsCount > 0)
				{
				int[] rows = gridView.GetSelectedRows();
				// The Select is lazy, so each GetRow call runs when the caller enumerates the
				// result.
				return rows.Select(i => gridView.GetRow(i));
				}
			return Enumerable.Empty<object>();
			}

		private List<Color> GetSelectedRowsColors()
			{
			var values = GetSelectedRows();
			var colorList = new List<Color>();
			foreach (object value in values)
				{
				// Rows without the colour property, or whose value is not a Color, are skipped, so
				// the list can be shorter than the selection.
				Type type = value.GetType();
				PropertyInfo property = type.GetProperty(StatisticalGridBase.ColorColumnField);
				if (property != null)
					{
					object valval = property.GetValue(value, null);
					if (valval is Color)
						{
						colorList.Add((Color)valval);
						}
					}
				}
			return colorList;
			}

		private List<int> GetRowHandles(IEnumerable<Guid> graphIds)
			{
			// Uses the same shared-id matching as SelectSeries(IEnumerable<Guid>), but returns an
			// empty list when the main view is not a StatisticalGridView.
			var rowHandles = new List<int>();

			graphIds.ToArray();
			var mainView = MainView as StatisticalGridView;
			if (mainView != null)
				{
				for (int i = 0; i < mainView.RowCount; i++)
					{
					var row = mainView.GetRow(i) as StatisticalRowBase;
					if (row != null)
						{
						if (graphIds.Any(g => row.GraphIds.Contains(g)))
							{
							rowHandles.Add(i);
							}
						}
					}
				}
			return rowHandles;
			}

		#endregion Methods 
		}
	}
