/*
 * Builds the divided-difference coefficients of the polynomial through the given points, then
 * evaluates that polynomial by nested multiplication.
 */
namespace Telvimex.DP.CalcPack.Algorithms.LibMath
{
	public class NewtonInterpolation
	{
		private readonly double[] coefficients;

		private readonly double[] nodes;

		/// <summary>
		/// Builds the interpolating polynomial through (nodes[i], values[i]); the coefficients are
		/// the divided differences f[x0], f[x0,x1], ...
		/// </summary>
		public NewtonInterpolation(double[] nodes, double[] values)
		{
			this.nodes = (double[])nodes.Clone();
			coefficients = (double[])values.Clone();
			for (int level = 1; level < nodes.Length; level++)
			{
				// Runs downward so coefficients[i - 1] still holds the previous level's value;
				// e.g. nodes 0,1,2 with values 1,3,7 give 1,2,4 and then 1,2,1.
				for (int i = nodes.Length - 1; i >= level; i--)
				{
					coefficients[i] = (coefficients[i] - coefficients[i - 1]) / (nodes[i] - nodes[i - level]);
				}
			}
		}

		/// <summary>
		/// Returns the internal array, so edits to it change later evaluations.
		/// </summary>
		public double[] getCoefficients()
		{
			return coefficients;
		}

		public double NewtonPolynomial(double x0)
		{
			// Empty nodes make this index -1 and throw.
			double result = coefficients[nodes.Length - 1];
			for (int i = nodes.Length - 2; i >= 0; i--)
			{
				result = coefficients[i] + (x0 - nodes[i]) * result;
			}
			return result;
		}
	}
}
