/*
 * Sums two Gaussian-shaped terms of the GMM1Wrapper form, the first from coefficients 0–2 and the
 * second from 3–5, each computed as exp(-c - z²/2).
 */
using System;

namespace Telvimex.DP.CalcPack.Algorithms.LibMath
{
	public class GMM2Wrapper : FunctionWrapper
	{
		public GMM2Wrapper(double[] coefficients) : base(coefficients)
		{
		}

		public override double Evaluate(double x)
		{
			double z1 = (x - coefficients[1]) / coefficients[2];
			double z2 = (x - coefficients[4]) / coefficients[5];
			return Math.Exp(-(coefficients[0]) - 0.5 * z1 * z1) + Math.Exp(-(coefficients[3]) - 0.5 * z2 * z2);
		}
	}
}
