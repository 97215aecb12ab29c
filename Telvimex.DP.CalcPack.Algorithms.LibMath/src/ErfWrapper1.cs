/*
 * Evaluates a quadratic in x plus one scaled error-function term, reading six values from the
 * inherited coefficient array; Erfc1 returns one minus that result.
 */
using System;

namespace Telvimex.DP.CalcPack.Algorithms.LibMath
{
	public class ErfWrapper1 : FunctionWrapper
	{
		public ErfWrapper1(double[] coefficients) : base(coefficients)
		{
		}

		public override double Evaluate(double x)
		{
			// Index 2 both scales the erf argument and multiplies the erf term; index 0 enters
			// only as exp(-c0).
			double a = (coefficients[1] - x) / (coefficients[2] * Constants.SqRT2);
			return coefficients[3] + x * coefficients[4] + x * x * coefficients[5] + Math.Exp(-(coefficients[0])) * Constants.SqRTPI * coefficients[2] * SpecialFunction.Erf(a);
		}

		public double Erfc1(double x)
		{
			return 1.0 - Evaluate(x);
		}
	}
}
