namespace Telvimex.LabCore.UI.Controls.CalloutService
{
  using System;
  using System.Runtime.CompilerServices;
  using System.Runtime.InteropServices;
  using System.Windows;
  using System.Windows.Interop;
  using System.Windows.Media;
  using System.Windows.Threading;

  /// <summary>
  ///  Implements a window that can be used as a Popup inculding taskbar support.
  /// </summary>
  /// <remarks>
  /// The <see cref="Popup"/> Control can be used on Windows 10 as well as on lower versions.
  /// </remarks>
  public class Popup : Window
  {
    #region fields

    private bool isOpen;
    private bool isRenderPending;

    #endregion

    #region Constructors

    /// <summary>Initializes a new instance of the <see cref="Popup"/> class.</summary>
    public Popup()
    {
      // AllowsTransparency requires WindowStyle None; WPF throws on Show if the two are combined
      // otherwise.
      this.AllowsTransparency = true;
      this.ShowInTaskbar = false; // Business requirement to hide the popups in taskbar.
      this.WindowStyle = WindowStyle.None;
      this.WindowStartupLocation = WindowStartupLocation.Manual;
      this.ResizeMode = ResizeMode.NoResize;
      this.Background = Brushes.Transparent;
      // The popup shows without taking activation, so the main window keeps keyboard focus.
      this.ShowActivated = false;
      // Native style changes need an HWND, which exists only from SourceInitialized on.
      this.SourceInitialized += this.WindowSourceInitialized;
    }

    #endregion

    #region Public methods

    /// <summary>Closes the popup window.</summary>
    public new async void Close()
    {
      /* Always need to wait until the WPF message loop is ready. */
      await this.Dispatcher.BeginInvoke(DispatcherPriority.Render, new System.Action(base.Close));
    }

    #endregion

    #region Public properties

    /// <summary>Gets or sets if the popup is visible --> if false it collapses the content.
    /// If true the popup should try to be visibile. </summary>
    public new bool IsOpen
    {
      get
      {
        // The getter reports actual visibility, which can lag the requested state until the
        // deferred render-priority action runs.
        return this.IsVisible;
      }

      set
      {
        // The request is stored first, so the deferred action applies the latest value even when
        // several sets come before one render pass.
        this.isOpen = value;
        this.UpdateVisibility();
      }
    }

    /// <summary>Gets or sets the child.</summary>
    public UIElement Child
    {
      get
      {
        return (UIElement)this.Content;
      }

      set
      {
        this.Content = value;
      }
    }

    #endregion

    #region Private methods

    /// <summary>
    /// Updates the visibility of the popup once the dispatcher reaches render priority.
    /// </summary>
    private async void UpdateVisibility()
    {
      // Several requests made before the render pass collapse into one queued action, which reads
      // isOpen when it runs.
      if (!this.isRenderPending)
      {
        this.isRenderPending = true;
        /* Always need to wait until the WPF message loop is ready. */
        await this.Dispatcher.BeginInvoke(DispatcherPriority.Render, new System.Action(this.ShowHideAction)); 
        // The flag is cleared only after the action has run, so a set that arrives after that
        // queues a fresh update.
        this.isRenderPending = false;
      }
    }

    /// <summary>
    /// Called when location is changed. Resets the location to (0,0) because it should be handled by the parent.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="args">The <see cref="EventArgs"/> instance containing the event data.</param>
    private void OnLocationChanged(object sender, EventArgs args)
    {
      /* Because the window is a direct child of the main-window position will stick to the main-window.
         Just reset the position to (0,0) because the location will be handled by the parent.*/
      if (this.Top != 0 || this.Left != 0)
      {
        this.Left = 0;
        this.Top = 0;
      }
    }

