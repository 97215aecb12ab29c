using System;
using System.Windows.Forms;

using Telvimex.DMCore.CUI;

namespace Telvimex.LC120.ControlKit
{
    /// <summary>
    /// Group panel that defers size changes on 64-bit systems
    /// </summary>
    public class LcGroupPanel : GroupPanel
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
			// Only with a handle on a 64-bit system is the base handler deferred; otherwise it
			// runs at once.
			if (controlCreated && Environment.Is64BitOperatingSystem)
				{
					MethodInvoker Invoker = delegate
												{
													base.OnSizeChanged(e);
												};
					// Posts the base handler to the UI thread's message queue instead of running
					// it inside the current resize.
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
