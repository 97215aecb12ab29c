/*
 * A DevExpress grid view that builds nine fixed columns and lets an edit in one selected row be
 * copied to every other selected row. Only the color and excluded columns can be edited. A left
 * mouse down on a selected row in a multi-row-editable column saves the selection before focus
 * moves, ShownEditor restores it, and CellValueChanged writes the focused row's new value into the
 * other selected rows by reflection. Custom sorting orders dyes by a supplied list and positions
 * by row or by column. Once a dirty-state manager is assigned, layout, sort and grouping changes
 * mark it dirty while NotifyGridLayoutChanged is true.
 */
#region

using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Registrator;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Base.ViewInfo;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Base.Handler;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using Telvimex.LC120.Core;
using Telvimex.LC120.ControlKit;
using Telvimex.LC120.Infrastructure.Common.Utils;
using Telvimex.LC120.Infrastructure.Interface.Services;

#endregion

namespace Telvimex.LC120.Infrastructure.Common.Controls.Grids.StatisticalGridBase
{
	public sealed class StatisticalGridView : GridView
	{
		/// <summary>
		/// Splits a cell holding several positions during sorting, so "B3, B4" sorts by "B3" alone.
		/// </summary>
		private const string PositionsSeparator = ", ";

		/// <summary>
		/// Maps a column name to whether an edit there spreads to all selected rows; a missing key
		/// counts as disabled. The constructor seeds the color and excluded columns as enabled.
		/// </summary>
		private readonly Dictionary<string, bool> columnMultiRowEditAvailability = new Dictionary<string, bool>();

		/// <summary>
		/// The setter of DyeOrderDefinition refills this list and never replaces it, so the field
		/// is never null.
		/// </summary>
		private List<string> dyeOrderDefinition = new List<string>();
		/// <summary>
		/// Set to false between a mouse down that captures a selection and ShownEditor restoring
		/// it; readers see it through HandleSelectionChanged.
		/// </summary>
		private bool handleSelectionChanged = true;
		/// <summary>
		/// Row handles captured on mouse down and consumed by ShownEditor, which sets this back to
		/// null afterwards.
		/// </summary>
		private int[] selection;
		/// <summary>
		/// Sort state seen at the previous EndSorting; it stays null until the first one, so the
		/// first sort never marks the state dirty.
		/// </summary>
		private Dictionary<string, ColumnSortOrder> sortingBeforeChange;
		/// <summary>
		/// Group count seen at the previous EndGrouping; it starts at 0.
		/// </summary>
		private int previousGroupCount;
		private IDirtyStateManager dirtyStateManager;

		public StatisticalGridView() : this(null)
		{
		}
		
