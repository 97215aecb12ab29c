/*
 * Mirrors the application's busy and UI-blocking state as bindable properties for the busy
 * indicator. The blocking service pushes changes through its IsBlockedChanged event, and the busy
 * service calls the listener registered in the constructor. Each handler copies the new state into
 * properties that raise PropertyChanged. When busy or plain blocked state ends, the handler hands
 * focus back to the last focused root element. Both subscriptions are held until Dispose releases
 * them.
 */
using System;
using System.ComponentModel.Composition;
using System.Windows;
using System.Windows.Controls;
using Telvimex.LabCore.ComponentModel;
using Telvimex.LabCore.UI.Controls.Tools;
using Telvimex.LabCore.UI.Services;

namespace Telvimex.LabCore.UI.Renderer.BusyIndicator
{
    [ViewModel("BusyIndicator")]
    [MvvmShellLifetime]
    public class BusyIndicatorViewModel : ObservableObject, IDisposable
    {
        private readonly IUIBlockingService uiBlockingService;
        private readonly IBusyService busyService;
        private object busyContent;
        private bool busy;
        private bool disposed;
        private bool isBlocked;
        private bool isBlockedWithIndicator;

        [ImportingConstructor]
        public BusyIndicatorViewModel(IUIBlockingService uiBlockingService, IBusyService busyService)
        {
            Guard.ArgumentIsNotNull(uiBlockingService, () => uiBlockingService);
            Guard.ArgumentIsNotNull(busyService, () => busyService);

            this.uiBlockingService = uiBlockingService;
            this.busyService = busyService;

            this.uiBlockingService.IsBlockedChanged += ShellModelIsBlockedChanged;
            // Only IsBlocked is seeded from the service; IsBlockedWithIndicator stays false until
            // the first IsBlockedChanged event.
            isBlocked = this.uiBlockingService.IsBlocked;

            this.busyService.SubscribeStateListener(OnBusyStateChange);
        }

        private void ShellModelIsBlockedChanged(object sender, IsBlockedChangedEventArgs e)
        {
            IsBlocked = e.IsBlocked;
            IsBlockedWithIndicator = e.IsBlockedWithIndicator;
            // Focus is restored only after both flags are updated, and only when blocking has
            // ended.
            if (!IsBlocked)
            {
                TryRestoreFocus();
            }
        }

        /// <summary>
        /// These setters raise PropertyChanged on every assignment, even when the value is
        /// unchanged.
        /// </summary>
        public object BusyContent
        {
            get { return busyContent; }
            set
            {
                busyContent = value;
                OnPropertyChanged(() => BusyContent);
            }
        }

        public bool IsBusy
        {
            get { return busy; }
            set
            {
                busy = value;
                OnPropertyChanged(() => IsBusy);
            }
        }

        public bool IsBlocked
        {
            get { return isBlocked; }
            set
            {
                isBlocked = value;
                OnPropertyChanged(() => IsBlocked);
            }
        }

        public bool IsBlockedWithIndicator
        {
            get { return isBlockedWithIndicator; }
            set
            {
                isBlockedWithIndicator = value;
                OnPropertyChanged(() => IsBlockedWithIndicator);
            }
        }

        public void OnBusyStateChange(BusyStateData payload)
        {
            Guard.ArgumentIsNotNull(payload, () => payload);

            IsBusy = payload.IsBusy;
            // Content is kept only while busy. Example: a payload with IsBusy false and content
            // set leaves BusyContent null.
            BusyContent = IsBusy ? payload.BusyContent : null;
            if (!IsBusy)
            {
                TryRestoreFocus();
            }
        }

        private static void TryRestoreFocus()
        {
            Control control = ServiceLocator.Current.Resolve<IFocusListener>().LastFocusedRootElement;
            if (control != null && control.IsVisible)
            {
                UITools.Focus(control);
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// The disposed flag turns repeated calls into no-ops; both handlers are detached only when
        /// disposing is true.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!disposed)
            {
                if (disposing)
                {
                    busyService.UnsubscribeStateListener(OnBusyStateChange);
                    uiBlockingService.IsBlockedChanged -= ShellModelIsBlockedChanged;
                }
                disposed = true;
            }
        }
    }
}
