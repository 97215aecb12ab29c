/*
 * Starts an operation that follows the Begin/End asynchronous pattern and returns a wrapper around
 * its IAsyncResult, built by the supplied creator. The caller's callback receives that wrapper,
 * not the inner result. Completion on another thread is reported through an inner callback;
 * synchronous completion is reported by this method itself after the wrapper has been built.
 */
using System;

namespace Telvimex.LabCore
{
    /// <summary>
    /// Provides methods to execute asynchronous wrapped operations.
    /// </summary>
    public static class WrappedAsyncOperation
    {
        /// <summary>
        /// Executes the <see cref="System.IAsyncResult.AsyncState"/> asynchronously.
        /// </summary>
        /// <param name="callback">The callback.</param>
        /// <param name="beginOperation">The begin execution.</param>
        /// <param name="wrappingResultCreator">The wrapping result creator.</param>
        /// <returns>The asynchronous result.</returns>
        public static IAsyncResult BeginAsyncOperation<TWrappingAsyncResult>(AsyncCallback callback, Func<AsyncCallback, IAsyncResult> beginOperation, Func<IAsyncResult, TWrappingAsyncResult> wrappingResultCreator)
            where TWrappingAsyncResult : class, IAsyncResult
        {
            Guard.ArgumentIsNotNull(beginOperation, "beginOperation");
            Guard.ArgumentIsNotNull(wrappingResultCreator, "wrappingResultCreator");

            var wrappingAsyncResult = default(TWrappingAsyncResult);

            if (callback != null)
            {
                var padlock = new object();
                AsyncCallback privateCallback = ar =>
                                                    {
                                                        // Synchronous completions are skipped here, and the
                                                        // check below reports them once the wrapper exists.
                                                        if (!ar.CompletedSynchronously)
                                                        {
                                                            // This empty lock waits until the starting thread
                                                            // leaves its lock, so wrappingAsyncResult is
                                                            // assigned before the callback reads it.
                                                            lock (padlock)
                                                            {
                                                            }
                                                            callback(wrappingAsyncResult);
                                                        }
                                                    };

                // The lock is held across both the start and the wrapping, so an early callback on
                // another thread blocks until the wrapper exists.
                lock (padlock)
                {
                    var asyncResult = beginOperation(privateCallback);
                    wrappingAsyncResult = wrappingResultCreator(asyncResult);
                }
                if (wrappingAsyncResult.CompletedSynchronously)
                {
                    callback(wrappingAsyncResult);
                }
            }
            else
            {
                // Without a callback no ordering is needed, and completion is observed through the
                // returned wrapper.
                var asyncResult = beginOperation(null);
                wrappingAsyncResult = wrappingResultCreator(asyncResult);
            }

            return wrappingAsyncResult;
        }
    }
}
