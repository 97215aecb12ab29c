using System.Runtime.Serialization;
using Telvimex.LabCore.Settings;

namespace Telvimex.LabCore.Filter
{
    /// <summary>
    /// Associates search parameters to a filter instance.
    /// </summary>
    [DataContract]
    [SettingsTypeName("Telvimex.LabCore.Filter.StoredFilterCriteria")]
    public class StoredFilterCriteria
    {
        /// <summary>
        /// Creates a new instance of the <see cref="StoredFilterCriteria"/> class.
        /// </summary>
        /// <param name="operation">The filter condition to use.</param>
        /// <param name="sortCollection">The sort collection to use.</param>
        /// <param name="groupCollection">The group collection to use.</param>
        /// <param name="columnDefinitionCollection">The column definition collection to use.</param>
        public StoredFilterCriteria(Operation operation, SortCollection sortCollection, GroupCollection groupCollection, ConfigColumnDefinitionCollection columnDefinitionCollection, FilterViewType filterViewType)
        {
            // Arguments are stored as given, null included. DataContractSerializer does not run
            // this constructor, so stored criteria that are read back hold only what was
            // serialized.
            Operation = operation;
            SortCollection = sortCollection;
            GroupCollection = groupCollection;
            // The stored member name is ColumnDefinitionCollection, not the property name. Stored
            // data depends on that Name, so it has to stay even if the property is renamed.
            ConfigColumnDefinitionCollection = columnDefinitionCollection;
            FilterViewType = filterViewType;
        }

        /// <summary>
        /// Gets or sets the filter condition for the filter configuration.
        /// </summary>
        [DataMember(Name = "Operation")]
        public Operation Operation { get; set; }

        /// <summary>
        /// Gets or sets the sort collection for the filter configuration.
        /// </summary>
        [DataMember(Name = "SortCollection")]
        public SortCollection SortCollection { get; set; }

        /// <summary>
        /// Gets or sets the group collection for the filter configuration.
        /// </summary>
        [DataMember(Name = "GroupCollection")]
        public GroupCollection GroupCollection { get; set; }

        /// <summary>
        /// Gets or sets the column definition collection for the filter configuration.
        /// </summary>
        [DataMember(Name = "ColumnDefinitionCollection")]
        public ConfigColumnDefinitionCollection ConfigColumnDefinitionCollection { get; set; }

        /// <summary>
        /// FilterViewType
        /// </summary>
        [DataMember(Name = "FilterViewType")]
        public FilterViewType FilterViewType { get; set; }
    }
}