		[SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope",
			Justification = "Object is assigned to another object.")]
		public StatisticalGridView(DevExpress.XtraGrid.GridControl grid) : base(grid)
		{
			// Posts its value as soon as it changes, so CellValueChanged runs without the user
			// leaving the cell.
			RepositoryItemCustomTextColorEdit colorEdit = new RepositoryItemCustomTextColorEdit();
			colorEdit.EditValueChanged += RepItemEditValueChangedUpdateDataSource;
			colorEdit.ShowWebColors = false;
			colorEdit.ShowSystemColors = false;
			colorEdit.ShowText = false;

			// Exports the display text instead of a raw bool, and posts its value immediately like
			// the color editor.
			RepositoryItemCheckEdit checkEdit = new RepositoryItemCheckEdit();
			checkEdit.ExportMode = ExportMode.DisplayText;
			checkEdit.EditValueChanged += RepItemEditValueChangedUpdateDataSource;

			// The replicate positions, dye, position and master replicate columns use custom
			// sorting, so OnCustomColumnSort decides their order.
			Columns.AddRange(new[]
			                 	{
			                 		new GridColumn
			                 			{
			                 				Name = StatisticalGridBase.ColorColumnField,
			                 				Caption = StatisticalGridBase.ColorColumnCaption,
											FieldName = StatisticalGridBase.ColorColumnField,
			                 				Visible = true,
			                 				VisibleIndex = 0,
			                 				ColumnEdit = colorEdit
			                 			},
			                 		new GridColumn
			                 			{
			                 				Name = StatisticalGridBase.ReplicatePositionsColumnField,
			                 				Caption = StatisticalGridBase.ReplicatePositionsColumnCaption,
											FieldName = StatisticalGridBase.ReplicatePositionsColumnField,
			                 				SortMode = ColumnSortMode.Custom,
			                 				Visible = true,
			                 				VisibleIndex = 1
			                 			},
			                 		new GridColumn
			                 			{
			                 				Name = StatisticalGridBase.SampleNameColumnField,
			                 				Caption = StatisticalGridBase.SampleNameColumnCaption,
											FieldName = StatisticalGridBase.SampleNameColumnField,
			                 				Visible = true,
			                 				VisibleIndex = 2
			                 			},
			                 		new GridColumn
			                 			{
			                 				Name = StatisticalGridBase.GeneNameColumnField,
			                 				Caption = StatisticalGridBase.GeneNameColumnCaption,
											FieldName = StatisticalGridBase.GeneNameColumnField,
			                 				Visible = true,
			                 				VisibleIndex = 3
			                 			},
			                 		new GridColumn
			                 			{
			                 				Name = StatisticalGridBase.ExcludedColumnField,
			                 				Caption = StatisticalGridBase.ExcludedColumnCaption,
											FieldName = StatisticalGridBase.ExcludedColumnField,
			                 				Visible = true,
			                 				VisibleIndex = 4,
			                 				ColumnEdit = checkEdit
			                 			},
			                 		new GridColumn
			                 			{
			                 				Name = StatisticalGridBase.SampleTypeColumnField,
			                 				Caption = StatisticalGridBase.SampleTypeColumnCaption,
											FieldName = StatisticalGridBase.SampleTypeColumnField,
			                 				Visible = true,
			                 				VisibleIndex = 5
			                 			},
			                 		new GridColumn
			                 			{
			                 				Name = StatisticalGridBase.DyeColumnField,
			                 				Caption = StatisticalGridBase.DyeColumnCaption,
											FieldName = StatisticalGridBase.DyeColumnField,
			                 				SortMode = ColumnSortMode.Custom,
			                 				Visible = true,
			                 				VisibleIndex = 6
			                 			},
			                 		new GridColumn
			                 			{
			                 				Name = StatisticalGridBase.PositionColumnField,
			                 				Caption = StatisticalGridBase.PositionColumnCaption,
											FieldName = StatisticalGridBase.PositionColumnField,
			                 				SortMode = ColumnSortMode.Custom,
			                 				Visible = true,
			                 				VisibleIndex = 7
			                 			},
			                 		new GridColumn
			                 			{
			                 				Name = StatisticalGridBase.MasterReplicateColumnField,
			                 				Caption = StatisticalGridBase.MasterReplicateColumnCaption,
											FieldName = StatisticalGridBase.MasterReplicateColumnField,
			                 				SortMode = ColumnSortMode.Custom,
			                 				Visible = true,
			                 				VisibleIndex = 8
			                 			}
			                 	});

			columnMultiRowEditAvailability.Add(StatisticalGridBase.ColorColumnField, true);
			columnMultiRowEditAvailability.Add(StatisticalGridBase.ExcludedColumnField, true);

			// Every column except color and excluded is locked against editing and focus, so a
			// click on those columns only affects row selection.
			foreach (GridColumn column in Columns)
			{
				if (!column.Name.Equals(StatisticalGridBase.ColorColumnField, StringComparison.Ordinal) &&
					!column.Name.Equals(StatisticalGridBase.ExcludedColumnField, StringComparison.Ordinal))
				{
					column.OptionsColumn.AllowEdit = false;
					column.OptionsColumn.AllowFocus = false;
				}
			}

			CustomColumnSort += OnCustomColumnSort;

			OptionsSelection.MultiSelect = true;
			OptionsSelection.MultiSelectMode = GridMultiSelectMode.RowSelect;
			OptionsSelection.EnableAppearanceFocusedRow = false;

			MouseDown += StatisticalGridViewMouseDown;
			CustomDrawRowIndicator += StatisticalGridViewCustomDrawRowIndicator;
			ShownEditor += StatisticalGridViewShownEditor;
			CellValueChanged += StatisticalGridViewCellValueChanged;
		}

