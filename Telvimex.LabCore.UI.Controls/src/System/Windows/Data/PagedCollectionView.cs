using System;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using Telvimex.LabCore;
using Telvimex.LabCore.Collections;
using Telvimex.LabCore.Filter;
using Telvimex.LabCore.UI;

namespace System.Windows.Data
{
    /// <summary>
    /// A paged collection view which is aware of filter, pages and sort-description.
    /// </summary>
    public partial class PagedCollectionView : ListCollectionView
    {

        /// <summary>
        /// Gets the total item count.
        /// </summary>
        /// <value>The total item count.</value>
        public int TotalItemCount { get { return Count; } }

        /// <summary>
        /// Gets the item count.
        /// </summary>
        /// <value>The item count.</value>
        public int ItemCount { get { return InternalList.Count; } }

        /// <summary>
        /// Gets the <see cref="System.Object" /> with the specified index.
        /// </summary>
        public object this[int index]
        {
            get { return GetItemAt(index); }
        }

        /// <summary>
        /// Occurs when this collection view changes.
        /// </summary>
        public EventHandler<NotifyCollectionChangedEventArgs> CollectionChanged;

        /// <summary>
        /// Updates the source of the current page view.
        /// </summary>
        /// <param name="collection">The new collection. </param>
        public void UpdateSource<T>(ObservableCollection<T> collection)
        {
            // A batch-updatable source raises one notification for the whole swap instead of one
            // per item.
            var source = SourceCollection as BatchUpdatableObservableCollection<T>;
            // Deferring refresh makes sorting and grouping run once, after the source has been
            // refilled, and not for every cleared or added item.
            using (DeferRefresh())
            {
                if (source != null)
                {
                    source.BeginUpdate();
                    source.Clear();
                    source.AddRange(collection);
                    source.EndUpdate();
                    // The return inside the using block still disposes the defer object, so the
                    // refresh still happens.
                    return;
                }

                var targetCollection = SourceCollection as ObservableCollection<T>;
                if (targetCollection == null)
                {
                    throw new InvalidOperationException("Updating a PagedCollectionView with a non observable collection is not supported.");
                }

                targetCollection.Clear();
                targetCollection.AddRange(collection);
            }
        }

        /// <summary>
        /// Applies the sort and group description to the current page view.
        /// </summary>
        /// <param name="criteria">The filter criteria.</param>
        public void ApplySortAndGroupDescription(FilterCriteria criteria)
        {
            Guard.ArgumentIsNotNull(criteria, () => criteria);

            // Clearing and refilling both lists inside one deferral gives a single refresh, not
            // one per description.
            using (DeferRefresh())
            {
                SortDescriptions.Clear();
                foreach (var sortField in criteria.SortCollection)
                {
                    SortDescriptions.Add(new SortDescription(GetFieldname(sortField.FieldMetadata), sortField.Ascending ? ListSortDirection.Ascending : ListSortDirection.Descending));
                }

                GroupDescriptions.Clear();
                foreach (var groupField in criteria.GroupCollection)
                {
                    GroupDescriptions.Add(new PropertyGroupDescription(GetFieldname(groupField.FieldMetadata)));
                }
            }
        }

        private static string GetFieldname(FieldMetadata metadata)
        {
            // Only the last dotted segment is used as the property path. For example,
            // "Order.Customer.Name" becomes "Name", so the path is resolved on the item itself and
            // not through nested properties.
            return metadata.FieldName.Split(new[] { "." }, StringSplitOptions.RemoveEmptyEntries).Last();
        }

        /// <summary>
        /// Raises the base notification and forwards it to the public CollectionChanged handler.
        /// </summary>
        /// <param name="args">The change arguments.</param>
        protected override void OnCollectionChanged(NotifyCollectionChangedEventArgs args)
        {
            base.OnCollectionChanged(args);
            HandleCollectionChanged(this, args);
        }

        private void HandleCollectionChanged(object sender, NotifyCollectionChangedEventArgs args)
        {
            if (this.CollectionChanged != null)
            {
                this.CollectionChanged(sender, args);
            }
        }
    }
}
