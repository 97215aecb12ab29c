namespace Telvimex.LabCore.Dispatching
{
    /// <summary>
    /// Defines an interface for a dispatcher.
    /// </summary>
    public interface IDispatcher : IUIDispatcher
    {
        /// <summary>
        /// Invokes the specified method synchrounously.
        /// </summary>
        /// <param name="method">The method to invoke.</param>
        /// <param name="argument">The argument passed to the method.</param>
        void DispatchSync(System.Delegate method, object argument);

        /// <summary>
        /// Invokes the specified method asynchronously.
        /// </summary>
        /// <param name="method">The method to invoke.</param>
        /// <param name="argument">The argument passed to the method.</param>
        void DispatchAsync(System.Delegate method, object argument);
    }
}
