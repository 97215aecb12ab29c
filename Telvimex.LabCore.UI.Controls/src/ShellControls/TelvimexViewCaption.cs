using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Telvimex.LabCore.Collections;
using Telvimex.LabCore.UI.MarkupExtensions;
using Telvimex.LabCore.UI.Parameterization.Mapping;
using Telvimex.LabCore.UI.Controls.Controls;


namespace Telvimex.LabCore.UI.Controls.ShellControls
{
  /// <summary>
  /// ITelvimexCaption implementation for a view caption.
  /// </summary>
  public class TelvimexViewCaption : FrameworkElement, ITelvimexCaption
  {
    #region DependencyProperties

    /// <summary>
    /// Identifies the <see cref="CaptionText"/> dependency property.
    /// </summary>
    public static readonly DependencyProperty CaptionTextProperty =
      DependencyProperty.Register("CaptionText", typeof(string), typeof(TelvimexViewCaption), new PropertyMetadata(null));

    /// <summary>
    /// Identifies the <see cref="Info"/> dependency property.
    /// </summary>
    public static readonly DependencyProperty InfoProperty =
      DependencyProperty.Register("Info", typeof(string), typeof(TelvimexViewCaption), new PropertyMetadata(null));

    /// <summary>
    /// Identifies the <see cref="PrintActions"/> dependency property.
    /// </summary>
    public static readonly DependencyProperty PrintActionsProperty =
      DependencyProperty.Register("PrintActions", typeof(ObservableCollection<TelvimexDropDownAction>), typeof(TelvimexViewCaption), new PropertyMetadata(PrintActionsPropertyChanged));

    /// <summary>
    /// Identifies the <see cref="PrintButtonVisible"/> dependency property.
    /// </summary>
    public static readonly DependencyProperty PrintButtonVisibleProperty =
      DependencyProperty.Register("PrintButtonVisible", typeof(bool), typeof(TelvimexViewCaption), new PropertyMetadata(false));

    /// <summary>
    /// Identifies the <see cref="PrintCommand"/> dependency property.
    /// </summary>
    public static readonly DependencyProperty PrintCommandProperty =
      DependencyProperty.Register("PrintCommand", typeof(ICommand), typeof(TelvimexViewCaption), new PropertyMetadata(null));

    /// <summary>
    /// Identifies the <see cref="PrintButtonHotspotId"/> dependency property.
    /// </summary>
    public static readonly DependencyProperty PrintButtonHotspotIdProperty =
      DependencyProperty.Register("PrintButtonHotspotId", typeof(string), typeof(TelvimexViewCaption), new PropertyMetadata(null));

    /// <summary>
    /// Identifies the <see cref="PrintIcon"/> dependency property.
    /// </summary>
    public static readonly DependencyProperty PrintIconProperty =
      DependencyProperty.Register("PrintIcon", typeof(Style),
                                  typeof(TelvimexViewCaption), new PropertyMetadata(IconExtension.ProvideValue(CuiIcon.Print)));
    #endregion

    /// <summary>
    /// static constructor
    /// </summary>
    static TelvimexViewCaption()
    {
      // need to override the default style key to get our own style
      DefaultStyleKeyProperty.OverrideMetadata(typeof(TelvimexViewCaption), new FrameworkPropertyMetadata(typeof(TelvimexViewCaption)));
    }

    /// <summary>
    /// constructor
    /// </summary>
    public TelvimexViewCaption()
    {
      // Each caption gets its own collection, since a default value in the metadata would be
      // shared by every instance. Setting it here also runs PrintActionsPropertyChanged, so the
      // collection is observed from the start.
      PrintActions = new ObservableCollection<TelvimexDropDownAction>();
    }

    /// <summary>
    /// Gets or sets the text in the view caption.
    /// </summary>
    /// <value>The text in the view caption.</value>
    public string CaptionText
    {
      // These wrappers only forward to the dependency properties. XAML and bindings call
      // GetValue/SetValue directly, so logic added here would not always run.
      get { return (string)GetValue(CaptionTextProperty); }
      set { SetValue(CaptionTextProperty, value); }
    }

    /// <summary>
    /// Gets or sets the information text.
    /// </summary>
    /// <value>The information text.</value>
    public string Info
    {
      get { return (string)GetValue(InfoProperty); }
      set { SetValue(InfoProperty, value); }
    }

    /// <summary>
    /// Gets or sets the print actions.
    /// </summary>
    /// <value>The print actions.</value>
    public ObservableCollection<TelvimexDropDownAction> PrintActions
    {
      get { return (ObservableCollection<TelvimexDropDownAction>)GetValue(PrintActionsProperty); }
      set { SetValue(PrintActionsProperty, value); }
    }

