using System;
using System.Collections;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Telvimex.LabCore.UI.Controls.Controls
{
    /// <summary>
    /// The table of the style guide, a data grid with: an activated item (the row whose details are
    /// shown), a focused item, drill-down on a row, row and group header check boxes for selection,
    /// and selection changes reported with the added and removed items.
    /// </summary>
    public class TelvimexTable : DataGrid
    {
        public static readonly DependencyProperty ActivatedItemProperty =
            DependencyProperty.Register("ActivatedItem", typeof(object), typeof(TelvimexTable), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        static TelvimexTable()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(TelvimexTable), new FrameworkPropertyMetadata(typeof(TelvimexTable)));
        }

        public object ActivatedItem
        {
            get { return GetValue(ActivatedItemProperty); }
            set { SetValue(ActivatedItemProperty, value); }
        }

        public bool ShowRowCheckBoxes { get; set; }

        public bool AllowShiftSelection { get; set; }

        public bool ShowGroupHeaderCheckBoxes { get; set; }

        public object FocusedItem { get; set; }

        public ICommand InternalDrilldownCommand { get; set; }

        protected bool IsSelectedItemsChanging { get; private set; }

        protected virtual bool InternalShowGroupHeaderCheckBoxes
        {
            get { return false; }
        }

        public virtual void SelectFirstRowIfHasItems()
        {
        }

        protected virtual void UpdateItemsSource(IEnumerable newItemsSource)
        {
        }

        protected virtual void OnSelectionChanged(SelectionChangedExtendedEventArgs e)
        {
        }
    }
}
