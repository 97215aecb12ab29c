using System;
using System.Reflection;

namespace Telvimex.DMCore.CUI
{
    /// <summary>
    /// An event handler that holds its target weakly, so subscribing to a long-lived (static) event
    /// does not keep the subscriber alive. It converts to the EventHandler&lt;T&gt; that is added to
    /// and removed from the event; the same delegate comes back every time.
    /// </summary>
    internal class WeakEventHandler<T> : IWeakEventHandler where T : EventArgs
    {
        private readonly WeakReference fTarget;
        private readonly MethodInfo fMethod;
        private readonly EventHandler<T> fHandler;
        private readonly Action<EventHandler<T>> fUnregister;

        public WeakEventHandler(EventHandler<T> eventHandler) : this(eventHandler, null)
        {
        }

        public WeakEventHandler(EventHandler<T> eventHandler, Action<EventHandler<T>> unregister)
        {
            fTarget = new WeakReference(eventHandler.Target);
            fMethod = eventHandler.Method;
            fUnregister = unregister;
            fHandler = Invoke;
        }

        /// <summary>
        /// Calls the wrapped handler while its target lives; once it has been collected the
        /// handler detaches itself.
        /// </summary>
        public void Invoke(object sender, T e)
        {
            object target = fTarget.Target;
            if (target != null || fMethod.IsStatic)
            {
                fMethod.Invoke(target, new object[] { sender, e });
            }
            else
            {
                RemoveHandler();
            }
        }

        public void RemoveHandler()
        {
            if (fUnregister != null)
            {
                fUnregister(fHandler);
            }
        }

        public static implicit operator EventHandler<T>(WeakEventHandler<T> weakHandler)
        {
            return weakHandler == null ? null : weakHandler.fHandler;
        }
    }
}
