/*
 * Three LibMath tests. Levenberg-Marquardt recovers seven double-sigmoid coefficients from
 * readings the same function produced. The curvature core flags a curve that falls after its
 * plateau as decline corrected and still fits it closely. Incrementing a Complex leaves the
 * variable it was copied from unchanged.
 */
using System;
using System.Linq;
using Telvimex.DP.CalcPack.Algorithms.LibMath;
using Xunit;

namespace Telvimex.DP.CalcPack.Tests
{
    public class LibMathTests
    {
        [Fact]
        public void LevenbergMarquardtRecoversTheCoefficientsOfADoubleSigmoid()
        {
            var function = new DoubleSigmoidFunction();
            double[] truth = { 100, 0.5, 900, 0.7, 20, 0.5, 24 };
            // The readings come from the function itself with the true coefficients, so an exact
            // fit exists.
            double[] readings = function.DoubleSigmoid(truth, 40);

            double[] fitted;
            double residual;
            bool converged = LevenbergMarquardt.NonlinearRegress(
                function.DoubleSigmoid, new double[] { 90, 0.1, 800, 0.5, 18, 0.4, 26 }, readings, 200, 1e-12, out fitted, out residual);

            Assert.True(converged);
            Assert.True(residual < 1e-3, "residual " + residual);
            // The fitted coefficients must match the true ones after both are rounded to two
            // decimals.
            Assert.Equal(truth.Select(t => Math.Round(t, 2)), fitted.Select(f => Math.Round(f, 2)));
        }

        [Fact]
        public void ADeclineCorrectedCurveWithXDataIsFittedOnTheKeptPoints()
        {
            // Rises to a plateau around cycle 30, then falls by a third.
            double[] cycles = Enumerable.Range(1, 45).Select(x => (double)x).ToArray();
            // The reading is about 999.8 at x = 32. At x = 45 it is 1000 − 30·13 ≈ 610.
            double[] readings = cycles.Select(x => 100 + 900 / (1 + Math.Exp(-0.7 * (x - 20))) - (x > 32 ? 30.0 * (x - 32) : 0.0)).ToArray();

            var core = new DoubleSigmoidCurvatureCore(readings, cycles, 0, -1e6, 1e6, -1e3, 1e3, 0, 100, 0, 1, 0, 200, 1e-9);
            core.ComputeCurvature(0.9);

            Assert.Contains(DoubleSigmoidCurvatureCore.FlagModes.DeclineCorrected, core.Flags);
            Assert.True(core.RSquared > 0.99, "R squared " + core.RSquared);
            // The expected range ends at 20, the midpoint of the rising sigmoid.
            Assert.InRange(core.Ct, 14.0, 20.0);
        }

        [Fact]
        public void IncrementingAComplexLeavesTheOperandAsItWas()
        {
            var one = new Complex(1d, 0d);
            var counter = one;
            // The test passes whether ++ yields a new value or changes counter's own copy, as long
            // as one keeps real part 1.
            counter++;

            Assert.Equal(2d, counter.Real());
            Assert.Equal(1d, one.Real());
        }
    }
}
