using System.Collections.Generic;

namespace Telvimex.LabCore.Filter
{
    /// <summary>
    /// FilterStore interface that encapsulates how and where
    /// the applied filters are stored persisted .
    /// Custom filter stores must implement this interface
    /// and register itself in UnityConfiguration.
    /// This is used in <see cref="FilterFactory"/>, which is
    /// part of the filter creation process.
    /// </summary>
    public interface IFilterStore
    {
        /// <summary>
        /// Retrieves the previously applied filter criterias 
        /// for the specified viewId from the store.
        /// </summary>
        /// <param name="viewId">Id of the view for which to retrieve the filter criterias.</param>
        /// <returns>Dictionary of stored filter criterias for the specified view.</returns>
        Dictionary<string, StoredFilterCriteria> RetrieveFilterCriteria(string viewId);

        /// <summary>
        /// Stores the given filter criterias for the specified view id.
        /// </summary>
        /// <param name="viewId">Id of the view for which to store the filter criterias.</param>
        /// <param name="filterItemName">name of the filter item.</param>
        /// <param name="filterCriteria">Filter criteria to store.</param>
        void StoreFilterCriteria(string viewId, string filterItemName, StoredFilterCriteria filterCriteria);

		/// <summary>
		/// Deletes the filter criteria.
		/// </summary>
		/// <param name="viewId">Name of the view.</param>
		/// <param name="filterItemName">Name of the filter item.</param>
		/// <param name="filterViewType">Global/Personal/Predefined <see cref="FilterViewType"/></param>
        void DeleteFilterCriteria(string viewId, string filterItemName, FilterViewType filterViewType);

		/// <summary>
		/// Begins retrieve filter criteria.
		/// </summary>
		/// <param name="viewId">Name of the view.</param>
		/// <param name="callback">The callback.</param>
        void BeginRetrieveFilterCriteria(string viewId, AsyncQueryCallback<Dictionary<string, StoredFilterCriteria>> callback);


		/// <summary>
		/// Begins store filter criteria.
		/// </summary>
		/// <param name="viewId">Name of the view.</param>
		/// <param name="filterItemName">Name of the filter item.</param>
		/// <param name="filterCriteria">The filter criteria.</param>
		/// <param name="callback">The callback.</param>
        void BeginStoreFilterCriteria(string viewId, string filterItemName, StoredFilterCriteria filterCriteria, AsyncQueryCallback<string> callback);

		/// <summary>
		/// Begins delete filter criteria.
		/// </summary>
		/// <param name="viewId">Name of the view.</param>
		/// <param name="filterItemName">Name of the filter item.</param>
		/// <param name="filterViewType">Global/Personal/Predefined <see cref="FilterViewType"/></param>
		/// <param name="callback">The callback.</param>
        void BeginDeleteFilterCriteria(string viewId, string filterItemName, FilterViewType filterViewType, AsyncQueryCallback<string> callback);
    }
}
