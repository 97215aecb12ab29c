using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.Serialization;

namespace Telvimex.LabCore.Filter
{
    /// <summary>
    /// Represents a collection of <see cref="GroupField" />s.
    /// </summary>
    [CollectionDataContract(Name = "GroupCollection")]
    public class GroupCollection : Collection<GroupField>
    {
        public GroupCollection()
        {
        }

        public GroupCollection(IEnumerable<GroupField> collection)
            : base(collection.ToList())
        {
        }
    }

    /// <summary>
    /// Represents a field grouped by, ascending or descending.
    /// </summary>
    [DataContract]
    public class GroupField
    {
        public GroupField(FieldMetadata fieldMetadata, bool ascending)
        {
            FieldMetadata = fieldMetadata;
            Ascending = ascending;
        }

        [DataMember(Name = "FieldMetadata", IsRequired = true)]
        public FieldMetadata FieldMetadata { get; set; }

        [DataMember(Name = "Ascending", IsRequired = true)]
        public bool Ascending { get; set; }
    }

    /// <summary>
    /// The fields a view offers for filtering, sorting and grouping.
    /// </summary>
    [DataContract(Namespace = Contracts.Namespace, Name = "FilterMetadata")]
    public class FilterMetadata
    {
        public FilterMetadata()
        {
            FieldMetadata = new ObservableCollection<FieldMetadata>();
        }

        [DataMember(Name = "FieldMetadata")]
        public ObservableCollection<FieldMetadata> FieldMetadata { get; set; }
    }

    /// <summary>
    /// A value offered for a field, with the text shown for it.
    /// </summary>
    [DataContract(Namespace = Contracts.Namespace, Name = "DefaultValue")]
    public class DefaultValue
    {
        public DefaultValue(object value, string displayText)
        {
            Value = value;
            DisplayText = displayText;
        }

        [DataMember(Name = "Value")]
        public object Value { get; set; }

        [DataMember(Name = "DisplayText")]
        public string DisplayText { get; set; }
    }

    /// <summary>
    /// Represents a collection of <see cref="DefaultValue" />s.
    /// </summary>
    [CollectionDataContract(Name = "DefaultValueCollection")]
    public class DefaultValueCollection : Collection<DefaultValue>
    {
    }
}
