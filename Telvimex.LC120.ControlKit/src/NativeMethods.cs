/*
 * Declares the user32 SendMessage import that Hourglass uses to message the active form.
 */
using System;
using System.Runtime.InteropServices;

namespace Telvimex.LC120.ControlKit
{
  class NativeMethods
  {
    [DllImport("user32.dll", SetLastError = false)]
    public static extern IntPtr SendMessage(IntPtr hWnd, int msg, IntPtr wp, IntPtr lp);
  }
}
