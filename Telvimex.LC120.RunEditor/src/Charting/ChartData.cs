using System;
using Telvimex.LC120.Core;

namespace Telvimex.LC120.RunEditor.Charting
{
    /// <summary>
    /// Describes a single point for a Thermal Profile chart.
    /// </summary>
    public class ChartData : DoublePoint
    {
        /// <summary>
        /// X is stored in seconds, so this converts it directly to a TimeSpan.
        /// </summary>
        public override TimeSpan XTime
        {
            get
            {
                return TimeSpan.FromSeconds(X);
            }
        }
    }
}
