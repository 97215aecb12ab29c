using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using Telvimex.LabCore.ComponentModel;
using Telvimex.LabCore.Events;
using Telvimex.LabCore.Security;
using Telvimex.LabCore.UI.Services;

namespace Telvimex.LabCore.UI.Controls.CalloutService
{
    /// <summary>What the callout view shows: the content and the look of the callout.</summary>
    public class CalloutViewModel : ObservableObject
    {
        private object content;
        private bool closeButtonVisible = true;
        private bool useZeroMargin;
        private FrameworkElement brandedBackground;
        private Brush borderBrush;
        private Color? backgroundColor;
        private bool isCalloutTargetAware;

        public CalloutViewModel()
        {
            CloseCommand = new DelegateCommand(OnCloseRequest);
        }

        /// <summary>Raised when the close button asks to close the callout.</summary>
        public event EventHandler CloseRequest;

        public object Content
        {
            get { return content; }
            set { SetProperty(ref content, value, () => Content); }
        }

        public bool CloseButtonVisible
        {
            get { return closeButtonVisible; }
            set { SetProperty(ref closeButtonVisible, value, () => CloseButtonVisible); }
        }

        /// <summary>Whether the content goes to the border of the callout without the usual margin.</summary>
        public bool UseZeroMargin
        {
            get { return useZeroMargin; }
            set { SetProperty(ref useZeroMargin, value, () => UseZeroMargin); }
        }

        public FrameworkElement BrandedBackground
        {
            get { return brandedBackground; }
            set { SetProperty(ref brandedBackground, value, () => BrandedBackground); }
        }

        public Brush BorderBrush
        {
            get { return borderBrush; }
            set { SetProperty(ref borderBrush, value, () => BorderBrush); }
        }

        public Color? BackgroundColor
        {
            get { return backgroundColor; }
            set
            {
                if (SetProperty(ref backgroundColor, value, () => BackgroundColor))
                {
                    OnPropertyChanged(() => Background);
                }
            }
        }

        /// <summary>The background brush from <see cref="BackgroundColor"/>; null for the default background.</summary>
        public Brush Background
        {
            get { return backgroundColor.HasValue ? new SolidColorBrush(backgroundColor.Value) : null; }
        }

        /// <summary>Whether the callout is shown at a target that keeps track of its callout (a table button).</summary>
        public bool IsCalloutTargetAware
        {
            get { return isCalloutTargetAware; }
            set { SetProperty(ref isCalloutTargetAware, value, () => IsCalloutTargetAware); }
        }

        public ICommand CloseCommand { get; private set; }

        private void OnCloseRequest()
        {
            var handler = CloseRequest;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }
    }

    /// <summary>Tells whether a callout is now actually shown.</summary>
    public class IsActuallyVisibleChangedEventArgs : EventArgs
    {
        public IsActuallyVisibleChangedEventArgs(bool isActuallyOpen)
        {
            IsActuallyOpen = isActuallyOpen;
        }

        public bool IsActuallyOpen { get; private set; }
    }

    /// <summary>
    /// Decides whether a callout is actually shown: when it is wanted (<see cref="IsVisibilityDesired"/>)
    /// and none of these hides it: another modal callout (for a non-modal one), a busy phase, the
    /// locked screen (with <see cref="HideOnLock"/>), or a target that is no longer visible.
    /// </summary>
    public class CalloutVisibilityModel : IDisposable
    {
        private readonly bool isModal;
        private readonly IBusyService busyService;
        private readonly IPrincipalContainer principalContainer;
        private readonly SubscriptionToken principalChangedToken;
        private bool isVisibilityDesired;
        private bool hideOnLock;
        private bool otherModalCalloutIsOpen;
        private bool isBusy;
        private bool isTargetVisible = true;
        private bool isActuallyVisible;

        public CalloutVisibilityModel(bool isModal, bool hideOnLock, IBusyService busyService, IPrincipalContainer principalContainer)
        {
            Guard.ArgumentIsNotNull(principalContainer, () => principalContainer);
            this.isModal = isModal;
            this.hideOnLock = hideOnLock;
            this.busyService = busyService;
            this.principalContainer = principalContainer;
            if (busyService != null)
            {
                isBusy = busyService.IsBusy;
                busyService.SubscribeStateListener(BusyStateChanged);
            }
            if (principalContainer.PrincipalChangedEvent != null)
            {
                principalChangedToken = principalContainer.PrincipalChangedEvent.Subscribe(_ => Update());
            }
        }

