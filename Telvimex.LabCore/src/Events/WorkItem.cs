/*
 * Holds a delegate and its argument for later execution. TraceableWorkItem adds a wait handle that
 * is signalled once the item has run or been aborted, so another thread can wait for it.
 */
using System;
using System.Threading;

namespace Telvimex.LabCore.Events
{
    internal class WorkItem
    {
        private Delegate method;
        private object argument;

        public WorkItem(Delegate method, object argument)
        {
            this.method = method;
            this.argument = argument;
        }

        public virtual void Execute()
        {
            // A null argument is dropped only for parameterless delegates: an Action runs with no
            // arguments, while an Action<string> given null is called with null.
            if (this.argument == null && this.method.Method.GetParameters().Length == 0)
            {
                this.method.DynamicInvoke();
            }
            else
            {
                this.method.DynamicInvoke(this.argument);
            }
        }

        public virtual void Abort()
        {
        }
    }

    internal sealed class TraceableWorkItem : WorkItem, IDisposable
    {
        private ManualResetEvent waitHandle;

        public TraceableWorkItem(Delegate method, object argument)
            : base(method, argument)
        {
            this.waitHandle = new ManualResetEvent(false);
        }

        public WaitHandle WaitHandle
        {
            get { return this.waitHandle; }
        }

        public override void Execute()
        {
            try
            {
                base.Execute();
            }
            finally
            {
                // The handle is set in finally so that waiters are released even when the delegate
                // throws.
                this.waitHandle.Set();
            }
        }

        public override void Abort()
        {
            // Aborting signals as well, so a waiter on an item that never ran does not block
            // forever.
            this.waitHandle.Set();
        }

        public void Dispose()
        {
            this.waitHandle.Close();
        }
    }
}
