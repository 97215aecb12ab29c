/*
 * Runs each Post and Send callback at once on the calling thread, so posted work finishes before
 * Post returns.
 */
using System.Threading;

namespace Telvimex.LabCore.Threading
{
    public class DirectSynchronizationContext : SynchronizationContext
    {
        public override void Post(SendOrPostCallback d, object state)
        {
            Guard.ArgumentIsNotNull(d, nameof(d));

            d(state);
        }

        public override void Send(SendOrPostCallback d, object state)
        {
            Guard.ArgumentIsNotNull(d, nameof(d));

            d(state);
        }
    }
}
