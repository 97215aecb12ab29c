namespace Telvimex.LabCore.UI.Controls.Controls
{
  using System.Collections;
  using System.Windows.Controls;
  using System.Windows.Controls.Primitives;

  /// <summary>
  /// Wrapper class around <see cref="SelectionChangedEventArgs"/> used for some specific states of the grid table
  /// we had to achieve that the event could pass informations about itself
  /// </summary>
  public class SelectionChangedExtendedEventArgs : SelectionChangedEventArgs
  {
    /// <summary>
    /// Initializes a new instance of the <see cref="SelectionChangedExtendedEventArgs"/> class.
    /// </summary>
    /// <param name="removedItems">The removed items.</param>
    /// <param name="addedItems">The added items.</param>
    /// <param name="isCheckBoxRaiser">Represents if the event was triggered by a click on a checkbox or not.</param>
    public SelectionChangedExtendedEventArgs(IList removedItems, IList addedItems, bool isCheckBoxRaiser)
      : base(Selector.SelectionChangedEvent, removedItems, addedItems)
    {
      // Only this constructor sets the flag; the other one always leaves it false.
      this.IsCheckBoxRaiser = isCheckBoxRaiser;
    }

    /// <summary>
    /// Gets or sets a value indicating whether this instance is check box raiser.
    /// </summary>
    /// <value>
    /// <c>true</c> if this instance is check box raiser; otherwise, <c>false</c>.
    /// </value>
    public bool IsCheckBoxRaiser { get; set; }

    /// <summary>
    /// Initializes a new instance of the <see cref="SelectionChangedExtendedEventArgs"/> class.
    /// </summary>
    /// <param name="e">The event args.</param>
    public SelectionChangedExtendedEventArgs(SelectionChangedEventArgs e) : base(e.RoutedEvent, e.RemovedItems, e.AddedItems)
    {
      // Keeps the grid's event so handlers can still reach it; OriginalEvent stays null when the
      // other constructor is used.
      this.OriginalEvent = e;
    }

    /// <summary>
    /// Gets the original event which was send from the grid
    /// </summary>
    /// <value>
    /// The original event.
    /// </value>
    public SelectionChangedEventArgs OriginalEvent { get; private set; }

    /// <summary>
    /// Gets or sets a value whether this event was triggered by a click on a group expander button
    /// </summary>
    public bool TriggeredByGroupExpanderButtonClick { get; set; }
  }
}
