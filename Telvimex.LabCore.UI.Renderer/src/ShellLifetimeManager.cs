namespace Telvimex.LabCore.UI.Renderer
{ 
    using System;
    using Microsoft.Practices.Unity;

    /// <summary>
    /// Unity lifetime manager for Mmvm shells. This lifetime manager should be used on a type for which
    /// a new instance should only be created if a shell instance does not yet exist and which
    /// will be dispose, if the Mmvm shell itself is disposed.
    /// In all other cases, like when using a light weight shell, the type will never be disposed as
    /// we can't ensure that all references to the instance are removed.
    /// </summary>
    public sealed class ShellLifetimeManager : LifetimeManager, IDisposable
    {
        /// <summary>
        /// Static, so every manager created in the process subscribes to one shared event that
        /// DisposeAll raises.
        /// </summary>
        private static EventHandler eventHandler;
        private object value;

        internal static void DisposeAll()
        {
            // Copying the delegate first means a manager unsubscribing concurrently cannot make
            // the null check and the call see different values.
            var handler = eventHandler;
            if (handler != null)
            {
                // Sender and arguments are null; subscribers ignore them.
                handler(null, null);
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ShellLifetimeManager"/> class.
        /// </summary>
        public ShellLifetimeManager()
        {
            // Each instance stays referenced by the static event until it is disposed, so
            // undisposed managers are never collected.
            eventHandler += this.Reset;
        }

        /// <summary>
        /// Creates an instance of this class.
        /// </summary>
        /// <returns>An instance of this class.</returns>
        public static LifetimeManager Create()
        {
            return new ShellLifetimeManager();
        }

        private void Reset(object sender, EventArgs e)
        {
            this.Reset();
        }

        private void Reset()
        {
            // Without a stored value there is nothing to dispose, so repeated resets are harmless.
            if (this.value == null)
            {
                return;
            }

            var disposable = this.value as IDisposable;
            if (disposable != null)
            {
                disposable.Dispose();
            }

            // Clearing the value makes the container build a new instance on the next resolve.
            this.value = null;
        }

        /// <summary>
        /// Returns a value that was stored in the lifetime manager by the <see cref="LifetimeManager.SetValue(System.Object)"/> method.
        /// </summary>
        /// <returns>An object that was stored in the lifetime manager, or null if no value was previously stored.</returns>
        public override object GetValue()
        {
            return this.value;
        }

        /// <summary>
        ///	Stores a value in the lifetime manager.
        /// </summary>
        /// <param name="newValue">Value to store.</param>
        public override void SetValue(object newValue)
        {
            this.value = newValue;
        }

        /// <summary>
        /// Removes the stored value from this lifetime manager.
        /// </summary>
        public override void RemoveValue()
        {
            // Only forgets the value; unlike Reset it does not dispose it.
            this.value = null;
        }

        /// <summary>
        /// Disposes references.
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
        }

        private void Dispose(bool disposing)
        {
            if (!disposing)
            {
                return;
            }

            this.Reset();
            // Unsubscribing removes the static reference so later DisposeAll calls no longer reach
            // this manager.
            eventHandler -= this.Reset;
        }
    }    
}
