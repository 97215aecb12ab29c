/*
 * Evaluates one Gaussian-shaped term exp(-c0 - z²/2), where z is x minus coefficient 1, divided by
 * coefficient 2.
 */
using System;

namespace Telvimex.DP.CalcPack.Algorithms.LibMath
{
	public class GMM1Wrapper : FunctionWrapper
	{
		public GMM1Wrapper(double[] coefficients) : base(coefficients)
		{
		}

		public override double Evaluate(double x)
		{
			double z = (x - coefficients[1]) / coefficients[2];
			return Math.Exp(-(coefficients[0]) - 0.5 * z * z);
		}
	}
}
