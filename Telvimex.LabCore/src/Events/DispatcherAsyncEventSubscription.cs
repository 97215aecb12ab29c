using System;

using Telvimex.LabCore.Dispatching;

namespace Telvimex.LabCore.Events
{
    /// <summary>
    /// An <see cref="EventSubscription{TPayload}"/> which invokes its action asynchronously through a <see cref="IDispatcher"/>.
    /// </summary>
    public class DispatcherAsyncEventSubscription<TPayload>
    :
        EventSubscription<TPayload>
    {
        #region Construction and Initialization

        /// <summary>
        /// Initializes a new instance of the <see cref="DispatcherAsyncEventSubscription{TPayload}" /> class.
        /// </summary>
        /// <param name="actionReference">Action reference to invoke during asynchronous call.</param>
        /// <param name="filterReference">Filter reference to decide if action should be called or not.</param>
        /// <param name="dispatcher"><see cref="IDispatcher" /> which eventually invoke the <paramref name="actionReference" />.</param>
        /// <exception cref="ArgumentNullException">
        /// <paramref name="dispatcher"/> is <see langword="null"/>.
        /// </exception>
        public DispatcherAsyncEventSubscription(IDelegateReference actionReference, IDelegateReference filterReference, IDispatcher dispatcher)
        : base(actionReference, filterReference)
        {
            Guard.ArgumentIsNotNull(dispatcher, "dispatcher");

            Dispatcher = dispatcher;
        }
        #endregion

        #region Protected Properties

        /// <summary>
        /// Gets the dispatcher instance.
        /// </summary>
        /// <value>
        /// The dispatcher instance.
        /// </value>
        protected IDispatcher Dispatcher
        {
            get;

            private set;
        }
        #endregion

        #region Protected Methods

        /// <summary>
        /// Invokes the supplied action asynchronously using the <see cref="IDispatcher"/> supplied during construction.
        /// </summary>
        /// <param name="action">Action to invoke during asynchronous call.</param>
        /// <param name="argument">Payload argument to supply to action.</param>
        protected override void InvokeAction(Action<TPayload> action, TPayload argument)
        {
            Guard.ArgumentIsNotNull(action, "action");

            // The filter ran on the publishing thread. The action runs wherever the dispatcher
            // schedules it, and no exception handling is added here, unlike
            // BackgroundEventSubscription.
            Dispatcher.DispatchAsync(action, argument);
        }
        #endregion
    }
}
