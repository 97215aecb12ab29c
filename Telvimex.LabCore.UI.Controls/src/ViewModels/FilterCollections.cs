using System.Collections.Generic;
using System.Collections.ObjectModel;
using Telvimex.LabCore.Filter;

namespace Telvimex.LabCore.UI.Controls.ViewModels
{
    /// <summary>The grouping of a filter as a collection that tells its changes.</summary>
    public class NotifiedGroupCollection : ObservableCollection<GroupField>
    {
        public NotifiedGroupCollection()
        {
        }

        public NotifiedGroupCollection(IEnumerable<GroupField> collection)
            : base(collection)
        {
        }
    }

    /// <summary>The sorting of a filter as a collection that tells its changes.</summary>
    public class NotifiedSortCollection : ObservableCollection<SortField>
    {
        public NotifiedSortCollection()
        {
        }

        public NotifiedSortCollection(IEnumerable<SortField> collection)
            : base(collection)
        {
        }
    }
}

namespace Telvimex.LabCore.UI.Controls.ViewModels
{
    /// <summary>The metadata of a filter, with its field list as a collection that tells its changes.</summary>
    public class ObservableFilterMetadata
    {
        public ObservableFilterMetadata(FilterMetadata filterMetadata)
        {
            Guard.ArgumentIsNotNull(filterMetadata, () => filterMetadata);
            FilterMetadataObject = filterMetadata;
            if (filterMetadata.FieldMetadata == null)
            {
                filterMetadata.FieldMetadata = new ObservableCollection<FieldMetadata>();
            }
        }

        /// <summary>The metadata wrapped.</summary>
        public FilterMetadata FilterMetadataObject { get; private set; }

        public ObservableCollection<FieldMetadata> FieldMetadata
        {
            get { return FilterMetadataObject.FieldMetadata; }
        }
    }
}
