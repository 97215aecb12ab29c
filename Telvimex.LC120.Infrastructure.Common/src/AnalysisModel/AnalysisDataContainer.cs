using Telvimex.LC120.Infrastructure.Common.DataModel;
using System.Collections.Generic;

namespace Telvimex.LC120.Infrastructure.Common.AnalysisModel
{
    /// <summary>
    /// Generic implementation of connection between data source in analysis context and grids, charts and so on
    /// </summary>
    /// <typeparam name="T">data source type</typeparam>
    public class AnalysisDataContainer<T> where T : DataSourceBase
    {
        #region Private fields
        /// <summary>
        /// Data source
        /// </summary>
        List<T> dataSource = null;
        /// <summary>
        /// Data source has a measured data
        /// </summary>
        bool hasMeasuredData = false;
        #endregion

        #region Public properties
        /// <summary>
        /// get or set data source
        /// </summary>
        public List<T> DataSource
        {
            // The list is stored by reference, so changes made through this list are seen by every
            // holder of it.
            get { return dataSource; }
            set { dataSource = value; }
        }
        /// <summary>
        /// get or set indication of measured data
        /// </summary>
        public bool HasMeasuredData
        {
            // Set independently of DataSource; nothing here keeps the flag in step with the list
            // contents.
            get { return hasMeasuredData; }
            set { hasMeasuredData = value; }
        }
        #endregion
    }
}
