/*
 * Evaluates a polynomial, coefficients lowest power first, by Horner's rule.
 */
namespace Telvimex.DP.CalcPack.Algorithms.LibMath
{
	public class PolynomialWrapper : FunctionWrapper
	{
		public PolynomialWrapper(double[] coefficients) : base(coefficients)
		{
		}

		public override double Evaluate(double x)
		{
			// e.g. coefficients 1,2,3 at x = 2 give 3, then 8, then 17; empty coefficients throw.
			int last = base.coefficients.Length - 1;
			double result = base.coefficients[last];
			for (int i = last - 1; i >= 0; i--)
			{
				result *= x;
				result += base.coefficients[i];
			}
			return result;
		}
	}
}
