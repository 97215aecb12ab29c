using System;
using System.Collections.Generic;
using System.Linq;
using Telvimex.DP.CalcPack.Algorithms.LibMath;
using Telvimex.LC120.Core;
using Telvimex.LC120.Infrastructure.Interface.Services;

namespace Telvimex.LC120.Infrastructure.Library.Services
{
    /// <summary>
    /// The statistics of the analyses: means, variances and standard deviations of Cq values, and
    /// the standard curve, a least-squares line of Cq (y) over log10 of the quantity (x).
    /// The efficiency is the amplification factor per cycle the slope stands for,
    /// E = 10^(-1/slope): 2 for a doubling per cycle (slope -3.32), as the analyses use it
    /// (E^Cq in the relative quantification, 2 as their default efficiency).
    /// A mean of no values throws ArgumentException; values that do not define a result (a
    /// line through points of one x) give NaN or infinity.
    /// </summary>
    public class MathService : IMathService
    {
        public double ArithmeticMean(IEnumerable<double?> data)
        {
            if (data == null)
            {
                throw new ArgumentNullException("data");
            }
            return this.ArithmeticMean(data.Where(d => d.HasValue).Select(d => d.Value).ToArray());
        }

        public double ArithmeticMean(double[] data)
        {
            if (data == null)
            {
                throw new ArgumentNullException("data");
            }
            return Statistics.Mean(data);
        }

        /// <summary>The square of the correlation of x and y (R²).</summary>
        public double CorrelationCoefficient(IEnumerable<DoublePoint> inputPoints)
        {
            Line line = Line.Fit(inputPoints);
            return Statistics.RSquare(line.Y, line.Predicted());
        }

        public double Efficiency(IEnumerable<DoublePoint> inputPoints)
        {
            return this.GetEfficiencyFromSlope(this.Slope(inputPoints));
        }

        /// <summary>exp of the mean of the logarithms of the values given (null values are left out).</summary>
        public double GeometricMean(IEnumerable<double?> data)
        {
            if (data == null)
            {
                throw new ArgumentNullException("data");
            }
            return Math.Exp(this.ArithmeticMean(data.Where(d => d.HasValue).Select(d => Math.Log(d.Value)).ToArray()));
        }

        public double GetEfficiencyFromSlope(double slope)
        {
            return Math.Pow(10.0, -1.0 / slope);
        }

        public double GetSlopeFromEfficiency(double efficiency)
        {
            return -1.0 / Math.Log10(efficiency);
        }

        public double Slope(IEnumerable<DoublePoint> inputPoints)
        {
            return Line.Fit(inputPoints).Slope;
        }

        public double StandardDeviationForPopulation(IEnumerable<double> data)
        {
            return Math.Sqrt(this.VarianceForPopulation(data));
        }

        public double StandardDeviationForSample(IEnumerable<double> data)
        {
            return Math.Sqrt(this.VarianceForSample(data));
        }

        /// <summary>
        /// The standard error of the y values predicted by the line: sqrt(Σ(y - ŷ)² / (n - 2));
        /// NaN for fewer than three points.
        /// </summary>
        public double StandardErrorOfEstimate(IEnumerable<DoublePoint> inputPoints)
        {
            Line line = Line.Fit(inputPoints);
            if (line.Y.Length < 3)
            {
                return double.NaN;
            }
            double[] residuals = line.Y.Zip(line.Predicted(), (y, predicted) => y - predicted).ToArray();
            return Math.Sqrt(Statistics.SumOfSquares(residuals) / (residuals.Length - 2));
        }

        /// <summary>
        /// The line at the lowest and the highest x of the points; no points where the points
        /// define no line.
        /// </summary>
        public IEnumerable<DoublePoint> TrendLine(IEnumerable<DoublePoint> inputPoints)
        {
            Line line = Line.Fit(inputPoints);
            if (double.IsNaN(line.Slope) || double.IsInfinity(line.Slope))
            {
                return new DoublePoint[0];
            }
            return new[] { line.X.Min(), line.X.Max() }.Distinct().Select(x => new DoublePoint { X = x, Y = line.At(x) }).ToArray();
        }

        /// <summary>The line of the efficiency's slope through the point, from x = 0 to the point.</summary>
        public IEnumerable<DoublePoint> TrendLine(DoublePoint inputPoint, double efficiency)
        {
            if (inputPoint == null)
            {
                throw new ArgumentNullException("inputPoint");
            }
            return new[] { Math.Min(0.0, inputPoint.X), Math.Max(0.0, inputPoint.X) }.Distinct()
                .Select(x => new DoublePoint { X = x, Y = this.YPredicted(inputPoint, x, efficiency) })
                .ToArray();
        }

