/*
 * Lays out the cells of one row of a DataGrid, creating TelvimexTableCell containers and keeping a
 * fixed-width spacer column at the grid's right end. When ShowDrilldownButton is on and a visible
 * star-sized column exists, one spacer is added. Otherwise spacers are removed, and when the flag
 * is on the measured row width grows by VsgParameterMapping.Instance.Y instead. Column collection
 * changes, Loaded and Unloaded keep the subscription and spacer state current. Each handler is
 * removed before being added, so repeated templates or loads never subscribe twice.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using Telvimex.LabCore.Collections;
using Telvimex.LabCore.UI.Controls.Tools;
using Telvimex.LabCore.UI.Parameterization.Mapping;

namespace Telvimex.LabCore.UI.Controls.Controls.Internals
{
    public class TelvimexDataGridCellsPresenter : DataGridCellsPresenter
    {
        /// <summary>
        /// AffectsMeasure makes a change of this flag re-run MeasureOverride.
        /// </summary>
        public static readonly DependencyProperty ShowDrilldownButtonProperty =
            DependencyProperty.Register("ShowDrilldownButton", typeof(bool), typeof(TelvimexDataGridCellsPresenter),
                new FrameworkPropertyMetadata(true, FrameworkPropertyMetadataOptions.AffectsMeasure, null));

        /// <summary>
        /// Created lazily so the spacer is built only when first needed, and the same instance is
        /// reused each time it is re-added for this presenter.
        /// </summary>
        private Lazy<RightSpacerColumn> rightSpacerColumn;
        private DataGrid dataGrid;

        public bool ShowDrilldownButton
        {
            get { return (bool)GetValue(ShowDrilldownButtonProperty); }
            set { SetValue(ShowDrilldownButtonProperty, value); }
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            // The grid must be found here because every later step reads dataGrid; the spacer
            // factory captures it too.
            dataGrid = this.GetFirstParentOfType<DataGrid>();
            rightSpacerColumn = new Lazy<RightSpacerColumn>(() => new RightSpacerColumn(dataGrid));
            InsertRightSpacerColumnIfNeeded();

            dataGrid.Columns.CollectionChanged -= ColumnsOnCollectionChanged;
            dataGrid.Columns.CollectionChanged += ColumnsOnCollectionChanged;
            Loaded -= OnLoaded;
            Loaded += OnLoaded;
            Unloaded -= OnUnloaded;
            Unloaded += OnUnloaded;
        }

        protected override Size MeasureOverride(Size availableSize)
        {
            var size = base.MeasureOverride(availableSize);

            // Example: with the flag on and no visible star column, any leftover spacer is removed
            // and the row reports Y more pixels of width than its cells need.
            if (ShowDrilldownButton && !HasStarSizedColumn(dataGrid.Columns))
            {
                // ToList snapshots the spacers first, since removing items from Columns while
                // enumerating it would throw.
                dataGrid.Columns.OfType<RightSpacerColumn>().ToList().ForEach(x => dataGrid.Columns.Remove(x));
                size.Width += VsgParameterMapping.Instance.Y;
            }

            return size;
        }

        protected override DependencyObject GetContainerForItemOverride()
        {
            return new TelvimexTableCell(dataGrid);
        }

        private void OnLoaded(object sender, RoutedEventArgs routedEventArgs)
        {
            if (dataGrid == null)
            {
                return;
            }

            InsertRightSpacerColumnIfNeeded();
            dataGrid.Columns.CollectionChanged -= ColumnsOnCollectionChanged;
            dataGrid.Columns.CollectionChanged += ColumnsOnCollectionChanged;
        }

        private void OnUnloaded(object o, RoutedEventArgs routedEventArgs)
        {
            if (dataGrid == null)
            {
                return;
            }

            // Dropping the handler on unload stops column changes from reaching a presenter that
            // is not shown; OnLoaded restores it.
            dataGrid.Columns.CollectionChanged -= ColumnsOnCollectionChanged;
        }

        private void ColumnsOnCollectionChanged(object sender, NotifyCollectionChangedEventArgs notifyCollectionChangedEventArgs)
        {
            InsertRightSpacerColumnIfNeeded();
        }

        private void InsertRightSpacerColumnIfNeeded()
        {
            // A spacer is added only if none is present yet, so repeated column changes keep at
            // most one.
            if (HasStarSizedColumn(dataGrid.Columns) && ShowDrilldownButton)
            {
                if (!dataGrid.Columns.OfType<RightSpacerColumn>().Any())
                {
                    dataGrid.Columns.Add(rightSpacerColumn.Value);
                }
            }
            else
            {
                dataGrid.Columns.OfType<RightSpacerColumn>().ToList().ForEach(x => dataGrid.Columns.Remove(x));
            }
        }

        private static bool HasStarSizedColumn(IEnumerable<DataGridColumn> columns)
        {
            // Collapsed star columns are ignored, but Hidden ones still count.
            return columns.Any(x => x.Width.IsStar && x.Visibility != Visibility.Collapsed);
        }

        /// <summary>
        /// Fixed-width column of Y plus M pixels that the user cannot move, resize or sort, held at
        /// the last display index.
        /// </summary>
        private class RightSpacerColumn : DataGridTextColumn
        {
            public RightSpacerColumn(DataGrid dataGrid)
            {
                this.Width = new DataGridLength(VsgParameterMapping.Instance.Y + VsgParameterMapping.Instance.M, DataGridLengthUnitType.Pixel);
                this.CanUserReorder = false;
                this.CanUserResize = false;
                this.CanUserSort = false;
                // Its index is the current count, which is the last slot once it is appended.
                this.DisplayIndex = dataGrid.Columns.Count;
                // After any index change or reorder, moving it back to the last position is queued
                // on the dispatcher so it runs after the grid finishes its own update; e.g. with
                // five columns it is reset to index 4.
                dataGrid.ColumnDisplayIndexChanged += (sender, args) =>
                {
                    this.Dispatcher.BeginInvoke(new Action(() => this.DisplayIndex = dataGrid.Columns.Count - 1));
                };
                dataGrid.ColumnReordered += (sender, args) =>
                {
                    this.Dispatcher.BeginInvoke(new Action(() => this.DisplayIndex = dataGrid.Columns.Count - 1));
                };
            }
        }
    }
}
