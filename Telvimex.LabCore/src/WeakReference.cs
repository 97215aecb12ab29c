using System;

namespace Telvimex.LabCore
{
    /// <summary>
    /// A typed weak reference: it does not keep its target alive.
    /// </summary>
    /// <typeparam name="T">The type of the target.</typeparam>
    public class WeakReference<T> where T : class
    {
        private readonly WeakReference reference;

        public WeakReference(T target)
        {
            reference = new WeakReference(target);
        }

        /// <summary>
        /// Gets the target, or null once it has been collected.
        /// </summary>
        public T Target
        {
            get { return (T)reference.Target; }
        }

        /// <summary>
        /// Gets a value indicating whether the target has not been collected yet.
        /// </summary>
        public bool IsAlive
        {
            get { return reference.IsAlive; }
        }
    }
}
