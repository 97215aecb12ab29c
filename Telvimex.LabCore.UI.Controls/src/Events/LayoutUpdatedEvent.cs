using Telvimex.LabCore.Dispatching;
using Telvimex.LabCore.Events;

namespace Telvimex.LabCore.UI.Controls.Events
{
    /// <summary>
    /// Composite event published after a layout pass; its payload carries no data.
    /// </summary>
    public class LayoutUpdatedEvent : CompositeEvent<LayoutUpdatedEventData>
    {
        #region Constructors

        /// <summary>
        ///     Creates <c>LayoutUpdatedEvent</c> instance.
        /// </summary>
        /// <param name="dispatcher">An <see cref="IDispatcher" /> implementation. Cannot be <c>null</c>.</param>
        /// <param name="exceptionHandler">An <see cref="IExceptionHandler" /> implementation. Cannot be <c>null</c>.</param>
        public LayoutUpdatedEvent(IDispatcher dispatcher, IExceptionHandler exceptionHandler)
            : base(dispatcher, exceptionHandler)
        {
        }

        #endregion Constructors
    }
}