		public GridUserSettings GetUserSettings()
		{
			// Saves the layout XML into a memory stream, rewinds it and reads it back as a UTF-8
			// string.
			var userSettings = new GridUserSettings();
			using (var stream = new MemoryStream())
			{
				SaveLayoutToStream(stream);
				using (var stringReader = new StreamReader(stream, Encoding.UTF8))
				{
					stream.Seek(0, SeekOrigin.Begin);
					userSettings.XmlSettings = stringReader.ReadToEnd();
				}
			}
			return userSettings;
		}

		public void LoadUserSettings(GridUserSettings userSettings)
		{
			// A null settings object or blank XML leaves the current layout unchanged.
			if ((userSettings != null) && !string.IsNullOrWhiteSpace(userSettings.XmlSettings))
			{
				// Notifications are off during the restore so that loading settings does not mark
				// the state dirty through the layout handlers.
				NotifyGridLayoutChanged = false;
				using (var stream = new MemoryStream())
				{
					using (var streamWriter = new StreamWriter(stream))
					{
						streamWriter.Write(userSettings.XmlSettings);
						streamWriter.Flush();
						stream.Seek(0, SeekOrigin.Begin);
						RestoreLayoutFromStream(stream);
					}
				}
				NotifyGridLayoutChanged = true;
			}
		}

		/// <summary>
		/// Adds the column or overwrites its flag; the name must match GridColumn.Name, which the
		/// mouse and editor handlers look up.
		/// </summary>
		public void SetMultiRowEditAvailability(string columnName, bool enabled)
		{
			if (columnMultiRowEditAvailability.ContainsKey(columnName))
			{
				columnMultiRowEditAvailability[columnName] = enabled;
			}
			else
			{
				columnMultiRowEditAvailability.Add(columnName, enabled);
			}
		}

		private void NotifyLayoutChanged()
		{
			// Marks dirty only when notifications are on and a manager has been assigned.
			if (NotifyGridLayoutChanged && dirtyStateManager != null)
			{
				dirtyStateManager.IsDirty = true;
			}
		}

		private void OnCustomColumnSort(object sender, CustomColumnSortEventArgs e)
		{
			// With SortOrder None, Handled stays false and the grid falls back to its default
			// comparison.
			if (e.SortOrder != ColumnSortOrder.None)
			{
				e.Handled = true;
				// A cell whose value is not a string becomes null here.
				var value1 = GetListSourceRowCellValue(e.ListSourceRowIndex1, e.Column) as string;
				var value2 = GetListSourceRowCellValue(e.ListSourceRowIndex2, e.Column) as string;

				// Ascending compares positions row by row. Descending compares them column by
				// column, and the result is negated further down.
				var compareType = e.SortOrder == ColumnSortOrder.Ascending
				                  	? ComparingUtils.PositionCompareType.ByRow
				                  	: ComparingUtils.PositionCompareType.ByColumn;


				if (e.Column.Name == StatisticalGridBase.DyeColumnField)
				{
					// The rules of PredefinedStringComparer come from the dye order list.
					if (DyeOrderDefinition != null)
					{
						var comparer = new PredefinedStringComparer(dyeOrderDefinition);
						e.Result = comparer.Compare(value1, value2);
					}
				}
				else
				{
					// Keeps only the first entry of a multi-position value, so "A1, A2" becomes
					// "A1"; a single value such as "C1" is left unchanged.
					if (!string.IsNullOrWhiteSpace(value1))
					{
						var value1Array = value1.Split(new[]
						                               	{
						                               		StatisticalGridView.PositionsSeparator
						                               	}, StringSplitOptions.RemoveEmptyEntries);
						if (value1Array.Count() > 1)
						{
							value1 = value1Array.First();
						}
					}

					if (!string.IsNullOrWhiteSpace(value2))
					{
						var value2Array = value2.Split(new[]
						                               	{StatisticalGridView.PositionsSeparator},
						                               StringSplitOptions.RemoveEmptyEntries);
						if (value2Array.Count() > 1)
						{
							value2 = value2Array.First();
						}
					}

					e.Result = ComparingUtils.ComparePosition(value1, value2, compareType);
					if (compareType == ComparingUtils.PositionCompareType.ByColumn)
					{
						e.Result = -e.Result;
					}
				}
			}
		}

