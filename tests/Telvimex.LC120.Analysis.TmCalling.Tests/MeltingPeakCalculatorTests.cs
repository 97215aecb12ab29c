using System.Linq;
using Telvimex.LC120.Analysis.TmCalling.Services;
using Telvimex.LC120.ControlKit;
using Telvimex.LC120.Core;
using Xunit;

namespace Telvimex.LC120.Analysis.TmCalling.Tests
{
    /// <summary>
    /// The Tm of an area: the temperature of the highest point of the derivative inside the area,
    /// when that point is a peak (both neighbours lower) and not cut off by the area.
    /// </summary>
    public class MeltingPeakCalculatorTests
    {
        private static readonly MeltingPeakCalculator Calculator = new MeltingPeakCalculator();

        /// <summary>One point per degree from 70 °C.</summary>
        private static DoublePoint[] Curve(params double[] y)
        {
            return y.Select((value, i) => new DoublePoint { X = 70 + i, Y = value }).ToArray();
        }

        [Fact]
        public void TheTmIsThePeakInsideTheAreaAndNoneWhereTheAreaCutsThePeakOff()
        {
            DoublePoint[] twoPeaks = Curve(1, 2, 6, 3, 1, 4, 2, 1);

            Assert.Equal(72, Calculator.CalculateMeltingPeak(twoPeaks, new MarkArea(70, 77, 0.5, 10, 0)));
            Assert.Equal(75, Calculator.CalculateMeltingPeak(twoPeaks, new MarkArea(74, 77, 0.5, 10, 0)));

            // Temperature bounds cutting into the rising side, a derivative bound under the top,
            // a flat top and a curve without positive values give no Tm.
            Assert.Null(Calculator.CalculateMeltingPeak(twoPeaks, new MarkArea(70, 71, 0.5, 10, 0)));
            Assert.Null(Calculator.CalculateMeltingPeak(twoPeaks, new MarkArea(70, 73, 0.5, 5, 0)));
            Assert.Null(Calculator.CalculateMeltingPeak(Curve(1, 4, 4, 1), new MarkArea(70, 77, 0.5, 10, 0)));
            Assert.Null(Calculator.CalculateMeltingPeak(Curve(-1, -4, -1), new MarkArea(70, 77, -10, 10, 0)));
            Assert.Null(Calculator.CalculateMeltingPeak(twoPeaks, null));
        }
    }
}
