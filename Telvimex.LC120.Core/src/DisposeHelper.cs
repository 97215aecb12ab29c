namespace Telvimex.LC120.Core
{
    using System;

    /// <summary>
    /// Helper class for safe disposal of disposable objects.
    /// </summary>
    public static class DisposeHelper
    {
        /// <summary>
        /// Safely performs action that creates new <see cref="System.IDisposable"/> object.
        /// Newly create object is disposed regardless of any exceptions thrown.
        /// </summary>
        /// <param name="action">The action.</param>
        /// <typeparam name="T">The type of <see cref="System.IDisposable"/> object to deal with.</typeparam>
        /// <exception cref="System.ArgumentNullException"><paramref name="action"/> argument is <c>null</c>.</exception>
        public static void SafePerformAction<T>(ResultAction<T> action) where T : class, IDisposable
        {
            if (action == null)
            {
                throw new ArgumentNullException("action");
            }

            T disposable = default(T);

            try
            {
                // If the action returns normally, the caller keeps ownership of the object. Only
                // an object assigned before an exception is thrown gets disposed.
                action(out disposable);
                disposable = null;
            }
            finally
            {
                if (disposable != null)
                {
                    disposable.Dispose();
                }
            }
        }
    }
}
