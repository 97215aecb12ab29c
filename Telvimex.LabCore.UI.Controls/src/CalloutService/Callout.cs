/*
 * Shows content in a Popup anchored to a target element, or to the application root visual when
 * there is no target. The Popup's child is a panel holding a resolved callout view and pennant
 * view. Open turns the content into a FrameworkElement, builds the view model and views, creates
 * the Popup and sets IsVisible. From then on CalloutVisibilityModel decides the real open state
 * and reports it through IsActuallyVisibleChanged, which opens or closes the popup, takes or
 * releases the UI block for modal callouts, and registers or removes the Escape handler. Layout
 * passes on the target or root visual re-check visibility and positioning, and Close undoes every
 * subscription and registration once per instance.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using Telvimex.LabCore.Collections;
using Telvimex.LabCore.Dispatching;
using Telvimex.LabCore.Tracing;
using Telvimex.LabCore.UI.Controls.Controls;
using Telvimex.LabCore.UI.Controls.Extensions;
using Telvimex.LabCore.UI.Controls.Hotspots;
using Telvimex.LabCore.UI.Controls.ServiceProviders;
using Telvimex.LabCore.UI.Controls.Tools;
using Telvimex.LabCore.UI.MarkupExtensions;
using Telvimex.LabCore.UI.Parameterization;
using Telvimex.LabCore.UI.Parameterization.Mapping;
using Telvimex.LabCore.UI.Shortcuts;
using Telvimex.LabCore.UI.Services;

namespace Telvimex.LabCore.UI.Controls.CalloutService
{
   /// <summary>
   /// Provides means to show a callout.
   /// </summary>
   public class Callout : ICallout
   {
      private readonly IServiceLocator serviceLocator;
      /// <summary>
      /// Configuration flags copied once in the constructor; they decide modality, toast fading,
      /// auto-close on outside clicks and Escape handling for the whole lifetime.
      /// </summary>
      private readonly bool isModal;
      private readonly bool isToast;
      private readonly bool staysOpen;
      private readonly CalloutVisibilityModel calloutVisibilityModel;
      private readonly ICalloutRegistration calloutRegistration;
      private readonly IUIBlockingService uiBlockingService;
      private readonly Color? backgroundColor;
      /// <summary>
      /// Assigned only when closeOnEscape is true, and every use below is guarded by closeOnEscape,
      /// so it is never read while null.
      /// </summary>
      private readonly IGlobalShortcutManager globalShortcutManager;
      private readonly bool closeOnEscape;
      private readonly string hotspotId;

      /// <summary>
      /// Not readonly: ConvertContent switches these to zero margin and no close button when the
      /// content brings its own header/body control, and CreateCalloutViewModel must read them
      /// afterwards.
      /// </summary>
      private bool useZeroMargin;
      private bool isCloseButtonVisible;
      /// <summary>
      /// Can also be replaced by the obsolete three-argument Open before the view model is built.
      /// </summary>
      private FrameworkElement brandedBackground;

      /// <summary>
      /// Becomes the Popup's child and is exposed as RootVisual; other callouts compare its visual
      /// root when checking TargetHasValidParentChain.
      /// </summary>
      private CalloutContainerPanel calloutContainerPanel = new CalloutContainerPanel();
      /// <summary>
      /// Lazily filled by TargetedRoot and then kept as a cache.
      /// </summary>
      private UIElement targetedRoot;
      private Popup popup;
      private FrameworkElement target;
      private Control view;
      private Control pennantView;
      /// <summary>
      /// Non-null only while a modal callout is actually shown; released when it hides or closes.
      /// </summary>
      private IUIBlockToken blockToken;
      /// <summary>
      /// Set at the start of Close; checked by deferred dispatcher work and hotspot handling so
      /// nothing acts on a closed callout.
      /// </summary>
      private bool isPopupClosed;
      /// <summary>
      /// Offset from the window's Left/Top to the screen position of its client origin, used to
      /// reposition the popup on older Windows versions.
      /// </summary>
      private Point popupOffset;
      /// <summary>
      /// The three storyboards are created only for toasts, by InitializeStoryboards.
      /// </summary>
      private Storyboard sbFadeOut;
      private Storyboard sbMouseOver;
      private Storyboard sbFadeOutWhenMouseLeave;
      /// <summary>
      /// The converted content; Close uses it to detach the Loaded handler added in Open.
      /// </summary>
      private FrameworkElement actualContent;
      private CalloutViewModel calloutViewModel;

      /// <summary>
      /// Initializes a new instance of the <see cref="Callout"/> class.
      /// </summary>
      /// <param name="serviceLocator">The service locator.</param>
      /// <param name="uiBlockingService">The UI blocking service.</param>
      /// <param name="busyService">The busy service.</param>
      /// <param name="principalContainer">The principal container.</param>
      /// <param name="calloutRegistration">The callout registration.</param>
      /// <param name="globalShortcutManager">The global shotcut manager/</param>
      /// <param name="calloutConfiguration">The callout configuration</param>
      public Callout(IServiceLocator serviceLocator, IUIBlockingService uiBlockingService, IBusyService busyService,
                     Security.IPrincipalContainer principalContainer, ICalloutRegistration calloutRegistration, IGlobalShortcutManager globalShortcutManager,
                     CalloutConfiguration calloutConfiguration)
      {
         // calloutRegistration and busyService are not checked; every use of calloutRegistration
         // in this class tests it for null first.
         Guard.ArgumentIsNotNull(serviceLocator, "serviceLocator");
         Guard.ArgumentIsNotNull(uiBlockingService, "uiBlockingService");
         Guard.ArgumentIsNotNull(principalContainer, "principalContainer");
         Guard.ArgumentIsNotNull(calloutConfiguration, "calloutConfiguration");
         Guard.ArgumentIsNotNull(globalShortcutManager, "globalShortcutManager");

         // Visibility model
         this.calloutVisibilityModel = new CalloutVisibilityModel(calloutConfiguration.IsModal,
                                                                  calloutConfiguration.HideOnLock,
                                                                  busyService,
                                                                  principalContainer);
         // Subscribed before anything else because this event is the only path that actually opens
         // or closes the popup.
         this.calloutVisibilityModel.IsActuallyVisibleChanged += this.IsActuallyVisibleChanged;

         this.calloutRegistration = calloutRegistration;
         this.serviceLocator = serviceLocator;
         this.uiBlockingService = uiBlockingService;

         // Callout configuration
         this.isModal = calloutConfiguration.IsModal;
         this.isToast = calloutConfiguration.IsToast;
         this.staysOpen = calloutConfiguration.StaysOpen;
         this.isCloseButtonVisible = calloutConfiguration.IsCloseButtonVisible;
         this.useZeroMargin = calloutConfiguration.UseZeroMargin;
         this.ToastInterval = calloutConfiguration.ToastInterval;

         this.brandedBackground = calloutConfiguration.BrandedBackground;
         this.backgroundColor = calloutConfiguration.BackgroundColor;
         this.BorderBrush = calloutConfiguration.BorderBrush;
         // Always true after construction; the configuration does not set it.
         this.IsHandlingFocus = true;
         this.closeOnEscape = calloutConfiguration.CloseOnEscape;
         this.hotspotId = calloutConfiguration.HotspotId;

         if (this.closeOnEscape)
         {
            this.globalShortcutManager = globalShortcutManager;
         }
      }

      /// <summary>
      /// Callout will be closed when called.
      /// </summary>
      private void EscapeHandler()
      {
         this.Close();
      }

      /// <summary>
      /// Initializes a new instance of the <see cref="Callout"/> class.
      /// </summary>
      /// <param name="serviceLocator">The service locator.</param>
      /// <param name="uiBlockingService">The UI blocking service.</param>
      /// <param name="busyService">The busy service.</param>
      /// <param name="principalContainer">The principal container.</param>
      /// <param name="calloutRegistration">The callout registration.</param>
      /// <param name="globalShortcutManager">The global shortcut manager.</param>
      /// <param name="isModal">if set to <see langword="true" /> if the callout should be modal.</param>
      /// <param name="isToast">Set to <see langword="true" /> if the callout should be closed automatically.</param>
      /// <param name="hideOnLock">The hide on lock indicator</param>
      /// <param name="toastInterval">The toast interval</param>
      public Callout(IServiceLocator serviceLocator, IUIBlockingService uiBlockingService, IBusyService busyService,
         Security.IPrincipalContainer principalContainer, ICalloutRegistration calloutRegistration, IGlobalShortcutManager globalShortcutManager,
         bool isModal, bool isToast, bool hideOnLock, double toastInterval) : this(serviceLocator, uiBlockingService, busyService, principalContainer, calloutRegistration, globalShortcutManager,
            new CalloutConfiguration
            {
               IsModal = isModal,
               IsToast = isToast,
               HideOnLock = hideOnLock,
               IsCloseButtonVisible = true,
               UseZeroMargin = false,
               ToastInterval = toastInterval
            })
      {
      }

      /// <summary>
      /// Handles the IsActuallyVisibleChanged event of the calloutVisibilityModel control.
      /// </summary>
      /// <param name="sender">
      /// The source of the event.
      /// </param>
      /// <param name="e">
      /// The event arguments.
      /// </param>
      private void IsActuallyVisibleChanged(object sender, IsActuallyVisibleChangedEventArgs e)
      {
         // Changes that arrive before Open has created the popup are ignored; Open creates the
         // popup before setting IsVisible, so the first real change is applied.
         if (this.IsPopupCreated)
         {
            this.popup.IsOpen = e.IsActuallyOpen;
            if (e.IsActuallyOpen)
            {
               // The null check keeps a second block from being taken if the model reports "open"
               // twice in a row.
               if (this.blockToken == null && this.isModal)
               {
                  this.blockToken = this.uiBlockingService.BlockUI();
               }

               if (this.closeOnEscape)
               {
                  // Modal callouts register with CallFirst and non-modal ones with CallLast, so
                  // when both are open the modal handler is placed ahead.
                  this.globalShortcutManager.RegisterEscapeHandler(this.EscapeHandler,
                     this.isModal
                        ? ShortcutInvocationStrategy.CallFirst
                        : ShortcutInvocationStrategy.CallLast);
               }
            }
            else
            {
               // Hiding without closing still drops the block and the Escape handler; both come
               // back on the next "open" notification.
               if (this.blockToken != null)
               {
                  this.blockToken.Dispose();
                  this.blockToken = null;
               }

               if (this.closeOnEscape)
               {
                  this.globalShortcutManager.UnregisterEscapeHandler(this.EscapeHandler);
               }
            }
         }
      }

      /// <summary>
      /// Sets the value of the DisableCalloutAutoClose dependency property.
      /// </summary>
      /// <param name="element"> The element. </param>
      /// <param name="value"> The value. </param>
      public static void SetDisableCalloutAutoClose(DependencyObject element, bool value)
      {
         // Marks an element so that a left click on it or inside it does not auto-close a callout;
         // read by RootVisualMouseLeftButtonDown.
         Guard.ArgumentIsNotNull(element, () => element);
         element.SetValue(DisableCalloutAutoCloseProperty, value);
      }

      /// <summary>
      /// Gets the value of the DisableCalloutAutoClose dependency property
      /// </summary>
      /// <param name="element"> The element. </param>
      /// <returns> </returns>
      public static bool GetDisableCalloutAutoClose(DependencyObject element)
      {
         Guard.ArgumentIsNotNull(element, () => element);
         return (bool)element.GetValue(DisableCalloutAutoCloseProperty);
      }

      /// <summary>
      /// Gets a value indicating whether the popup is created.
      /// </summary>
      /// <value>
      /// <see langword="true"/> if the popup is created; otherwise, <see langword="false"/>.
      /// </value>
      public bool IsPopupCreated
      {
         get
         {
            return this.popup != null;
         }
      }

      /// <summary>
      /// Gets or sets the border brush.
      /// </summary>
      /// <value>The border brush.</value>
      public Brush BorderBrush { get; set; }

      /// <summary>
      /// Indicates whether the callout will set the focus here and there.
      /// </summary>
      /// <value>
      /// Value is set to true by default.
      /// </value>
      public bool IsHandlingFocus { get; set; }

      /// <summary>
      /// Gets the topmost parent of the target element, if a target element has been specified.
      /// </summary>
      public UIElement TargetedRoot
      {
         get
         {
            // Computed only once while a target exists. When the target sits inside another
            // callout, its topmost parent is that CalloutView, so the view's parent Popup is used
            // as the coordinate root instead.
            if (this.targetedRoot == null && this.target != null)
            {
               this.targetedRoot = UITools.GetTopmostParent(this.target);
               if (this.targetedRoot is CalloutView)
               {
                  this.targetedRoot = ((FrameworkElement)this.targetedRoot).Parent as Popup;
               }
            }
            // Null when there is no target.
            return this.targetedRoot;
         }
      }

      /// <summary>
      /// Gets or sets the toast interval in seconds.
      /// </summary>
      /// <value>The toast interval.</value>
      public double ToastInterval { get; set; }

      /// <summary>
      /// Gets a value indicating whether the callout is modal.
      /// </summary>
      public bool IsModal
      {
         get { return this.isModal; }
      }

      /// <summary>
      /// Gets the Popup's child container panel
      /// </summary>
      public UIElement RootVisual
      {
         get { return this.calloutContainerPanel; }
      }

      /// <summary>
      /// Occurs when the callout is about to close
      /// </summary>
      public event EventHandler<CancelEventArgs> Closing;

      /// <summary>
      /// Occurs when the callout has closed
      /// </summary>
      public event EventHandler Closed;

      /// <summary>
      /// Closes the callout.
      /// </summary>
      public void Close()
      {
         // Calls made before Open has created a popup do nothing.
         if (!this.IsPopupCreated)
         {
            return;
         }

         // A second Close is a no-op; the flag is set right away so handlers fired during the
         // steps below see the callout as closed.
         if (this.isPopupClosed)
         {
            return;
         }

         this.isPopupClosed = true;

         if (this.calloutRegistration != null)
         {
            this.calloutRegistration.Unregister(this);
         }

         if (this.closeOnEscape)
         {
            this.globalShortcutManager.UnregisterEscapeHandler(this.EscapeHandler);
         }

         if (this.actualContent != null)
         {
            this.actualContent.Loaded -= this.ViewContentLoaded;
         }

         // Focus is captured before hiding, because focus inside the callout is lost once the
         // popup closes; HandleFocusAfterClose uses it later.
         DependencyObject focusedElementBeforeClosing = null;
         var rootVisual = UIApplication.Current.RootVisual;
         if (rootVisual != null)
         {
            focusedElementBeforeClosing = UIApplication.Current.GetFocusedElement(rootVisual) as DependencyObject;
         }

         // May make the visibility model report "not visible", which closes the popup and releases
         // the block and Escape handler; the explicit release below covers the case where no
         // notification arrives.
         this.IsVisible = false;

         if (this.blockToken != null)
         {
            this.blockToken.Dispose();
            this.blockToken = null;
         }

         // Mirrors Open: a targeted callout listened to its target, an untargeted one to the root
         // visual's LayoutUpdated.
         if (this.target != null)
         {
            this.UnsubscribeEventsOnTarget();
            var aware = this.target as ICalloutTelvimexTableTargetAware;
            if (aware != null)
            {
               aware.Callout = null;
            }
         }
         else
         {
            var element = rootVisual as FrameworkElement;
            if (element != null)
            {
               element.LayoutUpdated -= this.LayoutUpdated;
            }
         }

         // Removed unconditionally; removing a handler that was never added has no effect.
         HotspotManager.HotspotRegisteredEvent -= this.OnRegisterHotspot;

         if (rootVisual != null)
         {
            // Matches the handler Open adds with handledEventsToo when the callout does not stay
            // open.
            rootVisual.RemoveHandler(UIElement.MouseLeftButtonDownEvent, new MouseButtonEventHandler(this.RootVisualMouseLeftButtonDown));
         }

         // After disposal this instance's visibility model no longer drives the popup, which is
         // why IsVisible warns callers to create a new Callout.
         this.calloutVisibilityModel.Dispose();

         // Closed is raised before focus is restored and before the popup itself is closed and
         // released.
         if (this.Closed != null)
         {
            this.Closed(this, new EventArgs());
         }

         // Focus is restored only for non-modal callouts.
         if (this.IsHandlingFocus && !this.isModal)
         {
            this.HandleFocusAfterClose(focusedElementBeforeClosing);
         }

         // Closes the popup and clears the reference, so IsPopupCreated becomes false.
         this.DisposeCallout();

         this.calloutViewModel.Content = null;
         this.view = null;
      }

      /// <summary>
      /// Exact counterpart of SubscribeEventsOnTarget; IsEnabledChanged exists only on Control, so
      /// other elements get just the layout and unload handlers.
      /// </summary>
      private void UnsubscribeEventsOnTarget()
      {
         this.target.LayoutUpdated -= this.LayoutUpdated;
         this.target.Unloaded -= this.TargetUnloaded;
         var control = this.target as Control;
         if (control != null)
         {
            control.IsEnabledChanged -= this.EnabledChanged;
         }
      }

      private void SubscribeEventsOnTarget()
      {
         this.target.LayoutUpdated += this.LayoutUpdated;
         this.target.Unloaded += this.TargetUnloaded;
         var control = this.target as Control;
         if (control != null)
         {
            control.IsEnabledChanged += this.EnabledChanged;
         }
      }

      /// <summary>
      /// Enabling or disabling the target re-runs the visibility rules for it.
      /// </summary>
      private void EnabledChanged(object sender, DependencyPropertyChangedEventArgs e)
      {
         this.UpdateCalloutVisibility();
      }

      /// <summary>
      /// Moves an open callout to the element registered under its hotspot id; passing the current
      /// target does nothing.
      /// </summary>
      private void AssignHotspotTarget(FrameworkElement targetElement)
      {
         if (this.target != targetElement)
         {
            if (this.target != null)
            {
               UnsubscribeEventsOnTarget();
            }

            if (this.calloutRegistration != null)
            {
               this.calloutRegistration.Register(this, targetElement);
            }

            // Drops the root visual subscription that an untargeted callout used.
            var currentWindow = UIApplication.Current.RootVisual as FrameworkElement;
            if (currentWindow != null)
            {
               currentWindow.LayoutUpdated -= this.LayoutUpdated;
            }

            this.target = targetElement;
            this.UpdateTarget(targetElement);

            // With a new target the callout follows that element's events; with a null target it
            // falls back to root visual layout updates below.
            if (this.target != null)
            {
               ICalloutTelvimexTableTargetAware calloutTelvimexTableTargetAware = targetElement as ICalloutTelvimexTableTargetAware;
               if (calloutTelvimexTableTargetAware != null)
               {
                  // A target-aware element holds one callout at a time, so its previous callout is
                  // closed first.
                  if (calloutTelvimexTableTargetAware.Callout != null)
                  {
                     calloutTelvimexTableTargetAware.Callout.Close();
                  }
                  calloutTelvimexTableTargetAware.Callout = this;
               }

               this.SubscribeEventsOnTarget();
               return;
            }

            var rootVisual = UIApplication.Current.RootVisual as FrameworkElement;
            if (rootVisual != null)
            {
               // Removing before adding keeps at most one subscription even if this runs more than
               // once.
               rootVisual.LayoutUpdated -= this.LayoutUpdated;
               rootVisual.LayoutUpdated += this.LayoutUpdated;
            }
         }
      }

      private void UpdateTarget([CanBeNull] FrameworkElement targetElement)
      {
         // The pennant view is shown only while the panel has a target and collapsed when it has
         // none.
         this.calloutContainerPanel.Target = targetElement;
         if (this.pennantView != null)
         {
            if (this.calloutContainerPanel.Target == null)
            {
               this.pennantView.Visibility = Visibility.Collapsed;
            }
            else
            {
               this.pennantView.Visibility = Visibility.Visible;
            }
         }
      }

      /// <summary>
      /// Gets or sets whether the callout is visible or will be visible.
      /// </summary>
      public bool IsVisible
      {
         get
         {
            // Returns the desired visibility, not whether the popup is on screen; the real state
            // arrives through IsActuallyVisibleChanged.
            return this.calloutVisibilityModel.IsVisibilityDesired;
         }

         set
         {
            // A popup of null means Open has not run yet or Close has already run; the value is
            // still passed on after the warning.
            if (value && (this.popup == null))
            {
               Tracer.Warning("Popup disposed! A call to close has occurred. Handle the Callout.Closed event and create a new Callout.");
            }

            this.calloutVisibilityModel.IsVisibilityDesired = value;
         }
      }

      /// <summary>
      /// Gets or sets whether the callout is disabled when the session locked is active.
      /// </summary>
      public bool HideOnLock
      {
         get
         {
            return this.calloutVisibilityModel.HideOnLock;
         }

         set
         {
            this.calloutVisibilityModel.HideOnLock = value;
         }
      }

      /// <summary>
      /// Handler to register a hotspot.
      /// </summary>
      /// <param name="hotspotid">The hotspot id.</param>
      /// <param name="targetElement">The target element.</param>
      private void OnRegisterHotspot(string hotspotid, FrameworkElement targetElement)
      {
         // Hotspot ids are compared case-insensitively through ToUpperInvariant, so "Panel"
         // matches "PANEL"; a null or empty own id ignores every registration, and a closed
         // callout is not retargeted.
         if (!string.IsNullOrEmpty(this.hotspotId) && hotspotid != null)
         {
            if (this.hotspotId.ToUpperInvariant() == hotspotid.ToUpperInvariant())
            {
               if (!this.isPopupClosed)
               {
                  AssignHotspotTarget(targetElement);
               }
            }
         }
      }

      /// <summary>
      /// Enables dispatched updating.
      /// </summary>
      public static void EnableDispatchedUpdating()
      {
         // The counter is static and shared by all callouts; while it is above zero, LayoutUpdated
         // defers its work. Calls are meant to be paired with DisableDispatchedUpdating.
         dispatchedUpdate++;
      }

      /// <summary>
      /// Disables dispatched updating.
      /// </summary>
      public static void DisableDispatchedUpdating()
      {
         dispatchedUpdate--;
      }

      private static int dispatchedUpdate;

      /// <summary>
      /// Callout target element layout updated event handler
      /// </summary>
      /// <param name="sender">sender</param>
      /// <param name="args">args</param>
      public void LayoutUpdated(object sender, EventArgs args)
      {
         // While dispatched updating is on, the handler reposts itself; each reposted run checks
         // the counter again, so work keeps being deferred until the counter reaches zero or the
         // callout closes.
         if (dispatchedUpdate > 0)
         {
            UIDispatcher.Instance.BeginInvoke(
               () =>
               {
                  if (!this.isPopupClosed)
                  {
                     LayoutUpdated(sender, args);
                  }
               });
            return;
         }

         // Visibility is re-evaluated on every layout pass of the target or root visual.
         this.UpdateCalloutVisibility();

         // Positioning is queued only when the panel reports that it needs it, and runs after the
         // current layout pass.
         if (this.calloutContainerPanel.NeedsUpdate)
         {
            UIDispatcher.Instance.BeginInvoke(
               () =>
               {
                  // An untargeted callout always repositions; a targeted one does so only while
                  // its target lies under the application root or inside another registered
                  // callout.
                  if (this.target == null || this.TargetHasValidParentChain)
                  {
                     if (this.IsVisible)
                     {
                        this.UpdateCalloutPositioning();
                     }
                  }
               });
         }
      }

      /// <summary>
      /// Gets whether or not the chain of parent has a Callout as parent.
      /// </summary>
      internal bool TargetHasValidParentChain
      {
         get
         {
            // False when any prerequisite is missing, including a callout created without a
            // registration.
            if (UIApplication.Current == null || UIApplication.Current.RootVisual == null || this.target == null || this.calloutRegistration == null)
            {
               return false;
            }

            // if both targets share same root, avoid all checks
            var currentRoot = UITools.GetRoot(this.target);
            var rootVisual = UITools.GetRoot(UIApplication.Current.RootVisual);
            // Common case: the target is under the same root as the application root visual.
            if (ReferenceEquals(currentRoot, rootVisual))
            {
               return true;
            }

            // Otherwise the target must share its root with some registered callout's panel; for
            // example, a target placed inside callout A's content has the same root as
            // A.RootVisual.
            return this.calloutRegistration.Callouts.Any(c =>
            {
               var callout = c.Callout;
               if (callout != null && callout.RootVisual != null)
               {
                  var calloutRoot = UITools.GetRoot(callout.RootVisual);
                  return ReferenceEquals(calloutRoot, currentRoot);
               }

               return false;
            });
         }
      }

      private void InitializeStoryboards()
      {
         var sbCalloutContainerPanel = this.calloutContainerPanel;
         // Both fade-outs animate the container panel and close the callout when they finish;
         // ToastInterval is read here, so later changes do not affect them.
         this.sbFadeOut = CalloutStoryboards.GetFadeOutStoryboard(this.ToastInterval, sbCalloutContainerPanel);
         this.sbFadeOut.Completed += this.SbCompleted;

         this.sbMouseOver = CalloutStoryboards.GetMouseOverStoryboard(sbCalloutContainerPanel);

         this.sbFadeOutWhenMouseLeave = CalloutStoryboards.GetFadeOutWhenMouseLeaveStoryboard(this.ToastInterval, sbCalloutContainerPanel);
         this.sbFadeOutWhenMouseLeave.Completed += this.SbCompleted;
      }

      private void SbCompleted(object sender, EventArgs e)
      {
         this.Close();
      }

      private void ModalCalloutControlMouseLeave(object sender, MouseEventArgs e)
      {
         // Only reached for toasts, because Open attaches this handler in the same block that
         // creates the storyboards.
         this.sbFadeOutWhenMouseLeave.Begin();
      }

      private void ModalCalloutControlMouseEnter(object sender, MouseEventArgs e)
      {
         // Hovering stops both fade-outs and plays the mouse-over animation, so a toast stays open
         // while the pointer is over it.
         if (this.sbFadeOut != null)
         {
            this.sbFadeOut.Stop();
         }

         if (this.sbFadeOutWhenMouseLeave != null)
         {
            this.sbFadeOutWhenMouseLeave.Stop();
         }

         this.sbMouseOver.Begin();
      }

      /// <summary>
      /// Opens a <see cref="Callout" /> with a specific content bound to the specified target and shows it.
      /// </summary>
      /// <param name="targetElement">The target element.</param>
      /// <param name="content">The content.</param>
      /// <param name="background">Callout's background</param>
      [Obsolete ("Use Open(targetElement, CalloutContent) overload")]
      public void Open(FrameworkElement targetElement, object content, object background)
      {

         // A background that is not a FrameworkElement becomes null and replaces the configured
         // branded background.
         this.brandedBackground = background as FrameworkElement;
         this.Open(targetElement, content);
      }


      /// <summary>
      /// Opens a <see cref="Callout"/> with a specific content bound to the specified target and shows it.
      /// </summary>
      /// <param name="targetElement">The target element.</param>
      /// <param name="content">The content.</param>
      public void Open(FrameworkElement targetElement, object content)
      {
         // The target may be null, which anchors the callout to the application root visual.
         Guard.ArgumentIsNotNull(content, "content");

         // Each instance opens only once; a second Open while the popup exists throws.
         if (this.IsPopupCreated)
         {
            throw new InvalidOperationException("Callout is already open");
         }

         if (this.calloutRegistration != null)
         {
            this.calloutRegistration.Register(this, targetElement);
         }

         this.target = targetElement;
         // A Type is first resolved through the service locator, and if that yields null the Type
         // object itself goes on to conversion. For example, an unresolvable type with no
         // DataTemplate ends up as a TextBlock showing its ToString text.
         this.actualContent = this.ConvertContent(this.TryResolveIfType(content) ?? content);
         // Built after ConvertContent, so it sees the margin and close-button flags that
         // conversion may have changed.
         this.calloutViewModel = this.CreateCalloutViewModel(this.actualContent);

         if (this.actualContent != null)
         {
            // Once the content is loaded, visibility and positioning are recalculated through the
            // dispatcher.
            this.actualContent.Loaded += this.ViewContentLoaded;
         }

         if (!string.IsNullOrEmpty(this.hotspotId))
         {
            HotspotManager.HotspotRegisteredEvent += this.OnRegisterHotspot;
         }

         // Covers content that is itself ICalloutAware; ConvertContent already handled an
         // ICalloutAware DataContext.
         var aware = this.actualContent as ICalloutAware;
         if (aware != null)
         {
            aware.Callout = this;
         }

         // A message box's own close request closes the callout.
         var messageBox = this.actualContent as TelvimexMessageBox;
         if (messageBox != null)
         {
            this.RegisterTelvimexMessageBox(messageBox);
         }

         var fromContent = this.actualContent as System.Windows.Controls.Calendar;
         if (fromContent != null)
         {
            // Handle difference in the way the Calendar handles the close button!
            this.calloutViewModel.CloseButtonVisible = false;
         }

         // Both views are looked up by name; if either cannot be found, Open throws before any
         // popup exists.
         this.view = (Control)this.serviceLocator.Resolve<IMvvmLookupService>().TryResolveView("CalloutView");
         if (this.view == null)
         {
            throw new InvalidOperationException("Could not locate Callout View");
         }

         // The service provider on the view hands the locator, this callout and its view model to
         // the view.
         ControlServiceProvider.SetServiceProvider(this.view, new CalloutServiceProvider(this.serviceLocator, this, this.calloutViewModel));
         this.view.DataContext = this.calloutViewModel;


         this.pennantView = (Control)this.serviceLocator.Resolve<IMvvmLookupService>().TryResolveView("PennantView");
         if (this.pennantView == null)
         {
            throw new InvalidOperationException("Could not locate Pennant View");
         }
         this.pennantView.DataContext = this.calloutViewModel;

         // Adds the view and then the pennant view to the panel, and sets the panel's minimum
         // size.
         InitializeCalloutContainerPanel(targetElement);
         this.UpdateTarget(targetElement);

         // Removing before adding keeps the mouse handlers from being attached twice.
         if (this.isToast)
         {
            this.view.MouseEnter -= this.ModalCalloutControlMouseEnter;
            this.view.MouseEnter += this.ModalCalloutControlMouseEnter;
            this.view.MouseLeave -= this.ModalCalloutControlMouseLeave;
            this.view.MouseLeave += this.ModalCalloutControlMouseLeave;
            this.InitializeStoryboards();
         }

         // Without StaysOpen, a left click anywhere in the root visual may close the callout. The
         // handler is added through the dispatcher rather than immediately, and with
         // handledEventsToo, so clicks already handled by controls still reach it.
         if (!this.staysOpen)
         {
            if (UIApplication.Current.RootVisual != null)
            {
               UIDispatcher.Instance.BeginInvoke(() => UIApplication.Current.RootVisual.AddHandler(UIElement.MouseLeftButtonDownEvent, new MouseButtonEventHandler(this.RootVisualMouseLeftButtonDown), true));
            }
         }

         // The popup exists only from here on, so IsPopupCreated becomes true just before
         // IsVisible hands control to the visibility model.
         this.popup = new Popup { Child = this.calloutContainerPanel };
         this.PreparePopup(this.popup);
         this.IsVisible = true;

         if (this.isToast)
         {
            // The toast begins its fade-out countdown as soon as it is shown.
            this.sbFadeOut.Begin();
         }

         if (targetElement != null)
         {
            // The view model is also flagged so its view knows the target tracks this callout.
            var calloutTelvimexTableTargetAware = targetElement as ICalloutTelvimexTableTargetAware;
            if (calloutTelvimexTableTargetAware != null)
            {
               if (calloutTelvimexTableTargetAware.Callout != null)
               {
                  calloutTelvimexTableTargetAware.Callout.Close();
               }
               calloutTelvimexTableTargetAware.Callout = this;
               this.calloutViewModel.IsCalloutTargetAware = true;
            }

            this.SubscribeEventsOnTarget();
            return;
         }

         // With no target, root visual layout passes drive visibility and positioning instead.
         var rootVisual = UIApplication.Current.RootVisual as FrameworkElement;
         if (rootVisual != null)
         {
            rootVisual.LayoutUpdated -= this.LayoutUpdated;
            rootVisual.LayoutUpdated += this.LayoutUpdated;
         }
      }

      private void RootVisualMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
      {
         // Walks up from the clicked element; any ancestor whose type carries
         // DisableCalloutAutoCloseAttribute, or that has the attached property set to true, keeps
         // the callout open. Every other click closes it.
         var search = UITools.GetFirstParentOfType<DependencyObject>(
                          (DependencyObject)e.OriginalSource,
                          o => o.GetType().GetCustomAttribute<DisableCalloutAutoCloseAttribute>() != null || GetDisableCalloutAutoClose(o)) != null;

         if (!search)
         {
            this.Close();
         }
      }

      private void InitializeCalloutContainerPanel(FrameworkElement targetElement)
      {
         // Minimum size is four times Shs wide by four times Svs high, taken from the parameter
         // mapping.
         this.calloutContainerPanel.CalloutMinSize = new Size(
            4 * VsgParameterMapping.Instance.Shs,
            4 * VsgParameterMapping.Instance.Svs);
         this.calloutContainerPanel.Target = targetElement;
         // The view is added before the pennant view.
         this.calloutContainerPanel.Children.Add(this.view);
         this.calloutContainerPanel.Children.Add(this.pennantView);
      }

      /// <summary>
      /// <para>
      /// Opens a <see cref="Callout"/> with a specific content bound to the specified target and shows it.
      /// </para>
      /// </summary>
      /// <param name="targetElement">The target element.</param>
      /// <param name="content">The content.</param>
      [Obsolete ("Use Open(targetElement, object) overload")]
      public void Open(FrameworkElement targetElement, CalloutContent content)
      {
         Guard.ArgumentIsNotNull(content, "content");
         Guard.ArgumentIsNotNull(content.Body, "content.Body");

         // With a header, the body is wrapped in a header/body content control. When this passes
         // through ConvertContent, the close button is turned off and zero margin is forced.
         // Without a header, the body is opened on its own.
         if (content.Header != null)
         {
            var calloutContent = new TelvimexCalloutContentControl { Header = content.Header, Content = content.Body };
            if (this.useZeroMargin)
            {
               calloutContent.Margin = new Thickness();
            }
            this.Open(targetElement, calloutContent);
         }
         else
         {
            this.Open(targetElement, content.Body);
         }
      }

      private object TryResolveIfType(object content)
      {
         // Only a Type is resolved; any other object is returned unchanged.
         var type = content as Type;

         if (type != null)
         {
            content = this.serviceLocator.TryResolve(type);
         }
         return content;
      }

      private FrameworkElement ConvertContent(object content)
      {
         // Conversion tries each step in order: a FrameworkElement as is, a string as wrapped
         // text, a DataTemplate keyed by the runtime type, a CalloutContent wrapped in a
         // header/body control, and finally the ToString text. The result is null only when
         // ToString returns null.
         var actualContent = content as FrameworkElement ?? CreateTextContent(content) ?? CreateFromDataTemplate(content) ?? CreateFromCalloutContent(content) ?? CreateTextContent(content.ToString());

         if (actualContent != null)
         {
            // If the content is ICalloutAware, fill in the Callout property
            var aware = actualContent.DataContext as ICalloutAware;
            // Content whose DataContext is ICalloutAware is given this callout.
            if (aware != null)
            {
               aware.Callout = this;
            }

            // Content that carries its own TelvimexCalloutContentControl provides its own chrome.
            // The callout's close button and margin are therefore turned off.
            if (ContainsCalloutContentControl(actualContent))
            {
               // These values take effect because Open builds the view model only after this
               // conversion.
               this.isCloseButtonVisible = false;
               this.useZeroMargin = true;
            }
         }

         return actualContent;
      }

      private void HandleFocusAfterClose(DependencyObject focusedElementBeforeClosing)
      {
         // Focus is moved only when nothing was focused before closing or the focus was inside
         // this callout's panel; focus elsewhere is left alone. The target is the last focused
         // root element reported by an IFocusListener, if one is registered.
         if (focusedElementBeforeClosing == null || focusedElementBeforeClosing.GetVisualAncestors().Contains(this.calloutContainerPanel))
         {
            var last = this.serviceLocator.TryResolve<IFocusListener>();
            if (last != null)
            {
               var lastFocusedRootElement = last.LastFocusedRootElement;
               if (lastFocusedRootElement != null)
               {
                  UITools.Focus(lastFocusedRootElement);
               }
            }
         }
      }

      private FrameworkElement CreateFromCalloutContent(object content)
      {
         var calloutContent = content as CalloutContent;
         if (calloutContent != null)
         {
            // Same wrapping as the obsolete CalloutContent overload of Open, including zero margin
            // when configured.
            var telvimexCalloutContentControl = new TelvimexCalloutContentControl { Header = calloutContent.Header, Content = calloutContent.Body };
            if (this.useZeroMargin)
            {
               telvimexCalloutContentControl.Margin = new Thickness();
            }
            return telvimexCalloutContentControl;
         }

         return null;
      }

      private static TextBlock CreateTextContent(object content)
      {
         // Non-string content yields null, so ConvertContent moves on to the next conversion; text
         // wraps at a width of 300.
         var text = content as string;
         if (text != null)
         {
            return new TextBlock
            {
               Text = text,
               TextWrapping = TextWrapping.Wrap,
               MaxWidth = 300,
               Style = FontExtension.ProvideValue<Style>(Vsg2015Font.Text)
            };
         }

         return null;
      }

      private CalloutViewModel CreateCalloutViewModel(object content)
      {
         // UseZeroMargin is copied here, so changes made to the field after this point do not
         // reach the view model.
         var calloutViewModel = new CalloutViewModel
         {
            Content = content,
            UseZeroMargin = this.useZeroMargin
         };

         // Branded background and border brush are applied only when set; otherwise the view model
         // keeps its own defaults. The background color is copied even when null.
         if (this.brandedBackground != null)
         {
            calloutViewModel.BrandedBackground = this.brandedBackground;
         }

         if (this.BorderBrush != null)
         {
            calloutViewModel.BorderBrush = this.BorderBrush;
         }

         calloutViewModel.BackgroundColor = this.backgroundColor;
         // A close request from the view, such as the close button, first raises Closing, and any
         // handler that sets Cancel stops the close. Calls to Close do not raise Closing.
         calloutViewModel.CloseRequest += (sender, e) =>
         {
            if (this.Closing != null)
            {
               var cancelEventArgs = new CancelEventArgs();
               this.Closing(this, cancelEventArgs);
               if (cancelEventArgs.Cancel)
               {
                  return;
               }
            }

            this.Close();
         };

         calloutViewModel.CloseButtonVisible = this.isCloseButtonVisible;

         return calloutViewModel;
      }

      private static bool ContainsCalloutContentControl(FrameworkElement calloutContent)
      {
         // Cheap type checks come first, and the recursive visual tree search runs only when both
         // fail.
         if (calloutContent is TelvimexCalloutContentControl)
         {
            return true;
         }

         var userControl = calloutContent as UserControl;


         if (userControl != null && userControl.Content is TelvimexCalloutContentControl)
         {
            return true;
         }

         return InVisualTree<TelvimexCalloutContentControl>(calloutContent);
      }

      private void TargetUnloaded(object sender, RoutedEventArgs e)
      {
         // When the target is unloaded, an open callout closes.
         if (this.IsPopupCreated)
         {
            this.Close();
         }
      }

      private void RegisterTelvimexMessageBox(FrameworkElement content)
      {
         // Only content whose DataContext is the message box view model is wired up; otherwise
         // nothing happens.
         var viewModel = content.DataContext as TelvimexMessageBoxViewModel;
         if (viewModel != null)
         {
            viewModel.CloseRequest += (sender, e) => this.Close();
         }
      }

      private void ViewContentLoaded(object sender, RoutedEventArgs e)
      {
         // Runs through the dispatcher rather than inside the Loaded event itself.
         UIDispatcher.Instance.BeginInvoke(
            () =>
            {
               this.UpdateCalloutVisibility();
               this.UpdateCalloutPositioning();
            });
      }

      private Point CenterPoint
      {
         get
         {
            // The target's center is given in TargetedRoot coordinates; for example, a 100×40
            // target at (10,20) gives (60,40). A zero-size target or a failed transform returns
            // Nowhere.
            if (this.target.ActualHeight > 0 && this.target.ActualWidth > 0)
            {
               try
               {
                  return this.target.TransformToVisual(this.TargetedRoot).Transform(new Point(this.target.ActualWidth / 2, this.target.ActualHeight / 2));
               }
               catch (ArgumentException)
               {
                  return Nowhere;
               }

               catch (InvalidOperationException)
               {
                  return Nowhere;
               }
            }
            else
            {
               return Nowhere;
            }
         }
      }

      private void UpdateCalloutPositioning()
      {
         // Only invalidates measure; the panel works out the actual placement in its own layout
         // pass.
         if (this.calloutContainerPanel.NeedsUpdate)
         {
            this.calloutContainerPanel.InvalidateMeasure();
         }
      }

      private void UpdateCalloutVisibility()
      {
         if (this.calloutRegistration != null)
         {
            // Marks another modal callout as open when any other registered callout is both
            // desired visible and modal.
            this.calloutVisibilityModel.OtherModalCalloutIsOpen = this.calloutRegistration.Callouts.Where(
               c => c.Callout != this).Any(c => c.Callout.IsVisible && c.Callout.IsModal);
         }

         // The check that the target is still visible is skipped for modal or closed callouts, and
         // when no coordinate root can be found.
         if (this.target != null && !this.isPopupClosed && !this.IsModal && this.TargetedRoot != null)
         {
            this.calloutVisibilityModel.CheckIfTargetIsStillVisible(this.target, this.CenterPoint, this.TargetedRoot);
         }
      }

      private static Point Nowhere
      {
         // A point at positive infinity stands for a target center that cannot be computed.
         get { return new Point(double.PositiveInfinity, double.PositiveInfinity); }
      }

      private static ITracer Tracer
      {
         // A new tracer is created on each access.
         get { return Tracing.Tracer.Create<Callout>(); }
      }

      private void PreparePopup(Popup element)
      {
         // make sure to set owner window so that popup can be shown even if window is set to topmost
         var currentWindow = GetCurrentWindow();

         // The popup is owned by the window of the root visual; the owner is null when there is
         // none.
         element.Owner = currentWindow;

         if (currentWindow != null)
         {
            // The popup starts out at the window's size.
            element.Width = currentWindow.Width;
            element.Height = currentWindow.Height;

            if (!OperatingSystemVersion.IsWindows10OrHigher)
            {
               // On Windows versions before 10, the popup is placed at the screen origin of the
               // window's client area. For example, Left 100 and Top 50 with a client origin at
               // (108,81) give an offset of (8,31) and a popup at (108,81); the offset is kept for
               // later moves.
               var leftTopCorner = currentWindow.PointToScreen(new Point());
               var offset = new Point(leftTopCorner.X - currentWindow.Left, leftTopCorner.Y - currentWindow.Top);

               element.Left = currentWindow.Left + offset.X;
               element.Top = currentWindow.Top + offset.Y;

               this.FixPopupRepositioningOnLocationChange(offset);
            }

            // One-way bindings to the root visual's actual size then replace the fixed size set
            // above.
            BindPopupWidthAndHeight(element);
         }

         // When this popup closes, the other callouts re-check whether a modal callout is still
         // open.
         element.Closed += (sender, args) => this.UpdateOtherCallouts();
      }

      private static FrameworkElement CreateFromDataTemplate(object content)
      {
         // autocreate via DataTemplate
         var dataTemplate = Application.Current.Resources[new DataTemplateKey(content.GetType())] as DataTemplate;
         if (dataTemplate != null)
         {
            // The template's root element gets the content object as its DataContext.
            var control = (FrameworkElement)dataTemplate.LoadContent();
            control.DataContext = content;
            return control;
         }

         return null;
      }

      private void DisposeCallout()
      {
         var currentWindow = GetCurrentWindow();
         if (currentWindow != null)
         {
            // Removes the window handlers added by FixPopupRepositioningOnLocationChange; removing
            // a SizeChanged handler that was never added has no effect.
            currentWindow.SizeChanged -= this.CurrentWindowSizeChanged;

            if (!OperatingSystemVersion.IsWindows10OrHigher)
            {
               currentWindow.LocationChanged -= this.CurrentWindowLocationChanged;
            }
         }

         if (this.popup != null)
         {
            this.popup.Close();
         }

         // Clearing the reference makes IsPopupCreated false, which blocks later
         // IsActuallyVisibleChanged handling and repeated Close work.
         this.popup = null;
      }

      private static void BindPopupWidthAndHeight(Popup element)
      {
         element.Bind(FrameworkElement.WidthProperty, UIApplication.Current.RootVisual, FrameworkElement.ActualWidthProperty, BindingMode.OneWay);
         element.Bind(FrameworkElement.HeightProperty, UIApplication.Current.RootVisual, FrameworkElement.ActualHeightProperty, BindingMode.OneWay);
      }

      private void UpdateOtherCallouts()
      {
         if (this.calloutRegistration != null)
         {
            // Only other instances of Callout are updated; other ICallout implementations in the
            // registration are skipped.
            this.calloutRegistration.Callouts.Where(c => c.Callout != this).ForEach(
               c =>
               {
                  var other = c.Callout as Callout;
                  if (other != null)
                  {
                     other.UpdateCalloutVisibility();
                  }
               });
         }
      }

      private void FixPopupRepositioningOnLocationChange(Point offset)
      {
         // The offset is stored for CurrentWindowLocationChanged, and the window's move and resize
         // events are tracked from here on.
         this.popupOffset = offset;
         var currentWindow = GetCurrentWindow();
         if (currentWindow != null)
         {
            currentWindow.LocationChanged += this.CurrentWindowLocationChanged;
            currentWindow.SizeChanged += this.CurrentWindowSizeChanged;
         }
      }

      private void CurrentWindowLocationChanged(object sender, EventArgs e)
      {
         var currentWindow = GetCurrentWindow();
         if (currentWindow != null)
         {
            // Keeps the popup at the client origin after a move by reapplying the stored offset.
            this.popup.Left = currentWindow.Left + this.popupOffset.X;
            this.popup.Top = currentWindow.Top + this.popupOffset.Y;
         }
      }

      private void CurrentWindowSizeChanged(object sender, SizeChangedEventArgs e)
      {
         var currentWindow = GetCurrentWindow();
         if (currentWindow != null)
         {
            // Keeps the popup the same size as the window's actual size.
            this.popup.Width = currentWindow.ActualWidth;
            this.popup.Height = currentWindow.ActualHeight;
         }
      }

      private static Window GetCurrentWindow()
      {
         // Null when there is no root visual or it is not hosted in a Window.
         return UIApplication.Current.RootVisual == null ? null : Window.GetWindow(UIApplication.Current.RootVisual);
      }

      private static bool InVisualTree<T>(FrameworkElement visualContent) where T : FrameworkElement
      {
         // The template is applied first so that templated children exist before they are counted.
         visualContent.ApplyTemplate();
         var childrenCount = VisualTreeHelper.GetChildrenCount(visualContent);

         // Depth-first search that returns on the first match; only FrameworkElement children are
         // searched further.
         for (int index = 0; index < childrenCount; index++)
         {
            var child = VisualTreeHelper.GetChild(visualContent, index);

            if (child is T)
            {
               return true;
            }

            var frameworkElement = child as FrameworkElement;
            if (frameworkElement != null && InVisualTree<T>(frameworkElement))
            {
               return true;
            }
         }

         return false;
      }

#pragma warning disable 1591

      /// <summary>
      /// An attached boolean that defaults to false; set it to true on an element so clicks there
      /// do not auto-close a callout.
      /// </summary>
      public static readonly DependencyProperty DisableCalloutAutoCloseProperty =
         DependencyProperty.RegisterAttached("DisableCalloutAutoClose", typeof(bool), typeof(Callout), new PropertyMetadata(false));

#pragma warning restore 1591
   }
}
