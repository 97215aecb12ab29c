using System.Configuration;

namespace Telvimex.LabCore.UI.Shell
{
    /// <summary>
    /// Settings of the shell, read from the section "shell" of the application configuration
    /// (e.g. <c>&lt;shell hideNavigationBar="true" /&gt;</c>); every setting is off by default.
    /// </summary>
    public class ShellConfiguration : ConfigurationSection
    {
        public const string SectionName = "shell";

        /// <summary>Whether the work area tabs are hidden while the shell is locked.</summary>
        [ConfigurationProperty("hideWorkAreaTabsWhenShellLocked", DefaultValue = false)]
        public bool HideWorkAreaTabsWhenShellLocked
        {
            get { return (bool)this["hideWorkAreaTabsWhenShellLocked"]; }
            set { this["hideWorkAreaTabsWhenShellLocked"] = value; }
        }

        /// <summary>Whether the navigation bar is hidden.</summary>
        [ConfigurationProperty("hideNavigationBar", DefaultValue = false)]
        public bool HideNavigationBar
        {
            get { return (bool)this["hideNavigationBar"]; }
            set { this["hideNavigationBar"] = value; }
        }

        /// <summary>Whether the shell locks when the user session is locked.</summary>
        [ConfigurationProperty("autoLockShellWhenUserSessionLocked", DefaultValue = false)]
        public bool AutoLockShellWhenUserSessionLocked
        {
            get { return (bool)this["autoLockShellWhenUserSessionLocked"]; }
            set { this["autoLockShellWhenUserSessionLocked"] = value; }
        }

        /// <summary>Whether the shell locks when no user is logged on.</summary>
        [ConfigurationProperty("autoLockShellWhenUserLoggedOff", DefaultValue = false)]
        public bool AutoLockShellWhenUserLoggedOff
        {
            get { return (bool)this["autoLockShellWhenUserLoggedOff"]; }
            set { this["autoLockShellWhenUserLoggedOff"] = value; }
        }
    }
}
