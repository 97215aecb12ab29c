using System;
using Telvimex.DP.CalcPack.Algorithms.Kinetic.Calculation;

namespace Telvimex.DP.CalcPack.Algorithms.Kinetic.Calculation
{
    public static class RootFinding
    {
        /// <summary>
        /// Bisection that assumes the function is negative below the root and non-negative above
        /// it, within [xmin, xmax]. It stops once the interval is 0.001 wide.
        /// </summary>
        public static double OptimumSearch(ScalarFunction scalarFunction, int xmin = 0, int xmax = 100)
        {
            double num;
            double num2;
            double num3 = xmin;
            double num4 = xmax;
            do
            {
                num = 0.5*(num3 + num4);
                num2 = scalarFunction.Invoke(num);
                if (num2 < 0)
                {
                    num3 = num;
                }
                else
                {
                    num4 = num;
                }
            } while (Math.Abs(num3 - num4) > 0.0010);
            // This is the midpoint of the final interval.
            return 500*(num3 + num4)/1000;
        }

        public static double OptimumSearch(ParametrizedFunction parametrizedFunction, int xmin, int xmax)
        {
            double num;
            double num2;
            double num3 = xmin;
            double num4 = xmax;
            do
            {
                num = 0.5*(num3 + num4);
                num2 = parametrizedFunction.Value(num);
                if (num2 < 0)
                {
                    num3 = num;
                }
                else
                {
                    num4 = num;
                }
            } while (Math.Abs(num3 - num4) > 0.0010);
            return 500*(num3 + num4)/1000;
        }

        /// <summary>
        /// Minimizes by successive parabolic interpolation through three points. Each iteration
        /// costs one function evaluation, and the result is the mean of the last three abscissae.
        /// </summary>
        public static double ParabolicSearch(double x1, double x2, double x3, int numberOfIterations,
            ScalarFunction scalarFunction, double min, double max)
        {
            var array = new[]
            {
                x1,
                x2,
                x3
            };
            var array2 = new[]
            {
                scalarFunction.Invoke(x1),
                scalarFunction.Invoke(x2),
                scalarFunction.Invoke(x3)
            };
            for (var i = 1; i <= numberOfIterations; i++)
            {
                // These three compare-and-swap steps sort the points by abscissa while keeping
                // each function value with its point.
                if (array[1] < array[0])
                {
                    var num = array[1];
                    var num2 = array2[1];
                    array[1] = array[0];
                    array2[1] = array2[0];
                    array[0] = num;
                    array2[0] = num2;
                }
                if (array[2] < array[1])
                {
                    var num = array[2];
                    var num2 = array2[2];
                    array[2] = array[1];
                    array2[2] = array2[1];
                    array[1] = num;
                    array2[1] = num2;
                }
                if (array[1] < array[0])
                {
                    var num = array[1];
                    var num2 = array2[1];
                    array[1] = array[0];
                    array2[1] = array2[0];
                    array[0] = num;
                    array2[0] = num2;
                }
                var num3 = (array[1] - array[0])*(array2[1] - array2[2]) - (array[1] - array[2])*(array2[1] - array2[0]);
                double num4;
                // A positive denominator means the parabola opens upward, so its vertex is a
                // minimum. Otherwise the step mirrors the middle point past the end with the lower
                // function value.
                if (num3 > 0.0)
                {
                    num4 = array[1] -
                           0.5*
                           (Misc.Square(array[1] - array[0])*(array2[1] - array2[2]) -
                            Misc.Square(array[1] - array[2])*(array2[1] - array2[0]))/num3;
                }
                else
                {
                    num4 = (array2[0] < array2[2]) ? 2.0*array[2] - array[1] : 2.0*array[0] - array[1];
                }
                if (array2[0] < array2[2])
                {
                    // The new point replaces the end with the higher function value. A vertex
                    // beyond max or below min is pulled halfway toward that limit.
                    array[0] = (num4 > max) ? (0.5*(0.5*(array[1] + array[2]) + max)) : num4;
                    array2[0] = scalarFunction.Invoke(array[0]);
                }
                else
                {
                    array[2] = (num4 < min) ? (0.5*(0.5*(array[0] + array[1]) + min)) : num4;
                    array2[2] = scalarFunction.Invoke(array[2]);
                }
            }
            return (array[0] + array[1] + array[2])/3.0;
        }
    }
}
