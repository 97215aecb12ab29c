namespace Telvimex.LabCore.UI.Renderer.Kiosk
{
    #region Using Directives

    using System;

    #endregion

    /// <summary>
    /// This class contains helper methods to communicate with the session kernel object that is controlled by Windows.
    /// </summary>
    internal sealed class InteractiveUserSessionHelper : IInteractiveUserSessionHelper
    {
        /// <summary>
        /// This access right alone is enough for SetEvent to signal the opened event.
        /// </summary>
        private const uint EventModifyState = 0x0002U;
        private const string ShellDesktopSwitchEventName = "ShellDesktopSwitchEvent";
        private const string LegacyShellDesktopSwitchEventName = "msgina: ShellReadyEvent";

        private static IInteractiveUserSessionHelper instance;

        /// <summary>
        /// Notifies the Windows operating system that the monitored application has started.
        /// </summary>
        public void NotifyShellStartup()
        {
            // A zero handle means the named event could not be opened, and the notice is then
            // skipped without error.
            var eventHandle = TryCreateEvent();

            if (eventHandle != IntPtr.Zero)
            {
                OperatingSystemNativeMethods.SetEvent(eventHandle);
                OperatingSystemNativeMethods.CloseHandle(eventHandle);
            }
        }

        private static IntPtr TryCreateEvent()
        {
            IntPtr eventHandle;
            var windowsVersion = Environment.OSVersion;

            // Major version 6 and later use the newer event name. Anything else falls back to the
            // legacy name.
            if (windowsVersion.Platform == PlatformID.Win32NT && windowsVersion.Version.Major >= 6)
            {
                eventHandle = OperatingSystemNativeMethods.OpenEvent(EventModifyState, false, ShellDesktopSwitchEventName);
            }
            else
            { // Windows XP
                eventHandle = OperatingSystemNativeMethods.OpenEvent(EventModifyState, false, LegacyShellDesktopSwitchEventName);
            }

            return eventHandle;
        }

        /// <summary>
        /// Notifies the Windows operating system to start the shutdown process.
        /// </summary>
        public void NotifyShellShutdown()
        {
            // Flags of zero ask Windows to log off the current session rather than shut down or
            // restart.
            OperatingSystemNativeMethods.ExitWindowsEx(0, 0);
        }

        public static IInteractiveUserSessionHelper Instance
        {
            get
            {
                // Created on first read unless SetInstance supplied one. Setting null brings back
                // a new default on the next read.
                return instance ?? (instance = new InteractiveUserSessionHelper());
            }
        }

        /// <summary>
        /// Sets the <paramref name="newInstance"/> as the instance of <see cref="IInteractiveUserSessionHelper"/> to be used.
        /// </summary>
        /// <param name="newInstance">The new instance to be used for calling methods in the Windows operating system.</param>
        internal static void SetInstance(IInteractiveUserSessionHelper newInstance)
        {
            instance = newInstance;
        }
    }
}
