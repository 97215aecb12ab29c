namespace Telvimex.LabCore.UI.Controls.Controls
{
  using System.Diagnostics;
  using System.Linq;
  using System.Reflection;
  using System.Windows;
  using System.Windows.Controls;
  using System.Windows.Input;
  using System.Windows.Media;
  using Extensions;
  using Tools;

  /// <summary>
  /// Represents a row in a table
  /// </summary>
  [DebuggerDisplay("{DataContext.ToString()} {IsSelected}")]
  public class TelvimexTableRow : DataGridRow
  {
    #region Fields

    /// <summary>
    /// Identifies the <see cref="IsActivated"/> dependency property.
    /// </summary>
    public static readonly DependencyProperty IsActivatedProperty = DependencyProperty.Register(
        "IsActivated",
        typeof(bool),
        typeof(TelvimexTableRow),
        new PropertyMetadata(default(bool)));

    /// <summary>
    /// The activated item property
    /// </summary>
    public static readonly DependencyProperty ActivatedItemProperty = DependencyProperty.Register(
        "ActivatedItem",
        typeof(object),
        typeof(TelvimexTableRow),
        new PropertyMetadata(null, ActivatedItemChanged));

    /// <summary>
    /// The owner table property
    /// </summary>
    public static readonly DependencyProperty OwnerTableProperty = DependencyProperty.Register(
      "OwnerTable",
      typeof(TelvimexTable),
      typeof(TelvimexTableRow),
      new PropertyMetadata(null));

    /// <summary>
    /// Looked up once by name through reflection because the method is not public; the value is
    /// null when the running framework has no such method, which HandleRowSelectionOnEdit checks
    /// before invoking.
    /// </summary>
    private static readonly MethodInfo SelectRowMethodOnGrid = typeof(DataGrid).GetMethod("HandleSelectionForCellInput", BindingFlags.NonPublic | BindingFlags.Instance);

    /// <summary>
    /// Also looked up by name and not null-checked before use, so OnMouseLeftButtonDown throws if
    /// the framework lacks this method.
    /// </summary>
    private static readonly MethodInfo SelectRowMethod = typeof(DataGridCell).GetMethod("OnAnyMouseLeftButtonDown", BindingFlags.NonPublic | BindingFlags.Instance);

    private Button drilldownButton;
    #endregion

    /// <summary>
    /// Initializes static members of the <see cref="TelvimexTableRow"/> class.
    /// </summary>
    static TelvimexTableRow()
    {
      // Points the default style lookup at this type so the row gets its own template, including
      // the part named DrilldownButton.
      DefaultStyleKeyProperty.OverrideMetadata(typeof(TelvimexTableRow), new FrameworkPropertyMetadata(typeof(TelvimexTableRow)));
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="TelvimexTableRow"/> class.
    /// </summary>
    /// <param name="table">The table.</param>
    public TelvimexTableRow(TelvimexTable table)
    {
      // OwnerTable must be set before the bindings below, because each binding reads it as its
      // source.
      this.OwnerTable = table;

      // Keeps ActivatedItem in step with the table, so every row re-evaluates IsActivated whenever
      // the table's activated item changes.
      this.Bind(ActivatedItemProperty, this.OwnerTable, TelvimexTable.ActivatedItemProperty);
      this.Bind(MaxHeightProperty, this.OwnerTable, TelvimexTable.MaxRowHeightProperty);
      this.Bind(MinHeightProperty, this.OwnerTable, DataGrid.MinRowHeightProperty);
      // Registered with handledEventsToo set to true, because the handler only acts on presses
      // that a cell editor has already marked handled.
      this.AddHandler(MouseLeftButtonDownEvent, new MouseButtonEventHandler(this.HandleRowSelectionOnEdit), true);
    }

    #region Properties

    /// <summary>
    /// Gets or sets the owner table.
    /// </summary>
    /// <value>
    /// The owner table.
    /// </value>
    /// <dependencyPropertyField>OwnerTableProperty</dependencyPropertyField>
    public TelvimexTable OwnerTable
    {
      get { return (TelvimexTable)this.GetValue(OwnerTableProperty); }
      set { this.SetValue(OwnerTableProperty, value); }
    }

    /// <summary>
    /// Gets or sets the activated item.
    /// </summary>
    /// <value>
    /// The activated item.
    /// </value>
    /// <dependencyPropertyField>ActivatedItemProperty</dependencyPropertyField>
    public object ActivatedItem
    {
      get { return this.GetValue(ActivatedItemProperty); }
      set { this.SetValue(ActivatedItemProperty, value); }
    }

    /// <summary>
    /// Gets or sets a value indicating whether this instance is activated.
    /// </summary>
    /// <value>
    /// <c>true</c> if this instance is activated; otherwise, <c>false</c>.
    /// </value>
    /// <dependencyPropertyField>IsActivatedProperty</dependencyPropertyField>
    public bool IsActivated
    {
      get { return (bool)this.GetValue(IsActivatedProperty); }
      set { this.SetValue(IsActivatedProperty, value); }
    }
    #endregion

    #region Methods

    /// <summary>
    /// Sets the focus.
    /// </summary>
    internal void SetFocus()
    {
      var cell = TelvimexVisualTreeWalker.FindControlType<DataGridCell>(this);
      UITools.Focus(cell);
    }

    /// <summary>
    /// Raises a click
    /// </summary>
    internal void RaiseSelection()
    {
      // Builds a synthetic left press so the row runs the same selection path as a real click; it
      // goes straight to the override, not through event routing.
      this.OnMouseLeftButtonDown(new MouseButtonEventArgs(Mouse.PrimaryDevice, 0, MouseButton.Left) { RoutedEvent = MouseDownEvent });
    }

    /// <summary>
    /// Called when selected.
    /// Overriden to select all cells.
    /// </summary>
    /// <param name="e">An instance containing the event data.</param>
    protected override void OnSelected(RoutedEventArgs e)
    {
      // The table is told a cell selection update is in progress for the loop below; the finally
      // block always clears the flag, even when a cell throws.
      this.OwnerTable.UpdateCellSelection(true);
      try
      {
        // Only cells not yet selected are touched, so already selected cells raise no repeat
        // change.
        var cells = this.GetVisualDescendants<DataGridCell>().Where(x => !x.IsSelected).ToList();
        cells.ForEach(x => x.SetValue(DataGridCell.IsSelectedProperty, true));
      }
      finally
      {
        this.OwnerTable.UpdateCellSelection(false);
      }

      // The base call comes after the cells are marked, so listeners of the row selection already
      // see the whole row selected.
      base.OnSelected(e);
    }

    /// <summary>
    /// Is called on double click
    /// Overriden to handle drilldown btn double clicks.
    /// </summary>
    /// <param name="e">The <see cref="MouseButtonEventArgs"/> instance containing the event data.</param>
    protected override void OnMouseDoubleClick(MouseButtonEventArgs e)
    {
      Guard.ArgumentIsNotNull(e, () => e);

      // Overriden to handle drilldown btn double clicks
      var drilldownBtns = e.GetPosition(this).FindElementsInHostCoordinates(this).OfType<TelvimexTableDrilldownButton>();
      // A double click on a drilldown button is swallowed here so it does not also start an edit
      // or drill into the row.
      if (drilldownBtns.Any())
      {
        e.Handled = true;
        return;
      }

      base.OnMouseDoubleClick(e);
    }

    /// <summary>
    /// In case of checkboxes, the selection gets overriden immediately, but all still selected rows are mirrored via the <see cref="DataGrid.SelectionChanged"/> event
    /// So we need to make sure, we are a little earlier and re-completing the previous state, so when the selection gets mirrored
    /// we can see if the user really changed the overriden values, or the previous ones being still selected and its just the mirrow.
    /// </summary>
    /// <param name="e">The <see cref="MouseButtonEventArgs"/> instance containing the event data.</param>
    protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
    {
      Guard.ArgumentIsNotNull(e, () => e);

      var dataGridCell = this.GetDataGridCell(e);
      if (dataGridCell != null)
      {
        // Runs the cell's own press handling before the base row logic, so the selection is
        // restored before the grid mirrors it through SelectionChanged.
        SelectRowMethod.Invoke(dataGridCell, new object[] { e });
      }

      base.OnMouseLeftButtonDown(e);
    }

    /// <summary>
    /// Handles the row selection while a cell is edited.
    /// </summary>
    /// <param name="sender">The sender.</param>
    /// <param name="args">The <see cref="MouseButtonEventArgs"/> instance containing the event data.</param>
    private void HandleRowSelectionOnEdit(object sender, MouseButtonEventArgs args)
    {
      // Only presses already handled matter, and only when the table has at least one editable
      // column.
      if (!args.Handled || !this.OwnerTable.Columns.OfType<TelvimexTableEditableColumnBase>().Any())
      {
        return;
      }

      var cell = this.GetDataGridCell(args);
      // The cell is not null-checked; GetDataGridCell returns null only when the row has no cells
      // at all.
      var column = cell.Column as TelvimexTableEditableColumnBase;

      // Control is left out so the grid's normal add-to-selection behavior applies to Ctrl clicks.
      if (column == null || !column.EditMode || SelectRowMethodOnGrid == null || Keyboard.Modifiers == ModifierKeys.Control)
      {
        return;
      }

      // The arguments are the cell and three flags passed in the order the non-public grid method
      // expects them.
      SelectRowMethodOnGrid.Invoke(this.OwnerTable, new object[] { cell, false, true, false });
    }

    /// <summary>
    /// Returns the cell under the mouse or, if the point hits no cell, the row's first cell; it is
    /// null only when the row has no cells.
    /// </summary>
    private DataGridCell GetDataGridCell(MouseEventArgs e)
    {
      var mouse = e.GetPosition(this);
      var res = default(DataGridCell);
      VisualTreeHelper.HitTest(
        this,
        null,
        hitResult =>
        {
          // The hit is often a child inside the cell, so the search walks up to the enclosing
          // cell.
          var cell = hitResult.VisualHit.FindParent<DataGridCell>();
          if (cell != null)
          {
            res = cell;
            return HitTestResultBehavior.Stop;
          }

          return HitTestResultBehavior.Continue;
        },
        new PointHitTestParameters(mouse));

      return res ?? this.GetVisualDescendants<DataGridCell>().FirstOrDefault();
    }

    /// <summary>
    /// Called when [item changed].
    /// </summary>
    /// <param name="oldItem">The old item.</param>
    /// <param name="newItem">The new item.</param>
    protected override void OnItemChanged(object oldItem, object newItem)
    {
      base.OnItemChanged(oldItem, newItem);

      // A recycled row gets a new item, so the activated state has to be computed again for it.
      this.UpdateIsActivated(newItem);
    }

    /// <summary>
    /// Called one the template was applied.
    /// </summary>
    public override void OnApplyTemplate()
    {
      base.OnApplyTemplate();

      this.drilldownButton = this.GetTemplateChild("DrilldownButton") as TelvimexTableDrilldownButton; 

      // The button's command comes from the table, so all rows share one drilldown handler.
      if (this.drilldownButton != null) this.drilldownButton.Bind(TelvimexIconOnlyDrilldownButton.DrilldownCommandProperty, this.OwnerTable, TelvimexTable.InternalDrilldownCommandProperty);
    }

    /// <summary>
    /// Called when [activated item changed].
    /// </summary>
    /// <param name="dependencyObject">The dependency object.</param>
    /// <param name="args">The <see cref="DependencyPropertyChangedEventArgs"/> instance containing the event data.</param>
    private static void ActivatedItemChanged(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs args)
    {
      var row = dependencyObject as TelvimexTableRow;

      // Compares against DataContext, which holds the row's item.
      row?.UpdateIsActivated(row.DataContext);
    }

    /// <summary>
    /// Updates the is activated.
    /// </summary>
    /// <param name="newValue">The new value.</param>
    private void UpdateIsActivated(object newValue)
    {
      // Reference equality via object ==, so an equal but different instance does not count as
      // activated.
      this.IsActivated = this.ActivatedItem == newValue;
    }

    #endregion
  }
}