		private void RepItemEditValueChangedUpdateDataSource(object sender, EventArgs e)
		{
			// The finally block switches the hourglass off even if PostEditor throws.
			Hourglass.Enabled = true;
			try
			{
				PostEditor();
			}
			finally
			{
				Hourglass.Enabled = false;
			}
		}

		private void StatisticalGridViewCellValueChanged(object sender, CellValueChangedEventArgs e)
		{
			// For a binding-list source, except on the color column, list change events are paused
			// while the other rows are written. They are then resumed and bindings are reset once,
			// instead of once per row.
			var isIBindingListDataSource = DataSource != null && ((StatisticalGridControl) GridControl).
			                                                     	IsBindingListDataSource(DataSource) && e.Column.FieldName != StatisticalGridBase.ColorColumnField;
			var selection = GetSelectedRows();
			// A deferred query: the handles are captured once, but GetRow runs again at each Any()
			// and foreach.
			var rows = selection.Where(i => i != FocusedRowHandle).Select(i => GetRow(i));
			if (isIBindingListDataSource && rows.Any())
			{
				DataSource.GetType().GetProperty("RaiseListChangedEvents").SetValue(DataSource, false, null);
			}

			// The new value is read from the focused row, which is the row the user actually
			// edited.
			var value = GetRowCellValue(FocusedRowHandle, e.Column);

			try
			{
				foreach (var row in rows)
				{
					if (row != null)
					{
						var type = row.GetType();
						// Rows whose type has no property named after the column's FieldName are
						// skipped.
						var pi = type.GetProperty(e.Column.FieldName);
						if (pi != null)
						{
							pi.SetValue(row, value, null);
						}
					}
				}
			}
			finally
			{
				if (isIBindingListDataSource && rows.Any())
				{
					DataSource.GetType().GetProperty("RaiseListChangedEvents").SetValue(DataSource, true, null);
					DataSource.GetType().GetMethod("ResetBindings").Invoke(DataSource, null);
				}
			}
		}


		private void StatisticalGridViewCustomDrawRowIndicator(object sender, RowIndicatorCustomDrawEventArgs e)
		{
			// Shows "*" and no image in the indicator cell whose Info.IsTopMost is set.
			if (e.Info.IsTopMost)
			{
				e.Info.DisplayText = "*";
				e.Info.ImageIndex = -1;
			}
		}

