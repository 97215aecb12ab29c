using System;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace Telvimex.LC120.ControlKit
{
    /// <summary>
    /// Panel that defers size changes on 64-bit systems
    /// </summary>
    public class LcPanel : PanelControl
    {
        #region Private members

        /// <summary>
        /// Stays false until the window handle exists, because BeginInvoke needs a handle to post
        /// to.
        /// </summary>
        private bool controlCreated;

        #endregion

        #region Protected overrided methods

        /// <summary>
        /// Catch event when control's handle is created.
        /// </summary>
        /// <param name="e">Event data</param>
        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            controlCreated = true;
        }

        /// <summary>
        /// Catch event when size is changed.
        /// </summary>
        /// <param name="e">Event data</param>
        protected override void OnSizeChanged(EventArgs e)
        {
                // Before the handle exists, or on a 32-bit system, the size change is handled at
                // once.
                if (controlCreated && Environment.Is64BitOperatingSystem)
                    {
                        // The base handler runs later on the UI thread, after the current message
                        // has finished.
                        MethodInvoker Invoker = delegate
                                                {
                                                    base.OnSizeChanged(e);
                                                };
                        // The deferred call captures this event's args, so each resize posts its
                        // own call and several may queue up.
                        BeginInvoke(Invoker);
                    }
                    else
                    {
                        base.OnSizeChanged(e);
                    }
        }
        #endregion
    }
}
