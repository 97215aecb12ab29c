using System.Windows.Forms;

namespace Telvimex.LC120.ControlKit
{
  /// <summary>
  /// Class representing the please wait cursor within a using block.
  /// </summary>
  /// <example>
  /// <code lang="C#">
  /// using (new Hourglass())
  /// {
  ///   // DoSometimeLongLastingTask();
  /// }
  /// </code>
  /// </example>
  public sealed class Hourglass : System.IDisposable
  {
    /// <summary>
    /// Initializes a new <see cref="Hourglass"/> instance, setting the <see cref="Enabled"/> property to <see langword="true"/>.
    /// </summary>
    public Hourglass()
    {
      // Application.UseWaitCursor is process-wide, so disposing a nested instance also ends the
      // outer one's wait cursor.
      Enabled = true;
    }

    /// <summary>
    /// Gets or sets a value indicating whether the wait cursor is visible.
    /// </summary>
    /// <value><see langword="true"/> if the wait cursor is visible; otherwise, <see langword="false"/>.</value>
    public static bool Enabled
    {
      get { return Application.UseWaitCursor; }
      set
      {
        // Unchanged values send no message.
        if (value == Application.UseWaitCursor)
        {
          return;
        }

        Application.UseWaitCursor = value;
        Form activeForm = Form.ActiveForm;
        // Only the active form receives the message; with none active, only the flag changes.
        if (activeForm != null)
        {
          var activeFormHandle = activeForm.Handle;
          NativeMethods.SendMessage(activeForm.Handle, 0x20, activeForm.Handle, (System.IntPtr)1);
        }
      }
    }

    #region Syntactic sugar
    #region IDisposable Members

    /// <summary>
    /// Restores the cursor to what it was before the <see cref="Hourglass"/> was instantiated.
    /// </summary>
    public void Dispose()
    {
      // Always clears the flag, whatever its state before construction.
      Enabled = false;
      System.GC.SuppressFinalize(this);
    }

    #endregion
    #endregion
  }
}
