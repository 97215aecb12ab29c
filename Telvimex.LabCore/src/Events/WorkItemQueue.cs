/*
 * Thread-safe FIFO of work items whose wait handle stays signalled while items are pending, so a
 * consumer can wait on it and then call Dequeue. After Dispose, Enqueue and Dequeue throw, and any
 * items still queued are aborted.
 */
using System;
using System.Collections.Generic;
using System.Threading;

namespace Telvimex.LabCore.Events
{
    internal sealed class WorkItemQueue : IDisposable
    {
        private Queue<WorkItem> queue;
        private ManualResetEvent waitHandle;
        /// <summary>
        /// This field is volatile so Dispose can check it without taking the lock; it is only set
        /// under the lock.
        /// </summary>
        private volatile bool disposed;

        public WorkItemQueue()
        {
            this.queue = new Queue<WorkItem>();
            this.waitHandle = new ManualResetEvent(false);
        }

        public ManualResetEvent WaitHandle
        {
            get { return this.waitHandle; }
        }

        public void Enqueue(WorkItem workItem)
        {
            Guard.ArgumentIsNotNull(workItem, "workItem");

            lock (this.queue)
            {
                if (disposed)
                {
                    throw new ObjectDisposedException(this.GetType().FullName);
                }

                this.queue.Enqueue(workItem);
                // Setting the handle inside the lock keeps it in step with the queue count.
                this.waitHandle.Set();
            }
        }

        public WorkItem Dequeue()
        {
            lock (this.queue)
            {
                if (disposed)
                {
                    throw new ObjectDisposedException(this.GetType().FullName);
                }

                // Queue.Dequeue throws InvalidOperationException when the queue is empty; the
                // handle shows whether items exist.
                var workItem = this.queue.Dequeue();

                if (this.queue.Count <= 0)
                {
                    // The handle is reset once the last item is taken, so waiting on it blocks
                    // until the next Enqueue.
                    this.waitHandle.Reset();
                }

                return workItem;
            }
        }

        public void Dispose()
        {
            if (!this.disposed)
            {
                lock (this.queue)
                {
                    this.disposed = true;
                    this.waitHandle.Close();

                    while (queue.Count > 0)
                    {
                        var workItem = this.queue.Dequeue();

                        // Aborting lets threads waiting on a TraceableWorkItem handle return even
                        // though the item never ran.
                        workItem.Abort();
                    }
                }
            }
        }
    }
}
