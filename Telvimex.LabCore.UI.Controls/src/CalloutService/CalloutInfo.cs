using Telvimex.LabCore.UI.Controls.Interfaces;

namespace Telvimex.LabCore.UI.Controls.CalloutService
{
    /// <summary>
    /// Pairs a callout with the object it points at. The callout is required; the target may be
    /// null.
    /// </summary>
    public sealed class CalloutInfo
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CalloutInfo"/> class.
        /// </summary>
        /// <param name="callout">The callout.</param>
        /// <param name="target">The target.</param>
        /// <exception cref="System.ArgumentNullException">callout</exception>
        public CalloutInfo(ICallout callout, object target)
        {
            // Rejects a null callout before any property is set, so Callout is never null
            // afterwards.
            Guard.ArgumentIsNotNull(callout, () => callout);
            Callout = callout;
            // A null target is stored as given.
            Target = target;
        }

        /// <summary>
        /// Gets the callout.
        /// </summary>
        /// <value>
        /// The callout.
        /// </value>
        public ICallout Callout { get; private set; }

        /// <summary>
        /// Gets the target.
        /// </summary>
        /// <value>
        /// The target.
        /// </value>
        public object Target { get; private set; }
    }
}
