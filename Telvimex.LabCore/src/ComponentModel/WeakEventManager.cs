using System;
using System.Collections.ObjectModel;
using System.Linq;
using Telvimex.LabCore.Collections;

namespace Telvimex.LabCore.ComponentModel
{
    /// <summary>
    /// WeakEventManager provides a way of attaching non-static, non-virtual 
    /// event handlers to an event without incurring memory leaks for handlers 
    /// that do not explicitly detach.
    /// </summary>
    public static class WeakEventManager
    {
        /// <summary>
        /// Adds a weak event handler.
        /// </summary>
        /// <param name="handlers">The handlers.</param>
        /// <param name="handler">The handler.</param>
        public static void AddHandler(Collection<WeakReference> handlers, EventHandler handler)
        {
            Guard.ArgumentIsNotNull(handlers, "handlers");

            // Only the delegate itself is held weakly. A delegate that nothing else references can
            // be collected soon after it is added, even while its target is alive.
            handlers.Add(new WeakReference(handler));
        }

        /// <summary>
        /// Removes a weak event handler.
        /// </summary>
        /// <param name="handlers">The handlers.</param>
        /// <param name="handler">The handler.</param>
        public static void RemoveHandler(Collection<WeakReference> handlers, EventHandler handler)
        {
            // Besides the given handler, every entry whose delegate has been collected is pruned
            // in the same pass. A null list is ignored.
            handlers?.RemoveAll(reference => !(reference.Target is EventHandler) || reference.Target as EventHandler == handler);
        }

        /// <summary>
        /// Calls all weak event handlers.
        /// </summary>
        /// <param name="handlers">The handlers.</param>
        /// <param name="sender">The parameter to use as the sender argument in the 
        /// WeakEventHandler when it is called (passed to the event handler).
        /// </param>
        public static void CallHandlers(Collection<WeakReference> handlers, object sender)
        {
            if (handlers == null)
            {
                return;
            }

            // Entries whose delegates have been collected yield null and are skipped; they stay in
            // the list until RemoveHandler runs.
            var eventHandlers = handlers
                .Select(reference => reference.Target as EventHandler)
                .Where(reference => reference != null)
                .ToList();

            // The handlers are copied before the loop, so a handler that adds or removes
            // handlers during the loop does not affect this raise.
            foreach (var eventHandler in eventHandlers)
            {
                eventHandler(sender, EventArgs.Empty);
            }
        }
    }
}
