/*
 * Extends the ErfWrapper1 form to two error-function terms, each built from its own coefficient
 * triple (0–2 and 3–5). The quadratic uses indices 6–8, so nine coefficients are read.
 */
using System;

namespace Telvimex.DP.CalcPack.Algorithms.LibMath
{
	public class ErfWrapper2 : FunctionWrapper
	{
		public ErfWrapper2(double[] coefficients) : base(coefficients)
		{
		}

		public override double Evaluate(double x)
		{
			double a1 = (coefficients[1] - x) / (coefficients[2] * Constants.SqRT2);
			double a2 = (coefficients[4] - x) / (coefficients[5] * Constants.SqRT2);
			double term1 = Math.Exp(-(coefficients[0])) * Constants.SqRTPI * coefficients[2] * SpecialFunction.Erf(a1);
			double term2 = Math.Exp(-(coefficients[3])) * Constants.SqRTPI * coefficients[5] * SpecialFunction.Erf(a2);
			// The two erf terms are independent and simply added to the polynomial.
			return coefficients[6] + x * coefficients[7] + x * x * coefficients[8] + term1 + term2;
		}

		public double Erfc2(double x)
		{
			return 1.0 - Evaluate(x);
		}
	}
}
