using Telvimex.LC120.ControlKit;
using Telvimex.LC120.Infrastructure.Common.DataModel;

namespace Telvimex.LC120.Infrastructure.Common.Controls.Charts
{
    /// <summary>
    /// Provides an interface for series data creator.
    /// </summary>
    /// <typeparam name="T">Type of data source for creating series data.</typeparam>
    public interface ISeriesDataCreator<T> where T : DataSourceBase
    {
        /// <summary>
        /// Creates a point of the serie.
        /// </summary>
        /// <param name="dataSource">Data source that contains info about a point of the serie.</param>
        /// <returns>Created Serie data.</returns>
        ISerieData CreateSeriesData(T dataSource);
    }
}
