namespace Telvimex.LabCore.Events
{
    /// <summary>
    /// Defines an interface for an event.
    /// </summary>
    public interface IEvent
    {
        /// <summary>
        /// Removes a subscription from the list of subscriptions.
        /// </summary>
        /// <param name="token">The token representing the subscription to remove.</param>
        void Unsubscribe(SubscriptionToken token);

        /// <summary>
        /// Determines whether the event has subscriptions on it.
        /// </summary>
        /// <param name="token">The token representing the subscription to evaluate.</param>
        /// <returns><c>True</c> whether the subscription exists, <c>false</c> otherwise.</returns>
        bool Contains(SubscriptionToken token);
    }
}
