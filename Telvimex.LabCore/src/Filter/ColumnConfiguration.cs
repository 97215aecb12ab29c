using System.ComponentModel;
using System.Runtime.Serialization;
using Telvimex.LabCore.Filter;
using Telvimex.LabCore.Settings;

namespace Telvimex.LabCore.Filter
{
    /// <summary>
    /// Contains column configuration information.
    /// </summary>
    [DataContract]
    [SettingsTypeName("Telvimex.LabCore.Filter.ColumnConfiguration")]
    public class ColumnConfiguration
    {
        /// <summary>
        /// Gets or sets the <see cref="ConfigColumnDefinitionCollection"/>.
        /// </summary>
        /// <value>
        /// The Column definition collection.
        /// </value>
        [DataMember(Name = "ColumnDefinitionCollection")]
        public ConfigColumnDefinitionCollection ConfigColumnDefinitionCollection { get; set; }

        /// <summary>
        /// Gets or sets the <see cref="SortDescription" />.
        /// </summary>
        /// <value>
        /// The sort description.
        /// </value>
        [DataMember(Name = "SortDescription")]
        public SortDescription SortDescription { get; set; }
    }
}
