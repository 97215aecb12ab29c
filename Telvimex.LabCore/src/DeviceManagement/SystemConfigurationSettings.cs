using System;
using System.Collections.ObjectModel;
using System.Runtime.Serialization;

using Telvimex.LabCore.Settings;

namespace Telvimex.LabCore.DeviceManagement
{
    /// <summary>
    /// Settings for configuring the system.
    /// </summary>
    [DataContract]
    [SettingsTypeName("Telvimex.LabCore.DeviceManagement.SystemConfigurationSettings")]
    public class SystemConfigurationSettings
    {
        /// <summary>
        /// Array of instrument configurations to load.
        /// </summary>
        [DataMember(Name = "InstrumentConfigurations")]
        public Collection<String> InstrumentConfigurations
        {
            // This is null unless it is set or deserialized. The DataMember name fixes the
            // serialized key even if the property is renamed.
            get;
            set;
        }
    }
}
