/*
 * Holds the point lists that ThermalProfileChartCalculator.Calculate fills: the commanded profile
 * line, its gradient-end counterpart, and per-channel lists for acquisition points.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace Telvimex.LC120.RunEditor.Charting
{
    public class ThermalProfileChartCalculatorResult
    {
        public IList<ChartData> ChartData { get; set; }
        public IList<ChartData> ChartDataGradient { get; set; }
        /// <summary>
        /// The outer list has one inner list per detection channel, or a single list when none are
        /// defined; AddGradientSingle indexes it by channel position.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1006:DoNotNestGenericTypesInMemberSignatures", Justification = "The nested generic collection is used other way that was mentioned in the description.")]
        public List<List<ChartData>> ChartDataGradientSingle { get; set; }
        [SuppressMessage("Microsoft.Design", "CA1006:DoNotNestGenericTypesInMemberSignatures", Justification = "The nested generic collection is used other way that was mentioned in the description.")]
        public List<List<ChartData>> ChartDataSingle { get; set; }
    }
}