    /// <summary>
    /// Gets or sets a value indicating whether [print button visible].
    /// </summary>
    /// <value><c>true</c> if [print button visible]; otherwise, <c>false</c>.</value>
    public bool PrintButtonVisible
    {
      get { return (bool)GetValue(PrintButtonVisibleProperty); }
      set { SetValue(PrintButtonVisibleProperty, value); }
    }

    /// <summary>
    /// Gets or sets the print command.
    /// </summary>
    /// <value>The print command.</value>
    public ICommand PrintCommand
    {
      get { return (ICommand)GetValue(PrintCommandProperty); }
      set { SetValue(PrintCommandProperty, value); }
    }

    /// <summary>
    /// Gets or sets the print button hotspot id.
    /// </summary>
    /// <value>The print button hotspot id.</value>
    public string PrintButtonHotspotId
    {
      get { return (string)GetValue(PrintButtonHotspotIdProperty); }
      set { SetValue(PrintButtonHotspotIdProperty, value); }
    }

    /// <summary>
    /// Gets or sets the print icon.
    /// </summary>
    /// <value>The print icon.</value>
    public Style PrintIcon
    {
      get { return (Style)GetValue(PrintIconProperty); }
      set { SetValue(PrintIconProperty, value); }
    }

    /// <summary>
    /// Raises the <see cref="E:System.Windows.FrameworkElement.Initialized"/> event.
    /// Removes the validation error template before initialization.
    /// </summary>
    /// <param name="e">A <see cref="T:System.EventArgs"/> that contains the event data.</param>
    protected override void OnInitialized(EventArgs e)
    {
      // A null error template means WPF draws no validation adorner around the caption. It is
      // cleared before base initialization, so it already applies when Initialized is raised.
      SetValue(Validation.ErrorTemplateProperty, null);
      base.OnInitialized(e);
    }

    /// <summary>
    /// Called when the print actions property has changed.
    /// </summary>
    /// <param name="d">The d.</param>
    /// <param name="e">The <see cref="DependencyPropertyChangedEventArgs"/> instance containing the event data.</param>
    private static void PrintActionsPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
      // Either value can be null when the property is cleared or set for the first time. The
      // checks below handle both.
      var newPrintActions = (ObservableCollection<TelvimexDropDownAction>)e.NewValue;
      var oldPrintActions = (ObservableCollection<TelvimexDropDownAction>)e.OldValue;

      var dropDown = (TelvimexViewCaption)d;

      // The old collection is detached first, so later edits to it no longer reach this caption.
      // Its actions that still point here are released.
      if (oldPrintActions != null)
      {
        oldPrintActions.CollectionChanged -= dropDown.PrintActionsCollectionChanged;
        dropDown.UnregisterActions(oldPrintActions);
      }
      if (newPrintActions != null)
      {
        // The handler is attached before registering, so actions added from here on are claimed as
        // well as the ones already present.
        newPrintActions.CollectionChanged += dropDown.PrintActionsCollectionChanged;
        dropDown.RegisterActions(newPrintActions);
      }
    }

    /// <summary>
    /// Registers the actions.
    /// </summary>
    /// <param name="actions">The actions.</param>
    private void RegisterActions(IEnumerable<TelvimexDropDownAction> actions)
    {
      // Only actions without a parent are claimed. An action that already belongs to another
      // caption keeps that parent.
      actions.Where(a => a.ParentCaption == null).ForEach(a => a.ParentCaption = this);
    }

    /// <summary>
    /// Unregisters the actions.
    /// </summary>
    /// <param name="actions">The actions.</param>
    private void UnregisterActions(IEnumerable<TelvimexDropDownAction> actions)
    {
      // Only actions owned by this caption are released. An action that has since been claimed
      // elsewhere is left alone.
      actions.Where(a => a.ParentCaption == this).ForEach(a => a.ParentCaption = null);
    }

    /// <summary>
    /// Print actions collection changed.
    /// </summary>
    /// <param name="sender">The sender.</param>
    /// <param name="e">The <see cref="NotifyCollectionChangedEventArgs"/> instance containing the event data.</param>
    private void PrintActionsCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
    {
      // A Reset notification, such as from Clear, carries neither item list. In that case nothing
      // is registered or unregistered.
      if (e.NewItems != null)
      {
        RegisterActions(e.NewItems.Cast<TelvimexDropDownAction>());
      }
      if (e.OldItems != null)
      {
        UnregisterActions(e.OldItems.Cast<TelvimexDropDownAction>());
      }
    }
  }
}
