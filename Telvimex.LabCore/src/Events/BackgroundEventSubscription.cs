using System;

using Telvimex.LabCore.Threading;

namespace Telvimex.LabCore.Events
{
    /// <summary>
    /// An <see cref="EventSubscription{TPayload}"/> which invokes its action asynchronously through a <see cref="SerializedThreadPool"/>.
    /// </summary>
    public class BackgroundEventSubscription<TPayload>
    :
        EventSubscription<TPayload>
    {
        #region Data Members

        /// <summary>
        /// Each subscription owns its own pool instance, created in the constructor.
        /// </summary>
        private SerializedThreadPool threadPool;
        #endregion

        #region Construction and Initialization
        
        /// <summary>
        /// Initializes a new instance of the <see cref="BackgroundEventSubscription{TPayload}"/> class.
        /// </summary>
        /// <param name="actionReference">Action reference to invoke during asynchronous call.</param>
        /// <param name="filterReference">Filter reference to decide if action should be called or not.</param>
        /// <param name="exceptionHandler">Exception handler to use.</param>
        public BackgroundEventSubscription(IDelegateReference actionReference, IDelegateReference filterReference, IExceptionHandler exceptionHandler)
        : base(actionReference, filterReference)
        {
            Guard.ArgumentIsNotNull(exceptionHandler, "exceptionHandler");

            ExceptionHandler = exceptionHandler;

            InitializeThreadPool();
        }
        #endregion

        #region Protected Accessors

        /// <summary>
        /// Gets the exception handler.
        /// </summary>
        /// <value>
        /// The exception handler.
        /// </value>
        protected IExceptionHandler ExceptionHandler
        {
            get;

            private set;
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Invokes the supplied action asynchronously using <see cref="SerializedThreadPool"/>.
        /// </summary>
        /// <param name="action">Action to invoke during asynchronous call.</param>
        /// <param name="argument">Payload argument to supply to action.</param>
        protected override void InvokeAction(Action<TPayload> action, TPayload argument)
        {
            Guard.ArgumentIsNotNull(action, "action");

            // The filter has already run on the publishing thread. Only the action is queued, with
            // the payload captured as it was at publish time.
            threadPool.QueueUserWorkItem(state =>
            {
                try
                {
                    action(argument);
                }
                catch (Exception ex)
                {
                    // If the handler returns false, the exception is rethrown with its stack
                    // intact, on the pool's worker thread, not the publisher's.
                    if (!ExceptionHandler.HandleException(ex))
                        throw;
                }
            });
        }

        /// <summary>
        /// Initializes the thread pool.
        /// </summary>
        private void InitializeThreadPool()
        {
            threadPool = new SerializedThreadPool();
        }
        #endregion
    }
}
