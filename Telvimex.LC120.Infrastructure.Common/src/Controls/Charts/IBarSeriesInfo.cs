using System.Collections.Generic;

namespace Telvimex.LC120.Infrastructure.Common.Controls.Charts
{
    /// <summary>
    /// Defines provider of bar series info.
    /// </summary>
    public interface IBarSeriesInfo
    {
        /// <summary>
        /// Gets bars and error bars.
        /// </summary>
        IEnumerable<IBarInfo> Bars { get; }

        /// <summary>
        /// Gets or sets a name of series.
        /// </summary>
        string SeriesName { get; set; }
    }
}
