using System;

namespace Telvimex.DP.CalcPack.Algorithms.LibMath
{
	/// <summary>
	/// Special functions used by the curve models.
	/// </summary>
	public static class SpecialFunction
	{
		/// <summary>
		/// Largest argument whose exponential is still a finite double.
		/// </summary>
		private const double MaxExponent = 709.0;

		/// <summary>
		/// The exponential with its argument capped, so steep logistic terms give a huge finite
		/// value instead of infinity (and 1/(1+e^x) stays defined).
		/// </summary>
		public static double Exp(double x)
		{
			return Math.Exp(x > MaxExponent ? MaxExponent : x);
		}

		/// <summary>
		/// The error function, to about 1e-15: the Taylor series for |x| &lt; 3, the continued
		/// fraction of erfc beyond.
		/// </summary>
		public static double Erf(double x)
		{
			if (double.IsNaN(x))
			{
				return double.NaN;
			}

			double z = Math.Abs(x);
			double result;
			if (z < 3.0)
			{
				// erf(z) = 2/sqrt(pi) * sum (-1)^n z^(2n+1) / (n! (2n+1))
				double term = z;
				double sum = z;
				double z2 = z * z;
				for (int n = 1; n < 200; n++)
				{
					term *= -z2 / n;
					double add = term / (2 * n + 1);
					sum += add;
					if (Math.Abs(add) < 1e-17 * Math.Abs(sum))
					{
						break;
					}
				}

				result = 2.0 / Constants.SqRTPI * sum;
			}
			else
			{
				result = 1.0 - Erfc(z);
			}

			return x < 0 ? -result : result;
		}

		/// <summary>
		/// erfc(z) for z ≥ 3 from its continued fraction, evaluated with the modified Lentz method.
		/// </summary>
		private static double Erfc(double z)
		{
			// erfc(z) = exp(-z²)/sqrt(pi) · 1/(z + 1/2/(z + 1/(z + 3/2/(z + 2/(z + ...)))))
			const double tiny = 1e-300;
			double f = z;
			double c = z;
			double d = 0.0;
			for (int n = 1; n < 500; n++)
			{
				double a = n / 2.0;
				d = z + a * d;
				d = Math.Abs(d) < tiny ? tiny : d;
				c = z + a / c;
				c = Math.Abs(c) < tiny ? tiny : c;
				d = 1.0 / d;
				double delta = c * d;
				f *= delta;
				if (Math.Abs(delta - 1.0) < 1e-16)
				{
					break;
				}
			}

			return Math.Exp(-z * z) / Constants.SqRTPI / f;
		}
	}
}
