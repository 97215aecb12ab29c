/*
 * Opens and closes a modal navigation menu callout through a single IsOpen flag. Opening resolves
 * a view and view model by a fixed name from the MVVM lookup service, shows the view at the
 * navigation menu hotspot and keeps the returned lifetime context. Closing closes the callout,
 * disposes that context and clears both fields. A callout that closes on its own, for example on
 * Escape or lock, reports through its Closed event, which runs the same close path so that IsOpen
 * becomes false.
 */
namespace Telvimex.LabCore.UI.Renderer.NavigationMenu
{
    using System;

    using Telvimex.LabCore.Tracing;
    using Telvimex.LabCore.UI.Controls.CalloutService;
    using Telvimex.LabCore.UI.Services;

    public class NavigationMenuModel : INavigationMenuModel, IDisposable
    {
        private const string NavigationMenuHotspotId = "NavigationMenu";

        private const string NavigationMenuCalloutName = "NavigationMenuCallout";

        private readonly ICalloutService calloutService;

        private readonly IMvvmLookupService lookupService;

        private bool disposed;

        private ICallout callout;

        private IDisposable mvvmLifetimeContext;

        public NavigationMenuModel(ICalloutService calloutService, IMvvmLookupService lookupService)
        {
            Guard.ArgumentIsNotNull(() => calloutService);
            Guard.ArgumentIsNotNull(() => lookupService);

            this.calloutService = calloutService;
            this.lookupService = lookupService;
        }

        /// <summary>
        /// Derived only from whether a callout is held, so the open state and the callout field
        /// cannot disagree.
        /// </summary>
        public bool IsOpen
        {
            get { return this.callout != null; }

            set
            {
                // Setting the current value again does nothing, so OpenOptionsMenu never shows a
                // second callout over one that is already open.
                if (value == this.IsOpen)
                {
                    return;
                }

                if (value)
                {
                    this.OpenOptionsMenu();
                }
                else
                {
                    this.CloseOptionsMenu();
                }
            }
        }

        private void OpenOptionsMenu()
        {
            object view, viewModel;
            IDisposable lifetimeContext;
            this.lookupService.TryResolveViewAndViewModel(
                NavigationMenuCalloutName,
                this.GetType(),
                out view,
                out viewModel,
                out lifetimeContext);

            // Only a missing view counts as a failure; the error is traced before the exception
            // leaves the IsOpen setter.
            if (view == null)
            {
                Tracer.Create<NavigationMenuModel>().Error("Could not instantiate options menu.");
                throw new InvalidOperationException("Could not instantiate options menu.");
            }

            var configuration = new CalloutConfiguration
                                    {
                                        UseZeroMargin = true,
                                        CloseOnEscape = true,
                                        HideOnLock = true,
                                        StaysOpen = false,
                                        IsModal = true,
                                        IsToast = false,
                                        IsCloseButtonVisible = false
                                    };

            this.callout = this.calloutService.ShowCallout(NavigationMenuHotspotId, view, configuration);
            // Without this handler, a callout the user dismisses would leave the field set, and
            // IsOpen would stay true.
            this.callout.Closed += this.CalloutClosed;

            this.mvvmLifetimeContext = lifetimeContext;
        }

        private void CloseOptionsMenu()
        {
            if (this.callout != null)
            {
                this.callout.Close();
            }

            if (this.mvvmLifetimeContext != null)
            {
                this.mvvmLifetimeContext.Dispose();
            }

            // Clearing both fields is what makes IsOpen report false, and it lets a later open
            // start from nothing.
            this.callout = null;
            this.mvvmLifetimeContext = null;
        }

        private void CalloutClosed(object sender, EventArgs e)
        {
            var callout = (ICallout)sender;
            // Detached first so that the handler runs at most once per callout; CloseOptionsMenu
            // then releases the lifetime context and clears the fields.
            callout.Closed -= this.CalloutClosed;

            this.CloseOptionsMenu();
        }

        public void Dispose()
        {
            this.Dispose(true);

            GC.SuppressFinalize(this);
        }

        private void Dispose(bool disposing)
        {
            // A repeated Dispose call returns here, so disposal closes the menu at most once.
            if (this.disposed)
            {
                return;
            }

            if (disposing)
            {
                this.CloseOptionsMenu();
            }

            // Indicate that the instance has been disposed.
            this.disposed = true;
        }
    }
}
