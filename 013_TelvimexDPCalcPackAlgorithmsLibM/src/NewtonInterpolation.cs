namespace Telvimex.DP.CalcPack.Algorithms.LibMath
{
	public class NewtonInterpolation
	{
		private readonly double[] coefficients;

		private readonly double[] nodes;

		public double[] getCoefficients()
		{
			return coefficients;
		}

		/// <summary>
		/// Horner-style nested form; coefficients hold divided differences, one per node.
		/// </summary>
		public double NewtonPolynomial(double x0)
		{
			double result = coefficients[nodes.Length - 1];
			for (int i = nodes.Length - 2; i >= 0; i--)
			{
				// Example: nodes {1,2}, coefficients {3,4}, x0=5 gives 3 + (5-1)·4 = 19.
				result = coefficients[i] + (x0 - nodes[i]) * result;
			}
			return result;
		}
	}
}
