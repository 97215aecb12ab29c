namespace Telvimex.LabCore.Filter
{
    using System.Collections.Generic;

    /// <summary>
    /// A standard implementation of <see cref="IFilterStore"/>.
    /// </summary>
    public class FilterStore : IFilterStore
    {
        // SUMMARY: This filter store should only really be used for testing as a form of dummy store to replace a service.
        private Dictionary<string, Dictionary<string, StoredFilterCriteria>> allStoredFilterCriteria = new Dictionary<string, Dictionary<string, StoredFilterCriteria>>();

        /// <summary>
        /// Gets the filter criteria for the specified view.
        /// </summary>
        /// <param name="viewId">The view id.</param>
        /// <returns>A <see cref="Dictionary{TKey, TValue}"/> containing all filter criteria for the view.</returns>
        public Dictionary<string, StoredFilterCriteria> RetrieveFilterCriteria(string viewId)
        {
            // This view-specific dictionary is returned by reference, so a caller that changes it
            // changes the store as well.
            Guard.ArgumentIsNotNull(viewId, "viewId");
            Dictionary<string, StoredFilterCriteria> filterCriteriaCollection = new Dictionary<string, StoredFilterCriteria>();
            // An unknown view returns a new empty dictionary, and that dictionary is not added to
            // the store.
            if (this.allStoredFilterCriteria.ContainsKey(viewId))
            {
                filterCriteriaCollection = this.allStoredFilterCriteria[viewId];
            }

            return filterCriteriaCollection;
        }

        /// <summary>
        /// Stores the filter criteria.
        /// </summary>
        /// <param name="viewId">The view id.</param>
        /// <param name="filterItemName">Name of the filter item.</param>
        /// <param name="filterCriteria">The filter criteria.</param>
        public void StoreFilterCriteria(string viewId, string filterItemName, StoredFilterCriteria filterCriteria)
        {
            // A view's inner dictionary is created the first time something is stored for it.
            if (!this.allStoredFilterCriteria.ContainsKey(viewId))
            {
                this.allStoredFilterCriteria.Add(viewId, new Dictionary<string, StoredFilterCriteria>());
            }

            // Dictionary.Add throws ArgumentException when a name is already stored for the view,
            // so saving under an existing name fails rather than overwriting it.
            this.allStoredFilterCriteria[viewId].Add(filterItemName, filterCriteria);
        }

        /// <summary>
        /// Deletes the filter criteria from the store.
        /// </summary>
        /// <param name="viewId">The view id.</param>
        /// <param name="filterItemName">Name of the filter item.</param>
        /// <param name="filterViewType">Type of the filter view.</param>
        public void DeleteFilterCriteria(string viewId, string filterItemName, FilterViewType filterViewType)
        {
            // Deleting an unknown view or name does nothing; the view type does not affect which
            // entry is removed.
            if (this.allStoredFilterCriteria.ContainsKey(viewId) &&
                this.allStoredFilterCriteria[viewId].ContainsKey(filterItemName))
            {
                this.allStoredFilterCriteria[viewId].Remove(filterItemName);
            }
        }

        /// <summary>
        /// Begins the retrieve filter criteria.
        /// </summary>
        /// <param name="viewId">The view id.</param>
        /// <param name="callback">The callback.</param>
        /// <exception cref="System.ArgumentNullException">
        /// <paramref name="viewId"/> or <paramref name="callback"/> is <see langword="null"/>.
        /// </exception>
        public void BeginRetrieveFilterCriteria(string viewId, AsyncQueryCallback<Dictionary<string, StoredFilterCriteria>> callback)
        {
            Guard.ArgumentIsNotNull(viewId, "viewId");
            Guard.ArgumentIsNotNull(callback, "callback");

            Dictionary<string, StoredFilterCriteria> filterCriteriaCollection = new Dictionary<string, StoredFilterCriteria>();
            if (this.allStoredFilterCriteria.ContainsKey(viewId))
            {
                filterCriteriaCollection = this.allStoredFilterCriteria[viewId];
            }

            // The callback runs synchronously on the caller's thread, before this method returns.
            callback.Invoke((AsyncQueryResult<Dictionary<string, StoredFilterCriteria>>)filterCriteriaCollection);
        }

        /// <summary>
        /// Begins the store filter criteria.
        /// </summary>
        /// <param name="viewId">The view id.</param>
        /// <param name="filterItemName">Name of the filter item.</param>
        /// <param name="filterCriteria">The filter criteria.</param>
        /// <param name="callback">The callback.</param>
        public void BeginStoreFilterCriteria(string viewId, string filterItemName, StoredFilterCriteria filterCriteria, AsyncQueryCallback<string> callback)
        {
            Guard.ArgumentIsNotNull(callback, "callback");
            if (!this.allStoredFilterCriteria.ContainsKey(viewId))
            {
                this.allStoredFilterCriteria.Add(viewId, new Dictionary<string, StoredFilterCriteria>());
            }

            // As in StoreFilterCriteria, a duplicate name throws here and the callback is never
            // invoked.
            this.allStoredFilterCriteria[viewId].Add(filterItemName, filterCriteria);
            callback.Invoke(new AsyncQueryResult<string>(filterItemName));
        }

        /// <summary>
        /// Begins the delete filter criteria.
        /// </summary>
        /// <param name="viewId">The view id.</param>
        /// <param name="filterItemName">Name of the filter item.</param>
        /// <param name="filterViewType">Type of the filter view.</param>
        /// <param name="callback">The callback.</param>
        /// <exception cref="System.ArgumentNullException"><paramref name="callback"/> is <see langword="null"/>.</exception>
        public void BeginDeleteFilterCriteria(string viewId, string filterItemName, FilterViewType filterViewType, AsyncQueryCallback<string> callback)
        {
            Guard.ArgumentIsNotNull(callback, "callback");
            if (this.allStoredFilterCriteria.ContainsKey(viewId) &&
                this.allStoredFilterCriteria[viewId].ContainsKey(filterItemName))
            {
                this.allStoredFilterCriteria[viewId].Remove(filterItemName);
            }

            // The callback runs and reports the name whether or not anything was removed.
            callback.Invoke(new AsyncQueryResult<string>(filterItemName));
        }
    }
}
