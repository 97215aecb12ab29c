using System;
using System.Reflection;

namespace Telvimex.LabCore.Events
{
    /// <summary>
    /// References an arbitrary delegate.
    /// </summary>
    public class DelegateReference
    :
        IDelegateReference
    {
        #region Data Members.

        private readonly Delegate target;

        private readonly WeakReference weakReference;

        private readonly MethodInfo method;

        private readonly Type delegateType;
        #endregion

        #region Constrocution and initialization

        /// <summary>
        /// Initializes a new instance of the <see cref="DelegateReference"/> class.
        /// </summary>
        /// <param name="target">The <see cref="Delegate"/> the reference shall point.</param>
        /// <param name="keepReferenceAlive"><see langword="true"/> if reference will keep target alive, <see langword="false"/> reference keep only a weak link to target.</param>
        /// <exception cref="ArgumentNullException">
        /// <paramref name="target"/> is <see langword="null"/>.
        /// </exception>
        public DelegateReference(Delegate target, Boolean keepReferenceAlive)
        {
            Guard.ArgumentIsNotNull(target, "target");

            // A strong reference keeps both the delegate and its target object alive for as long
            // as this reference exists.
            if (keepReferenceAlive)
            {
                // keep the delegate alive directly
                this.target = target;
            }
            else
            {
                // keep the delegate as a weak reference
                weakReference = new WeakReference(target.Target);
                // Only the target object is held weakly. The method and delegate type are kept so
                // the delegate can be rebuilt, because keeping the delegate itself would keep its
                // target alive. A lambda's closure object is often referenced only by the
                // delegate, so it can be collected soon after subscribing.
                method = target.Method;
                delegateType = target.GetType();
            }
        }
        #endregion

        #region Public Properties

        /// <summary>
        /// Gets the referenced delegate.
        /// </summary>
        /// <value>
        /// The <see cref="Delegate" /> pointed by the reference if it is alive, else <see langword="null"/>.
        /// </value>
        public Delegate Target
        {
            get
            {
                Delegate results;

                // if the direct reference to the delegate is really null, try to get the value from the delegate, which may have been collected by now
                if (target != null)
                {
                    results = target;
                }
                else
                {
                    // try to get the weak reference or null if the target has been collected by now
                    results = TryGetDelegate();
                }

                return results;
            }
        }
        #endregion

        #region Private Methods

        private Delegate TryGetDelegate()
        {
            Delegate results = null;

            // Static methods have no target object, so they are always rebuilt and never report as
            // collected.
            if (method != null && method.IsStatic)
                results = Delegate.CreateDelegate(delegateType, null, method);
            else if (weakReference != null && weakReference.Target != null)
                results = Delegate.CreateDelegate(delegateType, weakReference.Target, method);

            // This is null once the instance target has been collected, and subscriptions then
            // treat the action or filter as gone.
            return results;
        }
        #endregion
    }
}
