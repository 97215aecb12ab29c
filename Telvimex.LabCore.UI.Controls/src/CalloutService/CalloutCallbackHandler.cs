/*
 * Routes the outcome of a callout-hosted message box to a single callback. A CloseRequest from the
 * view model sets notified, passes its own event args to the callback and then closes the callout.
 * A Closed event from the callout reports Cancel only if no request was handled first, so a Closed
 * that follows a handled request adds no Cancel.
 */
using System;
using Telvimex.LabCore.UI.Controls.Controls;

namespace Telvimex.LabCore.UI.Controls.CalloutService
{
    internal class CalloutCallbackHandler
    {
        private readonly EventHandler<TelvimexMessageBoxEventArgs> callback;

        private readonly ICallout callout;

        private bool notified;

        public CalloutCallbackHandler(
            TelvimexMessageBoxViewModel viewModel, 
            ICallout callout, 
            EventHandler<TelvimexMessageBoxEventArgs> callback)
        {
            Guard.ArgumentIsNotNull(viewModel, () => viewModel);
            Guard.ArgumentIsNotNull(callout, () => callout);
            Guard.ArgumentIsNotNull(callback, () => callback);

            this.callback = callback;
            this.callout = callout;

            viewModel.CloseRequest += this.CalloutCloseRequest;
            callout.Closed += this.CalloutClosed;
        }

        private void CalloutClosed(object sender, EventArgs e)
        {
            if (!this.notified)
            {
                this.callback(
                    sender,
                    new TelvimexMessageBoxEventArgs(TelvimexMessageBoxReturnValue.Cancel));
            }
        }

        private void CalloutCloseRequest(object sender, TelvimexMessageBoxEventArgs e)
        {
            // The flag is set before Close, so a Closed event raised by that call is not also
            // reported as Cancel.
            this.notified = true;
            this.callback(sender, e);
            this.callout.Close();
        }
    }
}
