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
            double[] readings = function.DoubleSigmoid(truth, 40);

            double[] fitted;
            double residual;
            bool converged = LevenbergMarquardt.NonlinearRegress(
                function.DoubleSigmoid, new double[] { 90, 0.1, 800, 0.5, 18, 0.4, 26 }, readings, 200, 1e-12, out fitted, out residual);

            Assert.True(converged);
            Assert.True(residual < 1e-3, "residual " + residual);
            Assert.Equal(truth.Select(t => Math.Round(t, 2)), fitted.Select(f => Math.Round(f, 2)));
        }
    }
}
