using System;
using System.Linq;

using Telvimex.DP.CalcPack.Algorithms.Kinetic.Interface;

namespace Telvimex.DP.CalcPack.Algorithms.Kinetic
{
    /// <summary>
    ///   Companion class to the simulation platform.
    /// </summary>
    ///
    public static class Misc
    {
        #region Logic methods

        /// <summary>
        ///   Returns the mean amount of Y values from a particular input, jumping over the step.
        /// </summary>
        ///
        /// <param name="x">X array of values.</param>
        /// <param name="y">Y array of values.</param>
        /// <param name="stepCycle">Cycle at which a step is forcefully taken.</param>
        /// <param name="reverseStepCycle">Cycle at which a reverse step is forcefully taken.</param>
        /// <param name="stepSize">Size of the step.</param>
        ///
        /// <returns>Average Y.</returns>
        ///
        /// <remarks>
        ///   Iterates backwards through the X and Y arrays and sums the y values. When the x value
        ///   is within the range of (<paramref name="reverseStepCycle"/>, <paramref name="stepCycle"/>],
        ///   the <paramref name="stepSize"/> is added as well.
        /// </remarks>
        ///
        public static double AverageWithStep(double[] x, double[] y, int stepCycle, int reverseStepCycle, double stepSize)
        {
            // Sums from the last point back to the first; the direction does not change the
            // result.
            double sum = 0.0;
            int cnt = 0;

            for (int index = y.Length - 1; index >= 0; index--)
            {
                sum += y[index];

                // Points in the half-open cycle range (reverseStepCycle, stepCycle] get the step
                // added back.
                if ((x[index] <= stepCycle) && (x[index] > reverseStepCycle))
                {
                    sum += stepSize;
                }

                cnt++;
            }

            // An empty y gives 0/0, which is NaN and passes through the floor check below.
            sum /= cnt;

            // Prevent 0 or negative values from going through.
            if (sum < 1.0E-6)
            {
                sum = 1.0E-6;
            }

            return sum;
        }
        
        #endregion

        #region Arithmetic Methods

        /// <summary>
        ///   Returns the power of two of a value.
        /// </summary>
        ///
        /// <param name="d">Value to squared.</param>
        ///
        public static double Square(double d)
        {
            return d * d;
        }

        /// <summary>
        ///   Returns the power of three of a value.
        /// </summary>
        ///
        /// <param name="d">Value to cubed.</param>
        ///
        public static double Cube(double d)
        {
            return d * d * d;
        }

        /// <summary>
        ///   Returns the power of four of a value.
        /// </summary>
        ///
        /// <param name="d">Value to elevate to the fourth power.</param>
        ///
        public static double Quartic(double d)
        {
            return d * d * d * d;
        }

        /// <summary>
        ///   Returns the value of Euler's constant raised to exponential power <paramref name="x"/>.
        /// </summary>
        ///
        /// <param name="x">Value of the exponent to raise Euler's constant to.</param>
        ///
        public static double Exp(double x)
        {
            // Caps the exponent at 500 so the result stays finite instead of overflowing to
            // infinity.
            if (x > 500.0)
            {
                return Math.Exp(500.0);
            }

            return Math.Exp(x);
        }

        #endregion

        #region Methods

        /// <summary>
        ///   Calculates the average of multiple Ct values in parameters given.
        /// </summary>
        /// <param name="ct1">First Ct value.</param>
        /// <param name="ct2">Second Ct value.</param>
        /// <param name="ct3">Third Ct value.</param>
        /// <returns>The average of the valid Ct values.</returns>
        public static double MeanCt(double ct1, double ct2, double ct3)
        {
            // NaN is returned when none of the three values is usable.
            double result = double.NaN;
            int cnt = 0;
            double sum = 0.0;

            CheckAndAddCtValue(ct1, ref cnt, ref sum);
            CheckAndAddCtValue(ct2, ref cnt, ref sum);
            CheckAndAddCtValue(ct3, ref cnt, ref sum);

            if (cnt > 0)
            {
                result = sum / cnt;
            }

            return result;
        }

        #endregion

        #region Range and sorting methods.
        
        /// <summary>
        /// Swaps the value of var1 and var2.
        /// </summary>
        /// <param name="var1">The first value to swap.</param>
        /// <param name="var2">The second value to swap.</param>
        public static void Swap(ref double var1, ref double var2)
        {
            double temp = var1;
            var1 = var2;
            var2 = temp;
        }

        /// <summary>
        ///   Checks if a given value falls within a lower and upper bound (inclusive). An empty lower bound
        ///   is specified by <see cref="double.NaN"/> as well as an empty upper bound.
        /// </summary>
        ///
        /// <param name="valueToCheck">The value to check if it is within the specified bounds.</param>
        /// <param name="bottom">The lower bound of the range. Can be <see cref="double.NaN"/> for infinity.</param>
        /// <param name="top">The upper bound of the range. Can be <see cref="double.NaN"/> for infinity.</param>
        ///
        /// <returns>True if the value is contained in the range delimited by the lower and upper bound.</returns>
        public static bool Contains(double valueToCheck, double bottom, double top)
        {
            // A NaN value is never contained; a NaN bound is treated as open.
            return !double.IsNaN(valueToCheck) && (double.IsNaN(bottom) || valueToCheck >= bottom) &&
                        (double.IsNaN(top) || valueToCheck <= top);
        }

