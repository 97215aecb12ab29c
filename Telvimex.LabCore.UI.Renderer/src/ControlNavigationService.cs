/*
 * Routes a navigation request either to restoring a child slot through the request's panel
 * environment or to the injected navigation service. It then shows an error callout for a failed
 * outcome and reports the final status to the caller's completion action. The errorCallout field
 * holds the latest error callout that is still open. Each new BeginNavigate closes it first, and
 * CalloutClosed clears it once that callout closes. Callouts are shown on the UI dispatcher's
 * thread, while the completion action is sent back to the SynchronizationContext captured when
 * BeginNavigate was called.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using Telvimex.LabCore.Dispatching;
using Telvimex.LabCore.UI.Controls.CalloutService;
using Telvimex.LabCore.UI.Controls.Navigation;
using Telvimex.LabCore.UI.Controls.ShellControls;
using Telvimex.LabCore.UI.Navigation;
using Telvimex.LabCore.UI.Renderer.PanelManagement;


namespace Telvimex.LabCore.UI.Renderer
{
    public class ControlNavigationService : IControlNavigationService
    {
        private readonly INavigationService navigationService;
        private readonly ICalloutService calloutService;
        private readonly IDispatcher dispatcher;
        /// <summary>
        /// Set in HandleResponse, cleared in CalloutClosed only when the closing callout is still
        /// this one, and closed at the start of the next BeginNavigate.
        /// </summary>
        private ICallout errorCallout;

        public ControlNavigationService(INavigationService navigationService, ICalloutService calloutService, IDispatcher dispatcher)
        {
            Guard.ArgumentIsNotNull(navigationService, () => navigationService);
            Guard.ArgumentIsNotNull(calloutService, () => calloutService);
            Guard.ArgumentIsNotNull(dispatcher, () => dispatcher);

            this.navigationService = navigationService;
            this.calloutService = calloutService;
            this.dispatcher = dispatcher;
        }

        public void BeginNavigate(ControlNavigationArgs controlNavigationArgs)
        {
            Guard.ArgumentIsNotNull(controlNavigationArgs, () => controlNavigationArgs);

            // Closing the previous error first means a fresh navigation never starts with an older
            // error still on screen.
            if (errorCallout != null)
            {
                errorCallout.Close();
            }

            bool restoredChild = false;
            // Captured on the calling thread because the result callbacks may run elsewhere. If it
            // is null, the completion action runs directly on whatever thread delivers the result.
            var syncContext = System.Threading.SynchronizationContext.Current;
            // The restore path needs RestoreChild, a ServiceProvider and an IPanelEnvironment from
            // it. If any of these is missing, restoredChild stays false and the request goes to
            // the navigation service instead.
            if (controlNavigationArgs.RestoreChild && controlNavigationArgs.ServiceProvider != null)
            {
                var panelEnvironment = controlNavigationArgs.ServiceProvider.GetService(typeof (IPanelEnvironment)) as IPanelEnvironment;
                if (panelEnvironment != null)
                {
                    restoredChild = true;
                    panelEnvironment.BeginShowChildSlot(result =>
                    {
                        // A failed restore carries no ResponseData of its own, so a Failed one is
                        // built here to get the general error callout. Success shows nothing and
                        // only reports Successful.
                        if (result.HasFailed)
                        {
                            HandleResponse(controlNavigationArgs.ErrorTarget,
                                new ResponseData
                                {
                                    Status = ResponseStatus.Failed
                                });
                            NotifyCompletion(syncContext, controlNavigationArgs.CompletedAction, ResponseStatus.Failed);
                        }
                        else
                        {
                            NotifyCompletion(syncContext, controlNavigationArgs.CompletedAction, ResponseStatus.Successful);
                        }
                    });
                }
            }

            if (!restoredChild)
            {
                // The response metadata drives both the callout and the status handed to the
                // completion action, in that order.
                navigationService.BeginNavigate(controlNavigationArgs.RequestData,
                                                result =>
                                                {
                                                    HandleResponse(controlNavigationArgs.ErrorTarget, result.MetaData);
                                                    NotifyCompletion(syncContext, controlNavigationArgs.CompletedAction, result.MetaData.Status);
                                                });
            }
        }

        /// <summary>
        /// Send is synchronous, so the callback thread waits until completedAction has returned on
        /// the captured context. A null action means there is nothing to report.
        /// </summary>
        private static void NotifyCompletion(System.Threading.SynchronizationContext synchronizationContext, Action<ResponseStatus> completedAction, ResponseStatus state)
        {
            if (completedAction != null)
            {
                if (synchronizationContext != null)
                {
                    synchronizationContext.Send(s => completedAction(state), null);
                }
                else
                {
                    completedAction(state);
                }
            }
        }

        /// <summary>
        /// Needs the dispatcher to implement IUIDispatcher, because the casts below throw
        /// otherwise. Off the UI thread, the method re-runs itself through Invoke with the same
        /// arguments and returns, so the callout work happens once, on the UI thread.
        /// </summary>
        protected virtual void HandleResponse(FrameworkElement target, ResponseData responseData)
        {
            Guard.ArgumentIsNotNull(responseData, () => responseData);

            if (!((IUIDispatcher) dispatcher).CheckAccess())
            {
                ((IUIDispatcher) dispatcher).Invoke(() => HandleResponse(target, responseData));
                return;
            }

            ICallout callout = null;
            // NotFound, Forbidden and Failed each get their own message under a shared title.
            // Successful, and any other status, shows nothing and leaves errorCallout as it was.
            switch (responseData.Status)
            {
                case ResponseStatus.NotFound:
                    callout = calloutService.ShowErrorCallout(target, (Messages.NavigationErrorTitle), Messages.NavigationErrorNotFound);
                    break;
                case ResponseStatus.Forbidden:
                    callout = calloutService.ShowErrorCallout(target, (Messages.NavigationErrorTitle), Messages.NavigationErrorForbidden);
                    break;
                case ResponseStatus.Failed:
                    callout = calloutService.ShowErrorCallout(target, (Messages.NavigationErrorTitle), Messages.NavigationErrorGeneralError);
                    break;
                case ResponseStatus.Successful:
                    break;
            }

            // Storing a new callout does not close one that is already held; only BeginNavigate
            // closes it.
            if (callout != null)
            {
                callout.Closed += CalloutClosed;
                errorCallout = callout;
            }
        }

        /// <summary>
        /// Unsubscribing keeps a closed callout from holding this service through its event. The
        /// equality check stops an older callout's close from clearing a newer one.
        /// </summary>
        private void CalloutClosed(object sender, EventArgs e)
        {
            ICallout callout = (ICallout) sender;
            callout.Closed -= CalloutClosed;
            if (errorCallout == callout)
            {
                errorCallout = null;
            }
        }

        public INavigationDisplayInfo GetNavigationDisplayInfo(RequestData requestData)
        {
            return navigationService.GetNavigationDisplayInfo(requestData);
        }
    }
}
