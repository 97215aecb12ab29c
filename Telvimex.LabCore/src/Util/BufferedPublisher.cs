namespace Telvimex.LabCore.Util
{
    using System;
    using System.Collections.Generic;

    using Telvimex.LabCore.Collections;

    /// <summary>
    /// A very simple buffered publisher.  Every tick is sends a notification of all the items that were deposited
    /// since the last tick.  No attempt is made to be fancy.  If there are no items then no notification is sent.
    /// </summary>
    /// <typeparam name="T">Type of items being published.</typeparam>
    public class BufferedPublisher<T> : IBufferedPublisher<T>
    {
        private readonly ITimer timer;

        private readonly object lockObject = new object();

        private List<T> currentBuffer = new List<T>();

        public BufferedPublisher(ITimer timer)
        {
            Guard.ArgumentIsNotNull(timer, "timer");

            this.timer = timer;
            this.timer.OnTick += DoPublish;
            
            this.timer.Start();
        }

        public event EventHandler<CollectionEventArgs<T>> Publish;

        public void Aggregate(T item)
        {
            Guard.ArgumentIsNotNull(item, "item");

            lock (lockObject)
            {
                currentBuffer.Add(item);
            }
        }

        /// <summary>
        /// Overlapping ticks may run this at once; the lock puts each item in exactly one batch.
        /// </summary>
        private void DoPublish(object sender, EventArgs eventArgs)
        {
            IEnumerable<T> items = null;

            EventHandler<CollectionEventArgs<T>> handler;

            lock (lockObject)
            {
                if (currentBuffer.Count > 0)
                {
                    // Swap in a new list rather than clearing, so later Aggregate calls never
                    // change the batch handed out.
                    items = currentBuffer;
                    currentBuffer = new List<T>();
                }
            }

            // Listeners run outside the lock so a slow one never blocks Aggregate. With no
            // subscribers, the taken items are dropped.
            handler = Publish;

            if (items != null && handler != null)
            {
                handler(this, new CollectionEventArgs<T>(items));
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            // The injected timer is owned here and disposed with the publisher.
            if (disposing && timer != null)
            {
                timer.Dispose();
            }
        }
    }
}
