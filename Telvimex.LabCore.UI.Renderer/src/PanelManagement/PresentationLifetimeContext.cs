using Telvimex.LabCore.UI.Navigation;
using Telvimex.LabCore.Collections;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

namespace Telvimex.LabCore.UI.Renderer.PanelManagement
{
    /// <summary>
    /// This class exhibits reference-counting semantics to automatically dispose <see cref="IPresentationData"/> instances
    /// when they are no longer needed. Whenever a new <see cref="PresentationLifetimeContext"/> instance is created, a
    /// reference is taken on the <see cref="IPresentationData"/> instance passed as argument to the constructor. The <see
    /// cref="IPresentationData"/> instance is marked for disposal using the <see cref="RequestDisposal"/> method. When the
    /// <see cref="PresentationLifetimeContext"/> instance used to take a reference on the <see cref="IPresentationData"/>
    /// instance is disposed, it releases the reference it holds and checks if anyone else is still holding a reference. If
    /// there is no other reference, it checks if the <see cref="IPresentationData"/> instance is currently marked for
    /// disposal. In this case, it proceeds with the actual disposal.
    /// </summary>
    [SuppressMessage("ReSharper", "LocalizableElement")]
    [SuppressMessage("ReSharper", "LocalizableElement")]
    public class PresentationLifetimeContext : IDisposable
    {
        #region Implementation

        /// <summary>
        /// The instance this context holds one counted reference on, from construction until its
        /// first Dispose.
        /// </summary>
        private readonly IPresentationData data;

        /// <summary>
        /// <para>
        /// Initializes a new instance of the <see cref="PresentationLifetimeContext"/> class.
        /// </para>
        /// <para>
        /// The constructor takes a reference to the <paramref name="data"/> argument.
        /// </para>
        /// </summary>
        /// <param name="data">The <see cref="IPresentationData"/> instance that should be managed by the current instance.</param>
        /// <exception cref="ArgumentNullException"><paramref name="data"/> is <see langword="null"/>.</exception>
        public PresentationLifetimeContext(IPresentationData data)
        {
            // Throws before any reference is counted, so a failed construction leaves the shared
            // counter unchanged.
            Guard.ArgumentIsNotNull(data, () => data);

            this.data = data;

            // Take a reference to the data.
            lock (SyncObj)
            {
                PresentationDataCounter.Add(this.data);
            }
        }

        /// <summary>
        /// Shared by all contexts and accessed only while holding SyncObj. The marked set only
        /// receives items the counter tracked at the moment of marking.
        /// </summary>
        private static readonly ObjectReferenceCounter<IPresentationData> PresentationDataCounter = new ObjectReferenceCounter<IPresentationData>();
        private static readonly HashSet<IPresentationData> MarkedInstances = new HashSet<IPresentationData>();
        private static readonly object SyncObj = new object();

        /// <summary>
        /// <para>
        /// Marks an <see cref="IPresentationData" /> instance for disposal.
        /// </para>
        /// <para>
        /// The actual disposal will be performed as soon as no <see cref="PresentationLifetimeContext" />
        /// instance is managing it anymore. If there are no <see cref="PresentationLifetimeContext" />
        /// instances managing the <see cref="IPresentationData" /> instance, it will be disposed immediately.
        /// </para>
        /// </summary>
        /// <param name="item">The <see cref="IPresentationData" /> instance that should be disposed.</param>
        /// <exception cref="ArgumentNullException"><paramref name="item" /> is <see langword="null" />.</exception>
        public static void RequestDisposal(IPresentationData item)
        {
            Guard.ArgumentIsNotNull(item, () => item);

            bool markedAsDisposable;
            lock (SyncObj)
            {
                // A tracked item is only marked here; the context whose Dispose clears the mark
                // performs the disposal.
                markedAsDisposable = PresentationDataCounter.IsTracked(item);
                if (markedAsDisposable)
                {
                    MarkedInstances.Add(item);
                }
            }

            // Disposal runs outside the lock, so the item's own Dispose code never executes while
            // SyncObj is held.
            if (!markedAsDisposable)
            {
                // If it was not managed by come instance of the class, we can dispose it here!
                DisposeItem(item);
            }
        }

        private static void DisposeItem(IPresentationData presentationData)
        {
            // Peers are disposed only on this branch, after the lifetime context; without one,
            // disposal goes through Invoke instead.
            var disposable = presentationData.LifetimeContext;
            if (disposable != null)
            {
                disposable.Dispose();
                presentationData.Peers?.OfType<IDisposable>().ForEach(o => o.Dispose());
            }
            else
            {
                presentationData.Invoke<IDisposable>(o => o.Dispose());
            }
        }

        /// <summary>
        /// Releases all disposable members of this instance.
        /// </summary>
        /// <remarks>If it was the last reference to the <see cref="IPresentationData"/> and the <see cref="IPresentationData"/> was
        /// marked for disposal in the meantime, <see cref="IPresentationData"/> and its peers will be disposed.</remarks>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Releases unmanaged resources and optionally releases managed resources.
        /// </summary>
        /// <param name="disposing">
        /// <see langword="true" /> to release both managed and unmanaged resources;
        /// <see langword="false" /> to release only unmanaged resources.
        /// </param>
        /// <remarks>If it was the last reference to the <see cref="IPresentationData" /> and the <see cref="IPresentationData" />
        /// was marked for disposal in the meantime, <see cref="IPresentationData" /> and its peers will be disposed.</remarks>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The flag makes repeated Dispose calls release this context's reference only
                // once.
                if (!disposed)
                {
                    bool isLastReference;
                    lock (SyncObj)
                    {
                        // Operand order matters: the mark is cleared only when the counter's
                        // Remove returns true, so until then the item stays marked for a later
                        // context. Swapping them would drop the mark early.
                        isLastReference = PresentationDataCounter.Remove(data) && MarkedInstances.Remove(data);
                    }

                    if (isLastReference)
                    {
                        // Called outside the lock, as in RequestDisposal.
                        DisposeItem(data);
                    }
                }

                disposed = true;
            }
        }

        private bool disposed;

        #endregion
    }
}
