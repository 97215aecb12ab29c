using System;
using System.Diagnostics.CodeAnalysis;
using System.Threading;
using Telvimex.LabCore.Activities;
using Telvimex.LabCore.UI.Controls.CalloutService;

namespace Telvimex.LabCore.UI.Controls.Activities
{
    /// <summary>
    /// An activity that waits for the callout closed event to occur.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class CalloutClosedWaiterActivity : ActivityBase
    {
        private readonly ICallout callout;
        private CancellationToken? cancellationToken;
        private CancellationTokenRegistration? subscription;

        /// <summary>
        /// Initializes a new instance of the <see cref="CalloutClosedWaiterActivity" /> class.
        /// </summary>
        /// <param name="callout">The <see cref="ICallout"/> to wait for its close event.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        public CalloutClosedWaiterActivity(ICallout callout, CancellationToken? cancellationToken = null)
        {
            Telvimex.LabCore.Guard.ArgumentIsNotNull(callout, () => callout);
            this.callout = callout;
            this.cancellationToken = cancellationToken;
        }

        /// <summary>
        /// Gets the callout.
        /// </summary>
        /// <value>The callout.</value>
        public ICallout Callout
        {
            get { return callout; }
        }

        /// <summary>
        /// Gets a value indicating whether the callout has been closed.
        /// </summary>
        /// <value><c>true</c> if the callout has been closed; otherwise, <c>false</c>.</value>
        public bool IsCalloutClosed { get; private set; }

        private void CalloutClosed(object sender, EventArgs e)
        {
            // Set only on a real close, so callers can tell a close apart from completion through
            // cancellation.
            IsCalloutClosed = true;
            Done();
        }

        /// <summary>
        /// Execute the activity.
        /// </summary>
        /// <param name="context">The context</param>
        public override void Execute(ActivityContext context)
        {
            // Subscribes before registering on the token. If the token is already cancelled,
            // Register runs Done at once, and Done must find the handler there to remove.
            callout.Closed += CalloutClosed;
            if (cancellationToken != null)
            {
                subscription = cancellationToken.Value.Register(Done);
            }
        }

        private void Done()
        {
            // Unhooks the handler so a close after cancellation does not complete the activity
            // again.
            callout.Closed -= CalloutClosed;
            if (subscription != null)
            {
                // Releases the token registration so a later cancellation does not call Done
                // again.
                subscription.Value.Dispose();
            }
            RaiseCompletedEvent();
        }
    }
}
