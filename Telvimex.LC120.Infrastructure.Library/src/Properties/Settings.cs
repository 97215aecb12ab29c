/*
 * Typed access to the infrastructure settings through ApplicationSettingsBase. Each property reads
 * or writes the base class's string indexer, so the key must match the property name and the cast
 * must match the property's type. One shared instance serves every caller, and user-scoped values
 * set here are kept only once the base class's Save runs.
 */
namespace Telvimex.LC120.Infrastructure.Library.Properties
{
    using System.Collections.Specialized;
    using System.Configuration;

    /// <summary>
    /// Settings of the infrastructure services: the user's creator e-mail and recent files (user
    /// scope, kept in the user's configuration file), the files and limits the services read
    /// (application scope, in the program's App.config).
    /// </summary>
    internal sealed class Settings : ApplicationSettingsBase
    {
        /// <summary>
        /// Synchronized makes the indexer calls thread-safe, so this one instance can be shared
        /// across threads.
        /// </summary>
        private static readonly Settings defaultInstance = (Settings)Synchronized(new Settings());

        public static Settings Default
        {
            get { return defaultInstance; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string CreatorEmail
        {
            get { return (string)this["CreatorEmail"]; }
            set { this["CreatorEmail"] = value; }
        }

        /// <summary>
        /// With no default value, this can be null until a collection is assigned.
        /// </summary>
        [UserScopedSetting]
        public StringCollection RecentlyOpenedFiles
        {
            get { return (StringCollection)this["RecentlyOpenedFiles"]; }
            set { this["RecentlyOpenedFiles"] = value; }
        }

        /// <summary>
        /// Application-scoped settings are read-only here; with no configured value, the default
        /// string "10" is converted to int.
        /// </summary>
        [ApplicationScopedSetting]
        [DefaultSettingValue("10")]
        public int RecentlyOpenedFilesMaxCount
        {
            get { return (int)this["RecentlyOpenedFilesMaxCount"]; }
        }

        [ApplicationScopedSetting]
        [DefaultSettingValue("Configuration/ConstraintsConfiguration.xml")]
        public string ConstraintsConfigurationFile
        {
            get { return (string)this["ConstraintsConfigurationFile"]; }
        }

        /// <summary>
        /// The defaults of 8 rows and 12 columns give 8 × 12 = 96 positions per plate.
        /// </summary>
        [ApplicationScopedSetting]
        [DefaultSettingValue("8")]
        public int PlateRows
        {
            get { return (int)this["PlateRows"]; }
        }

        [ApplicationScopedSetting]
        [DefaultSettingValue("12")]
        public int PlateColumns
        {
            get { return (int)this["PlateColumns"]; }
        }

        [ApplicationScopedSetting]
        [DefaultSettingValue("LC120")]
        public string Publisher
        {
            get { return (string)this["Publisher"]; }
        }
    }
}
