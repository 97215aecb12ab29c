/*
 * Checks the math service's regression and statistics results against values worked out by hand
 * from small inputs. It also checks the results for inputs that define no line or too few points:
 * an infinite slope, no trend line, NaN, zero or an exception.
 */
using System;
using System.Linq;
using Telvimex.LC120.Core;
using Telvimex.LC120.Infrastructure.Interface.Services;
using Xunit;

namespace Telvimex.LC120.Calculation.Tests
{
    public class MathServiceTests
    {
        private static DoublePoint[] Points(params double[] xy)
        {
            // Pairs the arguments into points in order, e.g. (1, 30, 2, 27) gives (1, 30) and (2,
            // 27). An odd last value is dropped by the integer division.
            return Enumerable.Range(0, xy.Length / 2).Select(i => new DoublePoint { X = xy[2 * i], Y = xy[2 * i + 1] }).ToArray();
        }

        [Fact]
        public void StandardCurveAndReplicateStatisticsOfKnownNumbers()
        {
            TestApplication.Run(root =>
            {
                IMathService math = root.Services.Get<IMathService>();
                // Cq over log10 of the quantity: slope -3.4, intercept 33.5, residuals -0.1, 0.3, -0.3, 0.1.
                DoublePoint[] standards = Points(1, 30, 2, 27, 3, 23, 4, 20);

                // With mean x 2.5 and mean y 25, Sxy = −7.5 − 1 − 1 − 7.5 = −17 and Sxx = 5, so
                // the slope is −3.4 and the intercept is 25 + 3.4 · 2.5 = 33.5.
                Assert.Equal(-3.4, math.Slope(standards), 10);
                Assert.Equal(33.5, math.YIntercept(standards), 10);
                // The residual sum of squares is 0.01 + 0.09 + 0.09 + 0.01 = 0.2 and the total is
                // 25 + 4 + 4 + 25 = 58. The standard error divides 0.2 by n − 2 = 2.
                Assert.Equal(1 - 0.2 / 58, math.CorrelationCoefficient(standards), 10);
                Assert.Equal(Math.Sqrt(0.2 / 2), math.StandardErrorOfEstimate(standards), 10);
                // The efficiency is 10^(−1/slope) = 10^(1/3.4). XPredicted inverts the line: (25 −
                // 33.5) / −3.4 = 2.5.
                Assert.Equal(Math.Pow(10, 1 / 3.4), math.Efficiency(standards), 10);
                Assert.Equal(new[] { 30.1, 26.7, 23.3, 19.9 }, math.YPredicted(standards).Select(y => Math.Round(y, 10)));
                Assert.Equal(2.5, math.XPredicted(standards, 25), 10);
                // The trend line is the fitted line at the smallest and largest x, 1 and 4.
                Assert.Equal(new[] { 1.0, 30.1, 4.0, 19.9 }, math.TrendLine(standards).SelectMany(p => new[] { p.X, Math.Round(p.Y, 10) }));

                // A doubling per cycle is a slope of -1/log10(2); one standard with that efficiency.
                Assert.Equal(-3.321928, math.GetSlopeFromEfficiency(2), 6);
                Assert.Equal(2.0, math.GetEfficiencyFromSlope(math.GetSlopeFromEfficiency(2)), 10);
                // The expected value is the line through (3, 30) with slope −3.321928, read at x =
                // 0.
                Assert.Equal(30 + 3 * 3.321928, math.YPredicted(new DoublePoint { X = 3, Y = 30 }, 0, 2), 5);

                double[] cq = { 2, 4, 4, 4, 5, 5, 7, 9 };
                Assert.Equal(5.0, math.ArithmeticMean(cq));
                Assert.Equal(5.0, math.ArithmeticMean(cq.Select(v => (double?)v).Concat(new double?[] { null })));
                // The squared deviations from the mean 5 sum to 9 + 1 + 1 + 1 + 0 + 0 + 4 + 16 =
                // 32. That gives 32/8 = 4 for the population and 32/7 for the sample. The
                // geometric mean of 1, 4 and 16 is the cube root of 64.
                Assert.Equal(2.0, math.StandardDeviationForPopulation(cq), 10);
                Assert.Equal(32.0 / 7, math.VarianceForSample(cq), 10);
                Assert.Equal(Math.Sqrt(32.0 / 7), math.StandardDeviationForSample(cq), 10);
                Assert.Equal(4.0, math.GeometricMean(new double?[] { 1, 4, 16 }), 10);
            });
        }

        [Fact]
        public void StandardsThatDefineNoLineGiveNoCurve()
        {
            TestApplication.Run(root =>
            {
                IMathService math = root.Services.Get<IMathService>();
                // Standards of one quantity lie on a vertical line.
                DoublePoint[] oneQuantity = Points(2, 25, 2, 26, 2, 27);

                // Equal x values make Sxx zero, so the slope is infinite and no trend line is
                // drawn.
                Assert.True(double.IsInfinity(math.Slope(oneQuantity)));
                Assert.Empty(math.TrendLine(oneQuantity));
                // Two points leave n − 2 = 0 degrees of freedom, and 0/0 gives NaN.
                Assert.True(double.IsNaN(math.StandardErrorOfEstimate(Points(1, 30, 2, 27))));
                Assert.Equal(0, math.VarianceForSample(new[] { 21.0 }));
                Assert.Throws<ArgumentException>(() => math.ArithmeticMean(new double[0]));
            });
        }
    }
}
