using System.Diagnostics.CodeAnalysis;
using System.Windows;
using Telvimex.LabCore.UI.ActionRequesters;

namespace Telvimex.LabCore.UI.Controls.ActionRequesters
{
    /// <summary>
    /// Basic implementation of IActionRequester based on the Control's type.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class ControlActionRequester : ActionRequester
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ControlActionRequester"/> class.
        /// </summary>
        /// <param name="target">The target.</param>
        public ControlActionRequester(FrameworkElement target)
        {
            Telvimex.LabCore.Guard.ArgumentIsNotNull(target, () => target);
            // Held only weakly, so this requester does not keep the element alive after its view
            // is discarded.
            Control = new WeakReference<FrameworkElement>(target);
        }

        /// <summary>
        /// Gets the control being attached to.
        /// </summary>
        /// <value>The control.</value>
        public WeakReference<FrameworkElement> Control { get; private set; }

        /// <summary>
        /// Gets the <see cref="FrameworkElement" /> on which the action are sent on.
        /// </summary>
        /// <value>The target.</value>
        public override FrameworkElement Target
        {
            get { return Control.Target; }
        }
    }
}
