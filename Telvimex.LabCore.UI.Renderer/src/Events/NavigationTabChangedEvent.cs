namespace Telvimex.LabCore.UI.Renderer.Events
{
    using Telvimex.LabCore.Dispatching;
    using Telvimex.LabCore.Events;

    /// <summary>
    /// A change of the navigation tab.
    /// </summary>
    public class NavigationTabChangedEvent : CompositeEvent<NavigationTabChangedEventData> {

        /// <summary>
        /// Initializes a new instance.
        /// </summary>
        /// <param name="dispatcher">The dispatcher used to execute asynchronous eventhandlers (<see cref="EventRegistrationOptions.DispatchedHandler"/>).</param>
        /// <param name="exceptionHandler">The object that handles exceptions for asynchronous eventhandlers (<see cref="EventRegistrationOptions.DispatchedHandler"/>).</param>
        public NavigationTabChangedEvent(IDispatcher dispatcher, IExceptionHandler exceptionHandler) : base(dispatcher, exceptionHandler) {
        }
    }
}
