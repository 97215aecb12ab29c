/*
 * Search helpers: a bisection for the zero of a function that is negative below its root, and a
 * parabolic search that moves three points toward a maximum.
 */
using System;
using Telvimex.DP.CalcPack.Algorithms.Kinetic.Calculation;

namespace Telvimex.DP.CalcPack.Algorithms.Kinetic.Calculation
{
    public static class RootFinding
    {
        /// <summary>
        /// Negative values raise the lower end, and anything else, NaN included, lowers the upper
        /// end, until the bracket is at most 0.001 wide; 500·(lower+upper)/1000 is its midpoint. A
        /// bracket of 1 to 50 takes 16 halvings. With no sign change the result ends near xmax (all
        /// negative) or xmin (none negative).
        /// </summary>
        public static double OptimumSearch(ScalarFunction scalarFunction, int xmin = Constants.LowestValidCycleNumber, int xmax = Constants.HighestValidCycleNumber)
        {
            double mid;
            double value;
            double lower = xmin;
            double upper = xmax;
            do
            {
                mid = 0.5*(lower + upper);
                value = scalarFunction.Invoke(mid);
                if (value < 0)
                {
                    lower = mid;
                }
                else
                {
                    upper = mid;
                }
            } while (Math.Abs(lower - upper) > 0.0010);
            return 500*(lower + upper)/1000;
        }

        /// <summary>
        /// Same bisection, evaluating through ParametrizedFunction.Value.
        /// </summary>
        public static double OptimumSearch(ParametrizedFunction parametrizedFunction, int xmin, int xmax)
        {
            double mid;
            double value;
            double lower = xmin;
            double upper = xmax;
            do
            {
                mid = 0.5*(lower + upper);
                value = parametrizedFunction.Value(mid);
                if (value < 0)
                {
                    lower = mid;
                }
                else
                {
                    upper = mid;
                }
            } while (Math.Abs(lower - upper) > 0.0010);
            return 500*(lower + upper)/1000;
        }

        /// <summary>
        /// Costs three evaluations plus one per iteration and returns the mean of the final three
        /// points.
        /// </summary>
        public static double ParabolicSearch(double x1, double x2, double x3, int numberOfIterations,
            ScalarFunction scalarFunction, double min, double max)
        {
            var points = new[]
            {
                x1,
                x2,
                x3
            };
            var values = new[]
            {
                scalarFunction.Invoke(x1),
                scalarFunction.Invoke(x2),
                scalarFunction.Invoke(x3)
            };
            for (var i = 1; i <= numberOfIterations; i++)
            {
                // Three compare-and-swaps sort the points by x, carrying their values along.
                if (points[1] < points[0])
                {
                    var swapPoint = points[1];
                    var swapValue = values[1];
                    points[1] = points[0];
                    values[1] = values[0];
                    points[0] = swapPoint;
                    values[0] = swapValue;
                }
                if (points[2] < points[1])
                {
                    var swapPoint = points[2];
                    var swapValue = values[2];
                    points[2] = points[1];
                    values[2] = values[1];
                    points[1] = swapPoint;
                    values[1] = swapValue;
                }
                if (points[1] < points[0])
                {
                    var swapPoint = points[1];
                    var swapValue = values[1];
                    points[1] = points[0];
                    values[1] = values[0];
                    points[0] = swapPoint;
                    values[0] = swapValue;
                }
                var denominator = (points[1] - points[0])*(values[1] - values[2]) - (points[1] - points[2])*(values[1] - values[0]);
                double next;
                // A positive denominator means the parabola through the three points opens
                // downward, so its vertex is a maximum; for example, (1,0), (2,3) and (3,2) give
                // denominator 4 and next = 2.25. Otherwise the middle point is mirrored past the
                // end with the larger value.
                if (denominator > 0.0)
                {
                    next = points[1] -
                           0.5*
                           (Misc.Square(points[1] - points[0])*(values[1] - values[2]) -
                            Misc.Square(points[1] - points[2])*(values[1] - values[0]))/denominator;
                }
                else
                {
                    next = (values[0] < values[2]) ? 2.0*points[2] - points[1] : 2.0*points[0] - points[1];
                }
                // The end with the smaller value is replaced by next. A replacement past max, or
                // below min, is moved halfway between that bound and the midpoint of the other two
                // points.
                if (values[0] < values[2])
                {
                    points[0] = (next > max) ? (0.5*(0.5*(points[1] + points[2]) + max)) : next;
                    values[0] = scalarFunction.Invoke(points[0]);
                }
                else
                {
                    points[2] = (next < min) ? (0.5*(0.5*(points[0] + points[1]) + min)) : next;
                    values[2] = scalarFunction.Invoke(points[2]);
                }
            }
            return (points[0] + points[1] + points[2])/3.0;
        }
    }
}