		private void StatisticalGridViewMouseDown(object sender, MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Left)
			{
				var control = sender as GridView;

				GridHitInfo hi = control.CalcHitInfo(e.Location);

				// Focusing a row normally changes the multi-selection, so the selection is saved
				// first and selection handling is flagged off. ShownEditor restores the saved
				// selection.
				if (hi.InRowCell && columnMultiRowEditAvailability.ContainsKey(hi.Column.Name) &&
					columnMultiRowEditAvailability[hi.Column.Name] && control.IsRowSelected(hi.RowHandle))
				{
					handleSelectionChanged = false;
					selection = control.GetSelectedRows();
					control.FocusedColumn = hi.Column;
					control.FocusedRowHandle = hi.RowHandle;
				}

				// A left click on the row indicator selects every row.
				if (hi.HitTest == GridHitTest.RowIndicator)
				{
					SelectAll();
				}
			}
		}

		private void StatisticalGridViewShownEditor(object sender, EventArgs e)
		{
			var control = sender as GridView;

			// Runs only for multi-row-editable columns; a saved selection exists only when the
			// mouse down hit a selected row.
			if (columnMultiRowEditAvailability.ContainsKey(control.FocusedColumn.Name) &&
				columnMultiRowEditAvailability[control.FocusedColumn.Name])
			{
				if (selection != null)
				{
					control.BeginSelection();
					foreach (var i in selection)
					{
						control.SelectRow(i);
					}
					control.EndSelection();
					handleSelectionChanged = true;

					// Applies only to an editor whose type is exactly RepositoryItemCheckEdit.
					// With three rows selected and the focused cell false, it sets true, and
					// CellValueChanged then copies true to the other two rows.
					if (selection.Length > 1 && control.FocusedColumn.ColumnEdit != null &&
						control.FocusedColumn.ColumnEdit.GetType() == typeof (RepositoryItemCheckEdit))
					{
						Hourglass.Enabled = true;
						try
						{
							var value = (bool) control.GetRowCellValue(control.FocusedRowHandle, control.FocusedColumn);
							control.SetRowCellValue(control.FocusedRowHandle, control.FocusedColumn, !value);
						}
						finally
						{
							Hourglass.Enabled = false;
						}
					}
				}
				// Cleared so that a later editor opened by keyboard does not reuse a stale
				// selection.
				selection = null;
			}
		}

		private void GridViewOnLayoutChanged(object sender, EventArgs eventArgs)
		{
			NotifyLayoutChanged();
		}

		private void OnEndSorting(object sender, EventArgs eventArgs)
		{
			// Compared as an ordered sequence of field and order pairs, so changing the order of
			// sort columns also counts as a change.
			var sorting =
				SortedColumns.OfType<GridColumn>().ToDictionary(x => x.FieldName, x => x.SortOrder);
			if(sortingBeforeChange != null && !sortingBeforeChange.SequenceEqual(sorting))
			{
				NotifyLayoutChanged();
			}
			sortingBeforeChange = sorting;
		}

		private void OnEndGrouping(object sender, EventArgs eventArgs)
		{
			var groupCount = GroupCount;
			// Only the count is compared, so regrouping by a different column at the same depth
			// does not mark the state dirty.
			if(previousGroupCount != groupCount)
			{
				NotifyLayoutChanged();
			}
			previousGroupCount = groupCount;
		}

		public IEnumerable<string> DyeOrderDefinition
		{
			// Returns the live list; the setter copies the given items, and null leaves the list
			// empty.
			get
			{
				return dyeOrderDefinition;
			}
			set
			{
				dyeOrderDefinition.Clear();
				if (value != null)
				{
					dyeOrderDefinition.AddRange(value);
				}
			}
		}

		public bool HandleSelectionChanged
		{
			get { return handleSelectionChanged; }
		}

		protected override string ViewName
		{
			get
			{
				// Must match StatisticalGridViewInfoRegistrator.ViewName so that the grid pairs
				// this view with its registrator.
				return "StatisticalGridView";
			}
		}

		/// <summary>
		/// Stays false until a non-null DirtyStateManager is assigned; LoadUserSettings switches it
		/// off and back on around a restore.
		/// </summary>
		public bool NotifyGridLayoutChanged { get; set; }

		public IDirtyStateManager DirtyStateManager
		{
			get { return dirtyStateManager; }
			set
			{
				// Null is ignored. Each non-null assignment adds another set of event
				// subscriptions.
				if(value != null)
				{
					dirtyStateManager = value;
					NotifyGridLayoutChanged = true;
					ColumnFilterChanged += GridViewOnLayoutChanged;
					ColumnChanged += GridViewOnLayoutChanged;
					ColumnPositionChanged += GridViewOnLayoutChanged;
					ColumnWidthChanged += GridViewOnLayoutChanged;
					EndSorting += OnEndSorting;
					EndGrouping += OnEndGrouping;
				}
			}
		}
	}

	public class StatisticalGridViewInfo : GridViewInfo
	{
		public StatisticalGridViewInfo(GridView gridView) : base(gridView)
		{
		}
	}

	/// <summary>
	/// Under the shared view name, supplies the grid with this view, its view info and a
	/// StatisticalGridHandler.
	/// </summary>
	[SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Registrator",
		Justification = "Naming given by devexpress.")]
	public class StatisticalGridViewInfoRegistrator : GridInfoRegistrator
	{
		public override string ViewName
		{
			get { return "StatisticalGridView"; }
		}

		public override BaseViewHandler CreateHandler(BaseView view)
		{
			return new StatisticalGridHandler(view as StatisticalGridView);
		}

		public override BaseView CreateView(DevExpress.XtraGrid.GridControl grid)
		{
			return new StatisticalGridView(grid);
		}

		public override BaseViewInfo CreateViewInfo(BaseView view)
		{
			return new StatisticalGridViewInfo(view as StatisticalGridView);
		}
	}
}
