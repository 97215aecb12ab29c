namespace Telvimex.LabCore.UI.Renderer.Controls.Breadcrumb
{
  using System.Windows;
  using System.Windows.Controls;
  using System.Windows.Input;

  /// <summary>
  /// Represents an activate-able item in the "breadcrumb" path selection.
  /// </summary>
  public class BreadcrumbItemsControlItem : ContentControl
  {
    /// <summary>
    /// Identifies the IsActivatedProperty DependencyProperty
    /// </summary>
    public static readonly DependencyProperty IsActivatedProperty =
      DependencyProperty.Register(
        "IsActivated",
        typeof(bool),
        typeof(BreadcrumbItemsControlItem),
        new PropertyMetadata(false));

    /// <summary>
    /// Identifies the BreadcrumbCommandProperty DependencyProperty
    /// </summary>
    public static readonly DependencyProperty BreadcrumbCommandProperty =
      DependencyProperty.Register(
        "BreadcrumbCommand",
        typeof(ICommand),
        typeof(BreadcrumbItemsControlItem),
        new PropertyMetadata(null));

    /// <summary>
    /// Identifies the BreadcrumbCommandParameterProperty DependencyProperty
    /// </summary>
    public static readonly DependencyProperty BreadcrumbCommandParameterProperty =
      DependencyProperty.Register(
        "BreadcrumbCommandParameter",
        typeof(object),
        typeof(BreadcrumbItemsControlItem),
        new PropertyMetadata(null));

    /// <summary>
    /// Identifies the BreadcrumbAutomationIdProperty dependency Property.
    /// </summary>
    public static readonly DependencyProperty BreadcrumbAutomationIdProperty =
      DependencyProperty.Register(
        "BreadcrumbAutomationId",
        typeof(string),
        typeof(BreadcrumbItemsControlItem),
        new PropertyMetadata(null));

    /// <summary>
    /// Initializes the <see cref="BreadcrumbItemsControlItem"/> class.
    /// </summary>
    static BreadcrumbItemsControlItem()
    {
      // Points the default style lookup at this type, so the theme's implicit style keyed by
      // BreadcrumbItemsControlItem is applied instead of the plain ContentControl style.
      DefaultStyleKeyProperty.OverrideMetadata(
        typeof(BreadcrumbItemsControlItem),
        new FrameworkPropertyMetadata(typeof(BreadcrumbItemsControlItem)));
    }

    /// <summary>
    /// Gets or sets a value indicating whether this is the last node in the breadcrumb.
    /// </summary>
    public bool IsActivated
    {
      get
      {
        // The unboxing cast is safe because the property is registered as bool with a default of
        // false, so GetValue never returns null here.
        return (bool)this.GetValue(IsActivatedProperty);
      }

      set
      {
        this.SetValue(IsActivatedProperty, value);
      }
    }

    /// <summary>
    /// Gets or sets the command that will be executed when a selection happens in the Breadcrumb.
    /// </summary>
    public ICommand BreadcrumbCommand
    {
      get
      {
        // Null by default; a template that binds to this must tolerate no command being set.
        return (ICommand)this.GetValue(BreadcrumbCommandProperty);
      }

      set
      {
        this.SetValue(BreadcrumbCommandProperty, value);
      }
    }

    /// <summary>
    /// Gets or sets the parameter passed down through the command.
    /// </summary>
    public object BreadcrumbCommandParameter
    {
      get
      {
        // Defaults to null, so a command receiving this parameter must accept null when nothing
        // was assigned.
        return this.GetValue(BreadcrumbCommandParameterProperty);
      }

      set
      {
        this.SetValue(BreadcrumbCommandParameterProperty, value);
      }
    }

    /// <summary>
    /// Gets or sets the Breadcrumb's automation id which can be used by the automation process.
    /// </summary>
    public string BreadcrumbAutomationId
    {
      get
      {
        // Null unless set; the default metadata supplies no id.
        return (string)this.GetValue(BreadcrumbAutomationIdProperty);
      }

      set
      {
        this.SetValue(BreadcrumbAutomationIdProperty, value);
      }
    }

    /// <summary>
    /// As an item receives/loses keyboard focus, give it a boost in z-order.
    /// </summary>
    /// <param name="e">The change event.</param>
    protected override void OnIsKeyboardFocusWithinChanged(DependencyPropertyChangedEventArgs e)
    {
      // The base call runs first so any focus-within handling in ContentControl still happens
      // before the z-order change.
      base.OnIsKeyboardFocusWithinChanged(e);
      if ((bool)e.NewValue)
      {
        // Items in a breadcrumb may overlap at their edges; raising the focused one to 10 keeps
        // its focus visuals on top of its neighbours, which stay at 0.
        Panel.SetZIndex(this, 10);
      }
      else
      {
        // Resets to 0 rather than restoring a previous value, so any z-index set elsewhere on the
        // item is lost once focus leaves it.
        Panel.SetZIndex(this, 0);
      }
    }
  }
}