        public event EventHandler<IsActuallyVisibleChangedEventArgs> IsActuallyVisibleChanged;

        public bool IsVisibilityDesired
        {
            get { return isVisibilityDesired; }
            set
            {
                isVisibilityDesired = value;
                Update();
            }
        }

        public bool HideOnLock
        {
            get { return hideOnLock; }
            set
            {
                hideOnLock = value;
                Update();
            }
        }

        public bool OtherModalCalloutIsOpen
        {
            get { return otherModalCalloutIsOpen; }
            set
            {
                otherModalCalloutIsOpen = value;
                Update();
            }
        }

        public bool IsActuallyVisible
        {
            get { return isActuallyVisible; }
        }

        /// <summary>Checks whether the target can still be seen: it is visible and its center lies within the root.</summary>
        public void CheckIfTargetIsStillVisible(FrameworkElement target, Point centerPoint, UIElement targetedRoot)
        {
            bool visible = target != null && target.IsVisible;
            if (visible && targetedRoot != null && !double.IsInfinity(centerPoint.X) && !double.IsInfinity(centerPoint.Y))
            {
                var rootSize = targetedRoot.RenderSize;
                visible = centerPoint.X >= 0 && centerPoint.Y >= 0 && centerPoint.X <= rootSize.Width && centerPoint.Y <= rootSize.Height;
            }
            isTargetVisible = visible;
            Update();
        }

        public void Dispose()
        {
            if (busyService != null)
            {
                busyService.UnsubscribeStateListener(BusyStateChanged);
            }
            if (principalChangedToken != null)
            {
                principalContainer.PrincipalChangedEvent.Unsubscribe(principalChangedToken);
            }
        }

        private void BusyStateChanged(BusyStateData data)
        {
            isBusy = data != null && data.IsBusy;
            Update();
        }

        private void Update()
        {
            bool locked = hideOnLock && principalContainer.LockState == LockState.Locked;
            bool visible = isVisibilityDesired && !locked && !isBusy && isTargetVisible && (isModal || !otherModalCalloutIsOpen);
            if (visible != isActuallyVisible)
            {
                isActuallyVisible = visible;
                var handler = IsActuallyVisibleChanged;
                if (handler != null)
                {
                    handler(this, new IsActuallyVisibleChangedEventArgs(visible));
                }
            }
        }
    }

    /// <summary>Keeps the callouts that are open, with their targets.</summary>
    public interface ICalloutRegistration
    {
        IEnumerable<CalloutInfo> Callouts { get; }

        void Register(ICallout callout, object target);

        void Unregister(ICallout callout);
    }

    /// <summary>Gives the elements inside a callout the services of the callout: the callout, its view model, and the services of the locator.</summary>
    public class CalloutServiceProvider : IServiceProvider
    {
        private readonly IServiceLocator serviceLocator;
        private readonly ICallout callout;
        private readonly CalloutViewModel calloutViewModel;

        public CalloutServiceProvider(IServiceLocator serviceLocator, ICallout callout, CalloutViewModel calloutViewModel)
        {
            Guard.ArgumentIsNotNull(serviceLocator, () => serviceLocator);
            Guard.ArgumentIsNotNull(callout, () => callout);
            this.serviceLocator = serviceLocator;
            this.callout = callout;
            this.calloutViewModel = calloutViewModel;
        }

        public object GetService(Type serviceType)
        {
            Guard.ArgumentIsNotNull(serviceType, () => serviceType);
            if (serviceType.IsInstanceOfType(callout))
            {
                return callout;
            }
            if (calloutViewModel != null && serviceType.IsInstanceOfType(calloutViewModel))
            {
                return calloutViewModel;
            }
            if (serviceType == typeof(IServiceLocator))
            {
                return serviceLocator;
            }
            return serviceLocator.TryResolve(serviceType);
        }
    }

    /// <summary>A callout target that keeps the one callout shown at it (e.g. a button in a table row).</summary>
    public interface ICalloutTelvimexTableTargetAware
    {
        ICallout Callout { get; set; }
    }

    /// <summary>Marks an element type whose clicks do not close an open callout.</summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = true)]
    public sealed class DisableCalloutAutoCloseAttribute : Attribute
    {
    }
}
