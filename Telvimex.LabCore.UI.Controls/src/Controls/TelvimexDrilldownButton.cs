/*
 * Turns a navigation request into a button that navigates. When NavigationRequest changes, the
 * request is copied, the navigation service is asked for a display-info object, and the internal
 * DisplayInfo* properties are bound to that object. Property-changed callbacks then merge each
 * DisplayInfo* value with its public counterpart (Visibility, IsRestricted, RestrictedMessage,
 * title, selection, icon) and write the result to the base button. A click runs NavigatingCommand,
 * which can cancel, then BeginNavigate; NavigatedCommand runs when navigation completes. Loaded
 * and Unloaded events forward lifetime notifications to the current display info, and design mode
 * shows only a title built from the request's file name.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Windows;
using System.Windows.Input;
using Telvimex.LabCore.UI.ActionRequesters;
using Telvimex.LabCore.UI.Controls.ActionRequesters;
using Telvimex.LabCore.UI.Controls.Extensions;
using Telvimex.LabCore.UI.Controls.Interfaces;
using Telvimex.LabCore.UI.Controls.Navigation;
using Telvimex.LabCore.UI.Controls.Tools;
using Telvimex.LabCore.UI.Navigation;

// ReSharper disable InconsistentNaming
#pragma warning disable RCS1123
#pragma warning disable S1121
#pragma warning disable RCS1244

namespace Telvimex.LabCore.UI.Controls.Controls
{
  /// <summary>
  /// Defines a drill down button that should be used on an <see cref="ITelvimexDialog"/>.
  /// </summary>
  public partial class TelvimexDrilldownButton : TelvimexButton
  {
    /// <summary>
    /// Identifies the <see cref="IsSelectedProperty"/> dependency property.
    /// </summary>
    public static readonly DependencyProperty IsSelectedProperty = DependencyProperty.Register(
        nameof(IsSelected),
        typeof(bool?),
        typeof(TelvimexDrilldownButton),
        new PropertyMetadata(null, IsSelectedPropertyChanged));

    /// <summary>
    /// Identifies the <see cref="TextBlockTextProperty"/> dependency property.
    /// </summary>
    public static readonly DependencyProperty TextBlockTextProperty = DependencyProperty.Register(
        nameof(TextBlockText),
        typeof(string),
        typeof(TelvimexDrilldownButton),
        new PropertyMetadata(null));

    /// <summary>
    /// Identifies the <see cref="TextBlockTitleProperty"/> dependency property.
    /// </summary>
    public static readonly DependencyProperty TextBlockTitleProperty = DependencyProperty.Register(
        nameof(TextBlockTitle),
        typeof(string),
        typeof(TelvimexDrilldownButton),
        new PropertyMetadata(null, TitlePropertyChanged));

    ///<summary>
    /// Identifies the <see cref="NavigationRequestProperty"/> dependency property.
    ///</summary>
    public static readonly DependencyProperty NavigationRequestProperty = DependencyProperty.Register(
        nameof(NavigationRequest),
        typeof(RequestData),
        typeof(TelvimexDrilldownButton),
        new PropertyMetadata(null, (d, a) => ((TelvimexDrilldownButton)d).RequestChanged()));

    /// <summary>
    /// Bound to the current display info by SetButtonProperties and reset to defaults by
    /// ClearButtonProperties; the default of true keeps the button visible when there is no display
    /// info.
    /// </summary>
    internal static readonly DependencyProperty DisplayInfoIsVisibleProperty = DependencyProperty.Register(
        nameof(DisplayInfoIsVisible),
        typeof(bool),
        typeof(TelvimexDrilldownButton),
        new PropertyMetadata(true, VisibilityPropertyChanged));

    /// <summary>
    /// Read by IsEnabledCore; its callback re-coerces IsEnabled so the new value takes effect.
    /// </summary>
    internal static readonly DependencyProperty DisplayInfoIsEnabledProperty = DependencyProperty.Register(
        nameof(DisplayInfoIsEnabled),
        typeof(bool),
        typeof(TelvimexDrilldownButton),
        new PropertyMetadata(true, IsEnabledPropertyChanged));

    /// <summary>
    /// ORed with the public IsRestricted, so either one can restrict the base button.
    /// </summary>
    internal static readonly DependencyProperty DisplayInfoIsRestrictedProperty = DependencyProperty.Register(
        nameof(DisplayInfoIsRestricted),
        typeof(bool),
        typeof(TelvimexDrilldownButton),
        new PropertyMetadata(false, IsRestrictedPropertyChanged));

    /// <summary>
    /// Reaches the base button only while DisplayInfoIsRestricted is true; otherwise the public
    /// RestrictedMessage is used.
    /// </summary>
    internal static readonly DependencyProperty DisplayInfoRestrictedMessageProperty = DependencyProperty.Register(
        nameof(DisplayInfoRestrictedMessage),
        typeof(string),
        typeof(TelvimexDrilldownButton),
        new PropertyMetadata(null, RestrictedMessagePropertyChanged));

    /// <summary>
    /// Fallback title: ActualTitle takes TextBlockTitle first and uses this only when
    /// TextBlockTitle is null.
    /// </summary>
    internal static readonly DependencyProperty DisplayInfoTitleProperty = DependencyProperty.Register(
        nameof(DisplayInfoTitle),
        typeof(string),
        typeof(TelvimexDrilldownButton),
        new PropertyMetadata(null, TitlePropertyChanged));

    /// <summary>
    /// Fallback selection: ActualIsSelected uses this only when the nullable IsSelected is null.
    /// </summary>
    internal static readonly DependencyProperty DisplayInfoIsSelectedProperty = DependencyProperty.Register(
        nameof(DisplayInfoIsSelected),
        typeof(bool),
        typeof(TelvimexDrilldownButton),
        new PropertyMetadata(false, IsSelectedPropertyChanged));

    /// <summary>
    /// Not shown directly; CoerceIcon returns it when the base Icon value is null.
    /// </summary>
    internal static readonly DependencyProperty DisplayInfoIconProperty = DependencyProperty.Register(
        nameof(DisplayInfoIcon),
        typeof(object),
        typeof(TelvimexDrilldownButton),
        new PropertyMetadata(null, DisplayInfoIconPropertyChanged));

    /// <summary>
    /// Written only by TitlePropertyChanged; the public ActualTitle property has a getter only.
    /// </summary>
    internal static readonly DependencyProperty ActualTitleProperty = DependencyProperty.Register(
        nameof(ActualTitle),
        typeof(string),
        typeof(TelvimexDrilldownButton),
        new PropertyMetadata(null));

    /// <summary>
    /// Written only by IsSelectedPropertyChanged; read when a click decides whether to restore an
    /// existing child.
    /// </summary>
    internal static readonly DependencyProperty ActualIsSelectedProperty = DependencyProperty.Register(
        nameof(ActualIsSelected),
        typeof(bool),
        typeof(TelvimexDrilldownButton),
        new PropertyMetadata(false));

    /// <summary>
    /// Identifies the <see cref="VisibilityProperty"/> dependency property.
    /// </summary>
    public static readonly DependencyProperty VisibilityProperty = DependencyProperty.Register(
        nameof(Visibility),
        typeof(Visibility),
        typeof(TelvimexDrilldownButton),
        new PropertyMetadata(Visibility.Visible, VisibilityPropertyChanged));

    /// <summary>
    /// Identifies the <see cref="IsRestrictedProperty"/> dependency property.
    /// </summary>
    public static readonly DependencyProperty IsRestrictedProperty = DependencyProperty.Register(
        nameof(IsRestricted),
        typeof(bool),
        typeof(TelvimexDrilldownButton),
        new PropertyMetadata(false, IsRestrictedPropertyChanged));

    /// <summary>
    /// Identifies the <see cref="RestrictedMessageProperty"/> dependency property.
    /// </summary>
    public static readonly DependencyProperty RestrictedMessageProperty = DependencyProperty.Register(
        nameof(RestrictedMessage),
        typeof(string),
        typeof(TelvimexDrilldownButton),
        new PropertyMetadata(null, RestrictedMessagePropertyChanged));

    ///<summary>
    /// Identifies the <see cref="CommandProperty"/> dependency property.
    ///</summary>
    public new static readonly DependencyProperty CommandProperty = DependencyProperty.Register(
        nameof(Command),
        typeof(ICommand),
        typeof(TelvimexDrilldownButton),
        new PropertyMetadata(null, (d, a) => ((TelvimexDrilldownButton)d).UpdateCommand()));

    /// <summary>
    /// Identifies the <see cref="NavigatingCommandProperty"/> dependency property.
    /// </summary>
    public static readonly DependencyProperty NavigatingCommandProperty = DependencyProperty.Register(
        nameof(NavigatingCommand),
        typeof(ICommand),
        typeof(TelvimexDrilldownButton),
        new PropertyMetadata(null));

    /// <summary>
    /// Identifies the <see cref="NavigatedCommandProperty"/> dependency property.
    /// </summary>
    public static readonly DependencyProperty NavigatedCommandProperty = DependencyProperty.Register(
        nameof(NavigatedCommand),
        typeof(ICommand),
        typeof(TelvimexDrilldownButton),
        new PropertyMetadata(null));

    /// <summary>
    /// Identifies the <see cref="TryRestoreChildBeforeNavigatingProperty"/> dependency property.
    /// </summary>
    public static readonly DependencyProperty TryRestoreChildBeforeNavigatingProperty = DependencyProperty.Register(
        nameof(TryRestoreChildBeforeNavigating),
        typeof(bool),
        typeof(TelvimexDrilldownButton),
        new PropertyMetadata(true));

    /// <summary>
    /// Navigation command built by SetButtonProperties; it becomes the base command only while the
    /// public Command is null.
    /// </summary>
    private ICommand authCommand;
    /// <summary>
    /// Display info for the current request, replaced on each request change; it receives lifetime
    /// notifications when it implements INavigationDisplayLifetimeAware.
    /// </summary>
    private INavigationDisplayInfo currentDisplayInfo;
    /// <summary>
    /// Resolved once from the service locator and then reused; if it cannot be resolved,
    /// RequestChanged leaves the button unchanged.
    /// </summary>
    private IControlNavigationService navigationService;
    private bool isLoaded;

    static TelvimexDrilldownButton()
    {
      // Points the default style key at this type, so the theme style for the drilldown button
      // applies instead of the base button's style.
      DefaultStyleKeyProperty.OverrideMetadata(typeof(TelvimexDrilldownButton), new FrameworkPropertyMetadata(typeof(TelvimexDrilldownButton)));
      // Adds coercion to Icon so that a null icon falls back to the icon from the display info.
      IconProperty.OverrideMetadata(typeof(TelvimexDrilldownButton), new UIPropertyMetadata(null, null, CoerceIcon));
    }

    ///<summary>
    /// Initializes a new instance of the <see cref="TelvimexDrilldownButton"/> class.
    ///</summary>
    public TelvimexDrilldownButton()
    {
      // Loaded and Unloaded drive IsLoaded, which in turn notifies a lifetime-aware display info.
      Loaded += DrilldownButtonLoaded;
      Unloaded += DrilldownButtonUnloaded;

      AutoResizeOnIconOnly = false;
    }

    /// <summary>
    /// Gets or sets the command this <see cref="TelvimexDrilldownButton"/> should execute when clicked.
    /// </summary>
    public new ICommand Command
    {
      get { return (ICommand)GetValue(CommandProperty); }
      // Its callback runs UpdateCommand, so an explicit command overrides the navigation command
      // and clearing it brings the navigation command back.
      set { SetValue(CommandProperty, value); }
    }

    /// <summary>
    /// Gets or sets the <see cref="Visibility"/> of the control.
    /// </summary>
    public new Visibility Visibility
    {
      get { return (Visibility)GetValue(VisibilityProperty); }
      // This is a separate property that hides the base Visibility; its callback writes the merged
      // value to the base property.
      set { SetValue(VisibilityProperty, value); }
    }

    /// <summary>
    /// Gets or sets a value indicating whether this button has been marked as restricted.
    /// </summary>
    public bool IsRestricted
    {
      get { return (bool)GetValue(IsRestrictedProperty); }
      // Its callback ORs this with DisplayInfoIsRestricted and then recomputes the restricted
      // message.
      set { SetValue(IsRestrictedProperty, value); }
    }

    /// <summary>
    /// Gets or sets a short description of the restriction.
    /// </summary>
    public string RestrictedMessage
    {
      get { return (string)GetValue(RestrictedMessageProperty); }
      // Used for the base button only when the display info itself is not restricted.
      set { SetValue(RestrictedMessageProperty, value); }
    }

    /// <summary>
    /// Gets a value indicating whether this instance is enabled, but not necessarily visible.
    /// </summary>
    protected override bool IsEnabledCore
    {
      // Both must hold: a disabled parent, or a display info with IsEnabled false, disables the
      // button. For example, base true and display info false gives false.
      get { return base.IsEnabledCore && (bool)GetValue(DisplayInfoIsEnabledProperty); }
    }

    /// <summary>
    /// Gets or sets whether resources are loaded into memory and are originating from a call to navigate. 
    /// </summary>
    protected bool IsLoaded
    {
      get { return isLoaded; }
      set
      {
        // Acting only on a real change means that repeated Loaded or Unloaded events never send
        // duplicate notifications.
        if (isLoaded != value)
        {
          isLoaded = value;
          // Notification goes only to display info that implements the lifetime-aware interface;
          // other display info is left alone.
          if (currentDisplayInfo is INavigationDisplayLifetimeAware lifetimeAware)
          {
            if (value)
            {
              lifetimeAware.NotifyLoaded();
            }
            else
            {
              lifetimeAware.NotifyUnloaded();
            }
          }
        }
      }
    }

    ///<summary>
    /// Gets the actual title of the control.
    ///</summary>
    public string ActualTitle
    {
      get { return (string)GetValue(ActualTitleProperty); }
    }

    /// <summary>
    /// Gets or sets the navigating command.
    /// </summary>
    public ICommand NavigatingCommand
    {
      get { return (ICommand)GetValue(NavigatingCommandProperty); }
      set { SetValue(NavigatingCommandProperty, value); }
    }

    /// <summary>
    /// Gets or sets the navigated command.
    /// </summary>
    public ICommand NavigatedCommand
    {
      get { return (ICommand)GetValue(NavigatedCommandProperty); }
      set { SetValue(NavigatedCommandProperty, value); }
    }

    /// <summary>
    /// Gets or sets whether the control should restore an existing child.
    /// </summary>
    public bool TryRestoreChildBeforeNavigating
    {
      get { return (bool)GetValue(TryRestoreChildBeforeNavigatingProperty); }
      // At click time this is ANDed with ActualIsSelected to set RestoreChild on the navigation
      // arguments.
      set { SetValue(TryRestoreChildBeforeNavigatingProperty, value); }
    }

    ///<summary>
    /// Gets or sets a value indicating whether this instance is selected.
    ///</summary>
    public bool? IsSelected
    {
      // Null means the selection follows the display info; true or false overrides it.
      get { return (bool?)GetValue(IsSelectedProperty); }
      set { SetValue(IsSelectedProperty, value); }
    }

    ///<summary>
    /// Gets or sets the text block text.
    ///</summary>
    public string TextBlockText
    {
      get { return (string)GetValue(TextBlockTextProperty); }
      set { SetValue(TextBlockTextProperty, value); }
    }

    /// <summary>
    /// Gets or sets the content of the tooltip.
    /// </summary>
    public string TextBlockTitle
    {
      get { return (string)GetValue(TextBlockTitleProperty); }
      // Its callback recomputes ActualTitle, in which this value takes precedence over the
      // display-info title.
      set { SetValue(TextBlockTitleProperty, value); }
    }

    ///<summary>
    /// Gets or sets the navigation request used to generate the display info.
    ///</summary>
    public RequestData NavigationRequest
    {
      get { return (RequestData)GetValue(NavigationRequestProperty); }
      // Setting a new request runs RequestChanged, which rebuilds the display info, the bindings
      // and the navigation command.
      set { SetValue(NavigationRequestProperty, value); }
    }

    internal bool ActualIsSelected
    {
      get { return (bool)GetValue(ActualIsSelectedProperty); }
    }

    private ICommand AuthCommand
    {
      get { return authCommand; }
      // The setter refreshes the base command every time, so a new or cleared navigation command
      // takes effect immediately.
      set
      {
        authCommand = value;
        UpdateCommand();
      }
    }

    /// <summary>
    /// Has no body, so this button takes no action when the default style changes.
    /// </summary>
    protected override void DefaultStyleChanged(DefaultButtonStyle styleToApply)
    {
    }

    /// <summary>
    /// Has no body, so this button takes no action on the one-time layout update.
    /// </summary>
    protected override void LayoutUpdatedOnce()
    {
    }

    /// <summary>
    /// Replaces the display info in this order: unload the old one, obtain a new one or clear,
    /// bind, then load the new one. Keeping this order stops the old and new objects from both
    /// being active.
    /// </summary>
    private void RequestChanged()
    {
      if (Designer.IsDesignMode)
      {
        // The designer has no navigation service, so a local display info only shows the request's
        // file name as the title.
        currentDisplayInfo = new NavigationDisplayInfo
        {
          ResourceDisplayText = NavigationRequest != null ? GetTargetResourceName(NavigationRequest) : string.Empty,
        };
        // The property name comes from an expression, so the binding path follows the interface
        // property if it is renamed.
        var fullDisplayTextPropertyName = ReflectionTools.GetPropertyName((INavigationDisplayInfo n) => n.FullDisplayText);
        this.Bind(DisplayInfoTitleProperty, currentDisplayInfo, fullDisplayTextPropertyName);
      }
      else
      {
        var locator = ServiceLocator.Current;
        if (locator != null)
        {
          // Resolved lazily and cached; later request changes reuse the cached service.
          navigationService = navigationService ?? locator.TryResolve<IControlNavigationService>();
          if (navigationService != null)
          {
            // Disable existing current display info if needed
            if (IsLoaded)
            {
              // Only lifetime-aware display info is notified and cleared here; other display info
              // is replaced further down.
              if (currentDisplayInfo is INavigationDisplayLifetimeAware lifetimeAware)
              {
                lifetimeAware.NotifyUnloaded();
                currentDisplayInfo = null;
              }
            }

            // Get new current display info and update properties from it
            if (NavigationRequest != null)
            {
              // Works on a copy, so adding the action requester does not change the parameters of
              // the request bound to NavigationRequest.
              var requestData = CopyRequest(NavigationRequest);
              // RequestData's constructor turns null parameters into an empty collection, so
              // Parameters is not null here.
              requestData.Parameters.WellKnown().ActionRequester = new ControlActionRequester(this);

              // When the service returns no display info, a placeholder showing the
              // page-not-available text is used.
              currentDisplayInfo = navigationService.GetNavigationDisplayInfo(requestData)
                                   ?? new NavigationDisplayInfo
                                   {
                                     ResourceDisplayText = Telvimex.LabCore.UI.Controls.Resources.PageNotAvailable,
                                   };
              SetButtonProperties(requestData, navigationService);
            }
            else
            {
              // With no request, the navigation command is dropped and the DisplayInfo* values
              // return to their defaults: visible, enabled, not restricted, no message, no title,
              // not selected.
              ClearButtonProperties();
            }

            // Enable new current display info if needed
            if (IsLoaded)
            {
              if (currentDisplayInfo is INavigationDisplayLifetimeAware lifetimeAware)
              {
                // Called only after the bindings are set up, so the new display info becomes
                // active already bound.
                lifetimeAware.NotifyLoaded();
              }
            }
          }
        }
      }
    }

    private void ClearButtonProperties()
    {
      // Setting AuthCommand through its property refreshes the base command, which then falls back
      // to the public Command alone.
      AuthCommand = null;
      this.ClearValue(DisplayInfoIsVisibleProperty);
      this.ClearValue(DisplayInfoIsEnabledProperty);
      this.ClearValue(DisplayInfoIsRestrictedProperty);
      this.ClearValue(DisplayInfoRestrictedMessageProperty);
      this.ClearValue(DisplayInfoTitleProperty);
      this.ClearValue(DisplayInfoIsSelectedProperty);
    }

    private void SetButtonProperties(RequestData requestData, IControlNavigationService controlNavigationService)
    {
      // Taken once here and captured by the command, so navigation uses the provider that was
      // found when the request was set.
      var serviceProvider = this.GetServiceProvider();
      AuthCommand = new DelegateCommand(() =>
      {
        // The arguments are built at click time, so RestoreChild reads the current
        // TryRestoreChildBeforeNavigating and selection values.
        var args = new ControlNavigationArgs(requestData)
        {
          RestoreChild = TryRestoreChildBeforeNavigating && ActualIsSelected,
          ServiceProvider = serviceProvider,
          ErrorTarget = this,
          CompletedAction = ExecuteNavigatedCommand,
        };
        // A navigating handler that sets Cancel stops BeginNavigate; NavigatedCommand then never
        // runs for that click.
        if (ExecuteNavigatingCommand())
        {
          controlNavigationService.BeginNavigate(args);
        }
      });

      var isVisiblePropertyName
          = ReflectionTools.GetPropertyName((INavigationDisplayInfo n) => n.IsVisible);
      var isEnabledPropertyName
          = ReflectionTools.GetPropertyName((INavigationDisplayInfo n) => n.IsEnabled);
      var isRestrictedPropertyName
          = ReflectionTools.GetPropertyName((INavigationDisplayInfo n) => n.IsRestricted);
      var restrictedMessagePropertyName
          = ReflectionTools.GetPropertyName((INavigationDisplayInfo n) => n.RestrictedMessage);
      var fullDisplayTextPropertyName
          = ReflectionTools.GetPropertyName((INavigationDisplayInfo n) => n.FullDisplayText);
      var iconPropertyName
          = ReflectionTools.GetPropertyName((INavigationDisplayInfo n) => n.Icon);
      // Each DisplayInfo* property now follows the current display info, and its change callback
      // merges the new value into the base button.
      this.Bind(DisplayInfoIsVisibleProperty, currentDisplayInfo, isVisiblePropertyName);
      this.Bind(DisplayInfoIsEnabledProperty, currentDisplayInfo, isEnabledPropertyName);
      this.Bind(DisplayInfoIsRestrictedProperty, currentDisplayInfo, isRestrictedPropertyName);
      this.Bind(DisplayInfoRestrictedMessageProperty, currentDisplayInfo, restrictedMessagePropertyName);
      this.Bind(DisplayInfoTitleProperty, currentDisplayInfo, fullDisplayTextPropertyName);
      this.Bind(DisplayInfoIconProperty, currentDisplayInfo, iconPropertyName);

      // The selection binding is set only when both the service provider and a binding helper are
      // available; otherwise DisplayInfoIsSelected keeps its current value.
      if (serviceProvider != null)
      {
        var bindingHelper = serviceProvider.GetService(typeof(IChildResourceBindingHelper)) as IChildResourceBindingHelper;
        if (bindingHelper != null)
        {
          // The helper is keyed by the target's file name; for example, a request URI ending in
          // /screens/Orders.xaml gives Orders.xaml.
          SetBinding(DisplayInfoIsSelectedProperty, bindingHelper.GetDrilldownSelectionBinding(GetTargetResourceName(NavigationRequest)));
        }
      }
    }

    /// <summary>
    /// Returns true when no navigating command is set; otherwise it passes the DataContext in
    /// cancelable arguments and returns false if the handler set Cancel.
    /// </summary>
    private bool ExecuteNavigatingCommand()
    {
      var command = NavigatingCommand;
      if (command != null)
      {
        var args = new NavigatingCancelEventArgs(DataContext);
        command.Execute(args);
        return !args.Cancel;
      }

      return true;
    }

    /// <summary>
    /// Passed as CompletedAction, so it runs with the response status after navigation finishes; it
    /// does nothing when no NavigatedCommand is set.
    /// </summary>
    private void ExecuteNavigatedCommand(ResponseStatus responseStatus)
    {
      var command = NavigatedCommand;
      if (command != null)
      {
        var args = new NavigatedEventArgs(DataContext, responseStatus);
        command.Execute(args);
      }
    }

    private void DrilldownButtonLoaded(object sender, RoutedEventArgs e)
    {
      IsLoaded = true;
    }

    private void DrilldownButtonUnloaded(object sender, RoutedEventArgs e)
    {
      IsLoaded = false;
    }

    private void UpdateCommand()
    {
      // The public Command wins; the navigation command is used only when Command is null.
      base.Command = Command ?? authCommand;
    }

    /// <summary>
    /// A null base value is replaced by the display-info icon, so an Icon set explicitly always
    /// takes precedence.
    /// </summary>
    private static object CoerceIcon(DependencyObject obj, object baseValue)
    {
      if (obj != null && baseValue == null)
      {
        return obj.GetValue(DisplayInfoIconProperty);
      }

      return baseValue;
    }

    private static void DisplayInfoIconPropertyChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
    {
      // Re-running coercion makes a new display-info icon appear whenever Icon itself is null.
      obj.CoerceValue(IconProperty);
    }

    /// <summary>
    /// Shared by Visibility and DisplayInfoIsVisible, so a change to either one recomputes the base
    /// visibility.
    /// </summary>
    private static void VisibilityPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
      var telvimexDrilldownButton = (TelvimexDrilldownButton)d;
      // Visible only if both are visible. For example, Visibility Visible with
      // DisplayInfoIsVisible false gives Collapsed, and Hidden with true also gives Collapsed.
      bool useAlternateVisiblity = telvimexDrilldownButton.Visibility == Visibility.Visible &&
                                   (bool)telvimexDrilldownButton.GetValue(DisplayInfoIsVisibleProperty);
      ((TelvimexButton) d).Visibility = useAlternateVisiblity ? Visibility.Visible : Visibility.Collapsed;
    }

    [SuppressMessage("ReSharper", "UnusedParameter.Local")]
    private static void IsEnabledPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
      var telvimexDrilldownButton = (TelvimexDrilldownButton)d;
      // IsEnabled is coerced through IsEnabledCore, so re-coercing applies the new
      // DisplayInfoIsEnabled value.
      telvimexDrilldownButton.CoerceValue(IsEnabledProperty);
    }

    private static void IsRestrictedPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
      var tile = (TelvimexDrilldownButton)d;
      // The cast to the base type reaches the base IsRestricted and RestrictedMessage, which the
      // members of this class hide.
      var telvimex = (TelvimexButton)d;
      // For example, a public IsRestricted of false with a display-info restriction of true sets
      // the base button as restricted.
      telvimex.IsRestricted = tile.IsRestricted || (bool)tile.GetValue(DisplayInfoIsRestrictedProperty);
      MergeRestrictedMessage(tile, telvimex);
    }

    private static void RestrictedMessagePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
      var tile = (TelvimexDrilldownButton)d;
      var telvimex = (TelvimexButton)d;
      MergeRestrictedMessage(tile, telvimex);
    }

    private static void TitlePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
      var uc = (TelvimexDrilldownButton)d;
      // Null falls through to the display-info title: a TextBlockTitle of null and a display-info
      // title of "Orders" give "Orders".
      uc.SetValue(ActualTitleProperty, uc.GetValue(TextBlockTitleProperty) ?? uc.GetValue(DisplayInfoTitleProperty));
    }

    /// <summary>
    /// Returns null for a null request; otherwise returns the last segment of the URI's local path.
    /// </summary>
    private static string GetTargetResourceName(RequestData navigationRequest)
    {
      if (navigationRequest == null)
      {
        return null;
      }

      return Path.GetFileName(navigationRequest.RequestUri.LocalPath);
    }

    private static void IsSelectedPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
    {
      if (sender is TelvimexDrilldownButton drilldown)
      {
        // Both IsSelected and DisplayInfoIsSelected use this callback; a null IsSelected takes the
        // display-info value.
        drilldown.SetValue(ActualIsSelectedProperty, drilldown.GetValue(IsSelectedProperty) ?? drilldown.GetValue(DisplayInfoIsSelectedProperty));
      }
    }

    /// <summary>
    /// The message follows whichever source causes the restriction: the display-info message while
    /// the display info is restricted, the public message otherwise.
    /// </summary>
    private static void MergeRestrictedMessage(TelvimexDrilldownButton d, TelvimexButton e)
    {
      if ((bool)d.GetValue(DisplayInfoIsRestrictedProperty))
      {
        e.RestrictedMessage = (string)d.GetValue(DisplayInfoRestrictedMessageProperty);
      }
      else
      {
        e.RestrictedMessage = d.RestrictedMessage;
      }
    }

    /// <summary>
    /// Builds new parameter objects with the same name, value, value type, persistence and scope,
    /// so changes to the copy do not reach the original. Only RequestUri, the parameters, Direction
    /// and IsJournaled are carried over.
    /// </summary>
    private static RequestData CopyRequest(RequestData request)
    {
      ParameterCollection clonedParameters = null;
      if (request.Parameters != null)
      {
        clonedParameters = new ParameterCollection(request.Parameters.Select(parameter =>
          new SimpleParameter(parameter.Name, parameter.Value, parameter.ValueType)
          {
            IsPersistent = parameter.IsPersistent,
            Scope = parameter.Scope,
          }));
      }

      return new RequestData(request.RequestUri, clonedParameters)
      {
        Direction = request.Direction,
        IsJournaled = request.IsJournaled,
      };
    }
  }
}