        /// <summary>
        ///   Restricts a given value within a lower and upper bound (inclusive). An empty lower bound
        ///   is specified by <see cref="double.NaN"/> as well as an empty upper bound.
        /// </summary>
        ///
        /// <param name="value">The value to restrict.</param>
        /// <param name="bottom">The lower bound of the range. Can be <see cref="double.NaN"/> for infinity.</param>
        /// <param name="top">The upper bound of the range. Can be <see cref="double.NaN"/> for infinity.</param>
        ///
        /// <returns>True if the value was not contained in the range delimited by the low and high parameters.</returns>
        public static bool Restrict(ref double value, double bottom, double top)
        {
            bool valueWasOutOfBounds = false;

            // NaN values pass through unchanged and report false.
            if (!double.IsNaN(value))
            {
                if (!double.IsNaN(bottom) && value < bottom)
                {
                    valueWasOutOfBounds = true;
                    value = bottom;
                }
                else if (!double.IsNaN(top) && value > top)
                {
                    valueWasOutOfBounds = true;
                    value = top;
                }
            }

            return valueWasOutOfBounds;
        }

        /// <summary>
        ///   Restricts a given value within a lower and upper bound (inclusive), given its sign.
        ///   An empty lower bound is specified by <see cref="double.NaN"/> as well as an empty upper bound.
        /// </summary>
        ///
        /// <param name="value">The value to restrict.</param>
        /// <param name="sign">The sign of the value. Can be any value different from 0.</param>
        /// <param name="bottom">The lower bound of the range. Can be <see cref="double.NaN"/> for infinity.</param>
        /// <param name="top">The upper bound of the range. Can be <see cref="double.NaN"/> for infinity.</param>
        ///
        /// <returns>True if the value was not contained in the range delimited by the low and high parameters.</returns>
        public static bool RestrictWithSign(ref double value, double sign, double bottom, double top)
        {
            // Either restrict the value assuming it is of a sign
            // matching that of the top and bottom bounds or switch its sign to fit in the
            // user-defined boundaries.
            if (sign > 0.0)
            {
                return Restrict(ref value, bottom, top);
            }

            // For a negative sign the range is mirrored; bounds 2 and 5 become -5 and -2.
            return Restrict(ref value, -top, -bottom);
        }

        /// <summary>
        ///   Forces the given value to the nearest limit value of either <paramref name="bottom"/> and <paramref name="top"/>
        ///   if it lays between as well as neither of the limits are neither zero nor infinity.
        /// </summary>
        ///
        /// <param name="value">The value to force out of bounds if it lays within.</param>
        /// <param name="bottom">The lower bound of the range. Can be <see cref="double.NaN"/> for infinity.</param>
        /// <param name="top">The upper bound of the range. Can be <see cref="double.NaN"/> for infinity.</param>
        ///
        /// <returns>True if the value was forced outside of the range.</returns>
        public static bool Outstrict(ref double value, double bottom, double top)
        {
            // Zero in the value or either bound disables the push; only strictly interior values
            // move.
            if (value != 0.0 && bottom != 0.0 && top != 0.0 &&
                value > bottom && value < top)
            {
                // On a tie the value moves to top.
                if (Math.Abs(bottom - value) < Math.Abs(top - value))
                {
                    value = bottom;
                }
                else
                {
                    value = top;
                }

                return true;
            }

            return false;
        }
        
        #endregion

        #region Arrays Methods

        /// <summary>
        ///   Resizes three arrays to a given size.
        /// </summary>
        /// <param name="a1">First parameter array.</param>
        /// <param name="a2">Second parameter array.</param>
        /// <param name="a3">Third parameter array.</param>
        /// <param name="size">Size the arrays must be resized to.</param>
        public static void ResizeArrays(ref double[] a1, ref double[] a2, ref double[] a3, int size)
        {
            Array.Resize(ref a1, size);
            Array.Resize(ref a2, size);
            Array.Resize(ref a3, size);
        }

        #endregion

        #region Private Methods

        /// <summary>
        ///   Checks the value against a range of values and add it to the sum.
        /// </summary>
        ///
        /// <param name="ctValue">The Ct value to check and add.</param>
        /// <param name="counter">The integer to increment if the Ct value falls within the range.</param>
        /// <param name="sum">Represents the sum of previous Ct values added within the active range.</param>
        private static void CheckAndAddCtValue(double ctValue, ref int counter, ref double sum)
        {
            // Only values in [0, 100] count; for example 20, NaN and 120 average to 20.
            if (Contains(ctValue, 0.0, 100.0))
            {
                sum += ctValue;
                counter++;
            }
        } // CheckAndAddCtValue

        #endregion
    }
}