    /// <summary>
    /// Windows the source initialized. Implements Taskbar-Behavior...
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
    private void WindowSourceInitialized(object sender, EventArgs e)
    {
      var hwnd = new WindowInteropHelper(this);
      // On Windows 10 and later the popup is reparented into the main window; on earlier systems
      // it stays top-level with tool-window and no-activate styles.
      if (OperatingSystemVersion.IsWindows10OrHigher)
      {
        // This handler is attached only on the reparenting branch, where positions are
        // parent-relative.
        this.LocationChanged += this.OnLocationChanged;

        // A MainWindow must exist before the popup's HWND is created, or the interop helper has no
        // handle to use.
        var mainWindow = UIApplication.Current.MainWindow;

        /* Set as a child of the main-window. This is the only way implementing Z-order.*/
        var mainWindowHandle = new WindowInteropHelper(mainWindow);

        /* Get the current style of the windows*/
        var style = UnsafeNativeMethods.GetWindowLong(hwnd.Handle, UnsafeNativeMethods.GWL_STYLE);

        /* Add the CHILD and WS_CLIPSIBLINGS to the window*/
        UnsafeNativeMethods.SetWindowLong(hwnd.Handle, UnsafeNativeMethods.GWL_STYLE, style | UnsafeNativeMethods.WS_CLIPSIBLINGS | UnsafeNativeMethods.WS_CHILD);

        /* Add the main-window parent*/
        UnsafeNativeMethods.SetParent(hwnd.Handle, mainWindowHandle.Handle);
        // A maximized main window is placed on its screen's work area, so its Left and Top are
        // copied to line the popup up with it.
        if (mainWindow.WindowState == WindowState.Maximized)
        {
          /* If the window is maximized move the popup ontop of the window rect. */
          this.Left = mainWindow.Left;
          this.Top = mainWindow.Top;
        }
      }
      else
      {
        /* Get the current style of the window*/
        var style = UnsafeNativeMethods.GetWindowLong(hwnd.Handle, UnsafeNativeMethods.GWL_STYLE);

        /* Add the CHILD and WS_CLIPSIBLINGS to the window */
        UnsafeNativeMethods.SetWindowLong(hwnd.Handle, UnsafeNativeMethods.GWL_STYLE, style | UnsafeNativeMethods.WS_CLIPSIBLINGS | UnsafeNativeMethods.WS_CHILD);

        /* Set the window as a child window and do not take the focus when shown (no activate).*/
        var exstyle = UnsafeNativeMethods.GetWindowLong(hwnd.Handle, UnsafeNativeMethods.GWL_EXSTYLE);
        // WS_EX_TOOLWINDOW keeps the window out of the taskbar and Alt+Tab; WS_EX_NOACTIVATE keeps
        // a click from taking focus away from the main window.
        UnsafeNativeMethods.SetWindowLong(hwnd.Handle, UnsafeNativeMethods.GWL_EXSTYLE, exstyle | UnsafeNativeMethods.WS_EX_TOOLWINDOW | UnsafeNativeMethods.WS_EX_NOACTIVATE);
      }
    }

    /// <summary>
    ///  Toggles the visibility based on the current state of the isOpen flag.
    /// </summary>
    private void ShowHideAction()
    {
      // Show is skipped when the popup is already visible, so repeated opens don't re-show it;
      // Hide runs on every close request.
      if (this.isOpen && !this.IsVisible)
      {
        this.Show();
      }
      else if (!this.isOpen)
      {
        this.Hide();
      }
    }

    #endregion

    /// <summary>
    /// Provides methods that are marked as unsafe because they are used for interop with unmanaged code.
    /// <para />
    /// Refer to: http://msdn.microsoft.com/en-us/library/y0578zck(vs.80).aspx
    /// </summary>
    /// <remarks>
    /// [SuppressMessage("Microsoft.Interoperability", "CA1401:P/Invokes should not be visible", Justification = "This class provides non-public methods used to implement interop. The compiler warning doesn’t perform any effective role in controlling the use of this methods as P/Invoke used in this type are not covered by the partially trusted contract here."),
    /// System.Security.SuppressUnmanagedCodeSecurity()]  [SuppressMessage("Microsoft.Interoperability", "CA1404:CallGetLastErrorImmediatelyAfterPInvoke", Justification = "All the native method wrapper(s) declared in this type call the native method wrapper(s) cause '(int)0' error code. Such errors are considered non-exceptional on native MUI API.")] 
    /// </remarks>
    private static class UnsafeNativeMethods
    {
      /// <summary>
      /// WS_CHILD
      /// </summary>
      public const int WS_CHILD = 0x40000000;

      /// <summary>
      /// WS_CLIPSIBLINGS
      /// </summary>
      public const int WS_CLIPSIBLINGS = 0x4000000;

      /// <summary>
      /// WS_EX_TOOLWINDOW
      /// </summary>
      public const int WS_EX_TOOLWINDOW = 128;

      /// <summary>
      /// WS_EX_NOACTIVATE
      /// </summary>
      public const int WS_EX_NOACTIVATE = 0x8000000;

      /// <summary>
      /// GWL_EXSTYLE
      /// </summary>
      public const int GWL_EXSTYLE = -20;

      /// <summary>
      /// GWL_STYLE
      /// </summary>
      public const int GWL_STYLE = -16;

      /// <summary>
      /// The set window long native
      /// </summary>
      /// <param name="hwnd">The HWND.</param>
      /// <param name="index">The index.</param>
      /// <param name="newStyle">The new style.</param>
      /// <returns>System.Int32.</returns>
      [DllImport("user32.dll", CharSet = CharSet.Auto, SetLastError = true)]
      public static extern int SetWindowLong(IntPtr hwnd, int index, int newStyle);

      /// <summary>
      /// The set parent native
      /// </summary>
      /// <param name="hWndChild">The h WND child.</param>
      /// <param name="hWndNewParent">The h WND new parent.</param>
      /// <returns>IntPtr.</returns>
      [DllImport("user32.dll")]
      public static extern IntPtr SetParent(IntPtr hWndChild, IntPtr hWndNewParent);

      /// <summary>
      /// Get the window long native.
      /// </summary>
      /// <param name="hWnd">The h WND.</param>
      /// <param name="nIndex">Index of the n.</param>
      /// <returns>System.Int32.</returns>
      [DllImport("user32.dll", SetLastError = true)]
      public static extern int GetWindowLong(IntPtr hWnd, int nIndex);
    }
  }
}