        public double VarianceForPopulation(IEnumerable<double> data)
        {
            double[] values = Values(data);
            return SumOfSquaredDeviations(values) / values.Length;
        }

        /// <summary>
        /// The sample variance; fewer than two values show no spread: 0 (the relative
        /// quantification asks it of a single well and of a replicate group without ratios).
        /// </summary>
        public double VarianceForSample(IEnumerable<double> data)
        {
            double[] values = Values(data);
            return values.Length < 2 ? 0 : SumOfSquaredDeviations(values) / (values.Length - 1);
        }

        public double XPredicted(IEnumerable<DoublePoint> inputPoints, double yValue)
        {
            Line line = Line.Fit(inputPoints);
            return this.XPredicted(yValue, line.Intercept, line.Slope);
        }

        public double XPredicted(DoublePoint inputPoint, double yValue, double efficiency)
        {
            if (inputPoint == null)
            {
                throw new ArgumentNullException("inputPoint");
            }
            return inputPoint.X + (yValue - inputPoint.Y) / this.GetSlopeFromEfficiency(efficiency);
        }

        public double XPredicted(double yValue, double yIntercept, double slope)
        {
            return (yValue - yIntercept) / slope;
        }

        public double YIntercept(IEnumerable<DoublePoint> inputPoints)
        {
            return Line.Fit(inputPoints).Intercept;
        }

        public IEnumerable<double> YPredicted(IEnumerable<DoublePoint> inputPoints)
        {
            return Line.Fit(inputPoints).Predicted();
        }

        public double YPredicted(IEnumerable<DoublePoint> inputPoints, double xValue)
        {
            return Line.Fit(inputPoints).At(xValue);
        }

        public double YPredicted(DoublePoint inputPoint, double xValue, double efficiency)
        {
            if (inputPoint == null)
            {
                throw new ArgumentNullException("inputPoint");
            }
            return inputPoint.Y + (xValue - inputPoint.X) * this.GetSlopeFromEfficiency(efficiency);
        }

        /// <summary>The mean y of the curves at each point index, at the x of the first curve.</summary>
        public IEnumerable<DoublePoint> CalculateMeanCurve(IEnumerable<IEnumerable<DoublePoint>> curvePoints)
        {
            if (curvePoints == null)
            {
                throw new ArgumentNullException("curvePoints");
            }
            DoublePoint[][] curves = curvePoints.Select(c => c.ToArray()).ToArray();
            if (curves.Length == 0)
            {
                return new DoublePoint[0];
            }
            if (curves.Any(c => c.Length != curves[0].Length))
            {
                throw new ArgumentException("The curves differ in their number of points.", "curvePoints");
            }
            return curves[0]
                .Select((point, i) => new DoublePoint { X = point.X, XTime = point.XTime, Y = Statistics.Mean(curves.Select(c => c[i].Y).ToArray()) })
                .ToArray();
        }

        private static double[] Values(IEnumerable<double> data)
        {
            if (data == null)
            {
                throw new ArgumentNullException("data");
            }
            return data.ToArray();
        }

        private static double SumOfSquaredDeviations(double[] values)
        {
            double mean = Statistics.Mean(values);
            return Statistics.SumOfSquares(values.Select(v => v - mean).ToArray());
        }

        /// <summary>The least-squares line y = Intercept + Slope·x of a set of points.</summary>
        private sealed class Line
        {
            public double[] X { get; private set; }

            public double[] Y { get; private set; }

            public double Slope { get; private set; }

            public double Intercept { get; private set; }

            public static Line Fit(IEnumerable<DoublePoint> points)
            {
                if (points == null)
                {
                    throw new ArgumentNullException("inputPoints");
                }
                DoublePoint[] values = points.ToArray();
                Line line = new Line
                {
                    X = values.Select(p => p.X).ToArray(),
                    Y = values.Select(p => p.Y).ToArray(),
                };
                double meanX = Statistics.Mean(line.X);
                double meanY = Statistics.Mean(line.Y);
                double[] dx = line.X.Select(x => x - meanX).ToArray();
                double[] dy = line.Y.Select(y => y - meanY).ToArray();
                double sumOfSquaresX = Statistics.SumOfSquares(dx);
                // Points of one x lie on a vertical line: its slope is infinite (one point
                // defines none).
                line.Slope = sumOfSquaresX > 0.0 ? Statistics.SumOfProducts(dx, dy) / sumOfSquaresX
                    : values.Length > 1 ? double.PositiveInfinity : double.NaN;
                line.Intercept = meanY - line.Slope * meanX;
                return line;
            }

            public double At(double x)
            {
                return this.Intercept + this.Slope * x;
            }

            public double[] Predicted()
            {
                return this.X.Select(this.At).ToArray();
            }
        }
    }
}
