namespace Telvimex.LabCore.Threading
{
    using System.Collections.Generic;
    using System.Threading;

    /// <summary>
    /// Runs queued work items on the thread pool one at a time, in the order they were queued.
    /// </summary>
    public class SerializedThreadPool
    {
        private readonly Queue<KeyValuePair<WaitCallback, object>> workItems = new Queue<KeyValuePair<WaitCallback, object>>();
        private readonly object padlock = new object();
        private bool running;

        public void QueueUserWorkItem(WaitCallback callback)
        {
            QueueUserWorkItem(callback, null);
        }

        public void QueueUserWorkItem(WaitCallback callback, object state)
        {
            Guard.ArgumentIsNotNull(callback, "callback");

            lock (padlock)
            {
                workItems.Enqueue(new KeyValuePair<WaitCallback, object>(callback, state));
                if (running)
                {
                    return;
                }

                running = true;
            }

            ThreadPool.QueueUserWorkItem(RunWorkItems);
        }

        private void RunWorkItems(object ignored)
        {
            while (true)
            {
                KeyValuePair<WaitCallback, object> workItem;
                lock (padlock)
                {
                    if (workItems.Count == 0)
                    {
                        running = false;
                        return;
                    }

                    workItem = workItems.Dequeue();
                }

                try
                {
                    workItem.Key(workItem.Value);
                }
                catch
                {
                    // The next item runs on a new pool thread; the failed one's exception goes on.
                    ThreadPool.QueueUserWorkItem(RunWorkItems);
                    throw;
                }
            }
        }
    }
}
