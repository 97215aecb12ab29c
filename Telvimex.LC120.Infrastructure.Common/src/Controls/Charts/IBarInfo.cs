using System;
using System.Collections.Generic;

namespace Telvimex.LC120.Infrastructure.Common.Controls.Charts
{
    /// <summary>
    /// Defines provider of bars information.
    /// </summary>
    public interface IBarInfo
    {
        /// <summary>
        /// Gets or sets a value of bar.
        /// </summary>
        double BarValue { get; set; }

        /// <summary>
        /// Gets or sets a value of error bar.
        /// </summary>
        double ErrorBarValue { get; set; }

        /// <summary>
        /// Gets ids of bar.
        /// </summary>
        IEnumerable<Guid> IDs { get; }

        /// <summary>
        /// Gets or sets a value of bar axis x.
        /// </summary>
        string XAxisValue { get; set; }
    }
}
