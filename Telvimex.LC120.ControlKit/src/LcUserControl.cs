/*
 * Base user control that, once its handle exists on a 64-bit OS, posts size-changed handling to
 * the message queue with BeginInvoke instead of running it at once.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace Telvimex.LC120.ControlKit
{
    /// <summary>
    /// Category: Base User Controls
    /// </summary>
    public class LcUserControl : XtraUserControl
    {
        /// <summary>
        /// BeginInvoke needs a window handle, so until this is set the handling runs directly.
        /// </summary>
        private bool controlCreated;

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);

            controlCreated = true;
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            if (controlCreated && Environment.Is64BitOperatingSystem)
            {
                // The base handler runs later on the UI thread, after the current message
                // finishes, using the captured e.
                BeginInvoke(new MethodInvoker(() => base.OnSizeChanged(e)));
            }
            else
            {
                base.OnSizeChanged(e);
            }
        }
    }
}
