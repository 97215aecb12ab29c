/*
 * Routes clicks on the button by modifier keys: Ctrl toggles the row's selection through the
 * owning table, Shift replays a left mouse-down on the row's first cell so the grid applies its
 * own selection, and a plain click runs the drilldown command, then focuses the row and records it
 * with the focus listener.
 */
namespace Telvimex.LabCore.UI.Controls.Controls
{
  using System.Linq;
  using System.Windows;
  using System.Windows.Controls;
  using System.Windows.Input;
  using Tools;

  /// <summary>
  /// A drilldown button which handles clicking in table cells
  /// </summary>
  public class TelvimexTableDrilldownButton : TelvimexIconOnlyDrilldownButton
  {
    static TelvimexTableDrilldownButton()
    {
      DefaultStyleKeyProperty.OverrideMetadata(typeof(TelvimexTableDrilldownButton), new FrameworkPropertyMetadata(typeof(TelvimexTableDrilldownButton)));
    }

    public TelvimexTableDrilldownButton()
    {
      // Double clicks are marked handled so they never reach the surrounding row.
      MouseDoubleClick += (sender, args) => { args.Handled = true; };
    }

    /// <summary>
    /// Called when [click].
    /// </summary>
    protected override void OnClick()
    {
      // These are exact comparisons, so Ctrl+Shift matches neither branch and runs the drilldown
      // instead.
      if (Keyboard.Modifiers == ModifierKeys.Control)
      {
        var row = this.FindParent<TelvimexTableRow>();
        var table = this.FindParent<TelvimexTable>();
        // Passing the inverse of the row's IsSelected makes the click a toggle.
        table.TrySelectAndActivateItem(row.DataContext, !row.IsSelected);
      }
      else if (Keyboard.Modifiers == ModifierKeys.Shift)
      {
        var row = this.FindParent<TelvimexTableRow>();
        var selectedDataGridCell = row.GetDescendants<DataGridCell>().FirstOrDefault();
        if (selectedDataGridCell != null)
        {
          // The synthetic event has timestamp 0 and names the cell as its source.
          selectedDataGridCell.RaiseEvent(new MouseButtonEventArgs(Mouse.PrimaryDevice, 0, MouseButton.Left) { RoutedEvent = Mouse.MouseDownEvent, Source = selectedDataGridCell });
        }
      }
      else if (this.DrilldownCommand != null && this.DrilldownCommand.CanExecute(this.CommandParameter))
      {
        this.DrilldownCommand.Execute(this.CommandParameter);
        this.TrackFocusOnDrilldown();
      }
    }

    private void TrackFocusOnDrilldown()
    {
      var row = this.FindParent<TelvimexTableRow>();
      if (row != null)
      {
        UpdateFocusListener(row);
      }
    }

    private static void UpdateFocusListener(Control control)
    {
      control.Focus();
      var serviceLocator = ServiceLocator.Current;
      if (serviceLocator != null)
      {
        // If no focus listener is registered, the row is still focused but not recorded.
        var focusListener = serviceLocator.TryResolve<IFocusListener>();
        if (focusListener != null)
        {
          focusListener.LastFocusedRootElement = control;
        }
      }
    }
  }
}
