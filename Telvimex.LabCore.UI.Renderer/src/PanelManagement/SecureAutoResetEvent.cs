using System;
using System.Diagnostics.CodeAnalysis;
using System.Threading;

namespace Telvimex.LabCore.UI.Renderer.PanelManagement
{
    /// <summary>
    /// Lets one thread wait for another's signal, ending the wait with false instead of hanging
    /// once the event is disposed.
    /// </summary>
    [SuppressMessage("ReSharper", "LocalizableElement")]
    internal class SecureAutoResetEvent : IDisposable
    {
        //Holds the setting of the SyncEvent
        private readonly AutoResetEvent syncUIEvent = new AutoResetEvent(false);

        /// <summary>
        /// Wraps the WaitOne Method to prevent cross Thread problems because ignoring 
        /// a hanging UI thread after showing a modal Control.
        /// </summary>
        /// <returns>
        /// True, if WaitOne -Event was set regularily - 
        /// False, if <see cref="SecureAutoResetEvent"/> was disposed by ui thread closing.
        /// </returns> <remarks>If WaitOne stays a second, we liveness check, if Object is disposed anyway.</remarks>
        public bool SecureWaitOne()
        {
            try
            {
                //wait, until WaitOne got signaled
                while (!syncUIEvent.WaitOne(1000))
                {
                    //well, WaitOne hasnt catched signal in 1000ms, maybe ObjectDisposedException Alternative?
                }
                // Reached only when signalled; the event resets itself for the next waiter.
                return true;
            }
            catch (ObjectDisposedException)
            {
                //Exception catched, syncWait is gone (disposed) and  cant WaitOne anymore - good to go(we back at ui thread)
                return false;
            }
        }

        /// <summary>
        /// Wraps usage of AutoreSetEvent.Set to prevent cross Thread problems because ignoring 
        /// a hanging UI thread after showing a modal Control.
        /// </summary>
        /// <returns>
        /// True, if <see cref="System.Threading.AutoResetEvent.Set()"/> -Event was set regularily - 
        /// False, if <see cref="SecureAutoResetEvent" /> was disposed by ui thread closing.
        ///</returns>
        public bool SecureSetEvent()
        {
            try
            {
                // Setting after disposal throws; false tells the caller the event is already
                // disposed.
                syncUIEvent.Set();
                return true;
            }
            catch (ObjectDisposedException)
            {
                return false;
            }
        }

        /// <summary>
        /// Releases all disposable members of this instance.
        /// </summary>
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
        /// <see langword="false" /> to releases only unmanaged resources.
        /// </param>
        private void Dispose(bool disposing)
        {
            // Afterwards a pending wait returns false within about a second.
            if (disposing)
            {
                //dispose the sync event, which we wait on, when Form is closed
                syncUIEvent.Dispose();
            }
        }
    }
}
