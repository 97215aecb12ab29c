namespace Telvimex.LabCore.Filter
{
    /// <summary>
    /// ColumnConfigurationStore interface that encapsulates how and where
    /// the column configurations are stored persisted .
    /// Custom column configuration stores must implement this interface
    /// and register itself in UnityConfiguration.
    /// This is used in <see cref="FilterFactory"/>, which is
    /// part of the filter creation process.
    /// </summary>
    public interface IColumnConfigurationStore
    {
        /// <summary>
        /// Retrieves the column configuration.
        /// </summary>
        /// <param name="viewId">Name of the view.</param>
        /// <returns>ColumnConfiguration.</returns>
        ColumnConfiguration RetrieveColumnConfiguration(string viewId);

		/// <summary>
		/// Begins retrieve column configuration.
		/// </summary>
		/// <param name="viewId">Name of the view.</param>
		/// <param name="callback">The callback.</param>
        void BeginRetrieveColumnConfiguration(string viewId, AsyncQueryCallback<ColumnConfiguration> callback);

        /// <summary>
        /// Stores the column configuration.
        /// </summary>
        /// <param name="viewId">Name of the view.</param>
        /// <param name="configuration">Configuration from user.</param>
        void StoreColumnConfiguration(string viewId, ColumnConfiguration configuration);

		/// <summary>
		/// Begins store column configuration.
		/// </summary>
		/// <param name="viewId">Name of the view.</param>
		/// <param name="configuration">Configuration from user.</param>
		/// <param name="callback">The callback.</param>
        void BeginStoreColumnConfiguration(string viewId, ColumnConfiguration configuration, AsyncQueryCallback<string> callback);
    }
}
