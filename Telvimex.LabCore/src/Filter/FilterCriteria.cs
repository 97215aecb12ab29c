/*
 * Carries a query's filter operation, sort settings, group settings and free-text search value as
 * a serializable data contract. Every constructor leaves the sort and group collections non-null,
 * while the operation may stay null.
 */
using System.Runtime.Serialization;

namespace Telvimex.LabCore.Filter
{
    #region FilterCriteria

    [DataContract(Namespace = "http://schemas.vendor.example/labcore", Name = "FilterCriteria")]
    public class FilterCriteria
    {
        /// <summary>
        /// Builds empty criteria with no operation. DataContractSerializer runs no constructor when
        /// it deserializes, so these defaults hold only for instances created in code.
        /// </summary>
        public FilterCriteria()
        {
            Operation = null;
            SortCollection = new SortCollection();
            GroupCollection = new GroupCollection();
        }

        public FilterCriteria(Operation operation)
            : this(operation, new SortCollection(), new GroupCollection())
        {
        }

        public FilterCriteria(Operation operation, SortCollection sortCollection)
            : this(operation, sortCollection, new GroupCollection())
        {
        }

        public FilterCriteria(Operation operation, GroupCollection groupCollection)
            : this(operation, new SortCollection(), groupCollection)
        {
        }

        /// <summary>
        /// The other overloads chain here, passing empty collections for omitted arguments. Only
        /// this constructor checks for null; the property setters accept any value.
        /// </summary>
        public FilterCriteria(Operation operation, SortCollection sortCollection, GroupCollection groupCollection)
        {
            Guard.ArgumentIsNotNull(sortCollection, "sortCollection");
            Guard.ArgumentIsNotNull(groupCollection, "groupCollection");
            Operation = operation;
            SortCollection = sortCollection;
            GroupCollection = groupCollection;
        }

        [DataMember(Name = "Operation")]
        public Operation Operation { get; set; }

        [DataMember(Name = "SortCollection")]
        public SortCollection SortCollection { get; set; }

        [DataMember(Name = "GroupCollection")]
        public GroupCollection GroupCollection { get; set; }

        /// <summary>
        /// No constructor sets this, so it stays null until assigned.
        /// </summary>
        [DataMember(Name = "GlobalSearchValue")]
        public string GlobalSearchValue { get; set; }
    }
    #endregion
}
