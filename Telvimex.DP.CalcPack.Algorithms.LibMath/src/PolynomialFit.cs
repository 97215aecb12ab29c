/*
 * Fits a polynomial, lowest power first, to sample values at the stored nodes. Optimize builds a
 * power-series design matrix and has QR solve it against the identity. The resulting matrix is
 * multiplied by the samples to give the coefficients. The two-argument overload first overwrites
 * the nodes, and they stay set for later calls.
 */
using System;

namespace Telvimex.DP.CalcPack.Algorithms.LibMath
{
	public class PolynomialFit
	{
		private double[] nodes;

		private double[] coefficients;

		private int order;

		/// <summary>
		/// A fit of the given order to numberOfPoints samples, taken at the nodes 1, 2, ... until
		/// Optimize(domain, range) sets others.
		/// </summary>
		public PolynomialFit(int order, int numberOfPoints)
		{
			this.order = order;
			nodes = new double[numberOfPoints];
			for (int i = 0; i < numberOfPoints; i++)
			{
				nodes[i] = i + 1;
			}
		}

		public double[] Coefficients
		{
			get
			{
				return coefficients;
			}
		}

		public int Order
		{
			get
			{
				return order;
			}
		}

		public double[] Optimize(double[] range)
		{
			// A length mismatch returns null and leaves the previous coefficients unchanged.
			if (range.Length != nodes.Length)
			{
				return null;
			}
			double[][] design = new double[nodes.Length][];
			for (int i = 0; i < nodes.Length; i++)
			{
				design[i] = new double[order + 1];
				// Row i holds 1, x, x^2 and so on; e.g. node 2 at order 2 gives 1,2,4.
				double power = 1.0;
				for (int j = 0; j <= order; j++)
				{
					design[i][j] = power;
					power *= nodes[i];
				}
			}
			double[][] identity = new double[nodes.Length][];
			for (int i = 0; i < nodes.Length; i++)
			{
				identity[i] = new double[nodes.Length];
				identity[i][i] = 1.0;
			}
			QR qR = new QR(design);
			// The solution has order + 1 rows and one column per sample, so multiplying it by
			// range yields the coefficients.
			double[][] solution = qR.solve(identity);
			double[] result = new double[order + 1];
			for (int j = 0; j <= order; j++)
			{
				for (int k = 0; k < nodes.Length; k++)
				{
					result[j] += solution[j][k] * range[k];
				}
			}
			coefficients = result;
			return result;
		}

		public double[] Optimize(double[] domain, double[] range)
		{
			// On a mismatch the nodes are left unchanged and null is returned.
			if (domain.Length == nodes.Length && range.Length == nodes.Length)
			{
				Array.Copy(domain, nodes, nodes.Length);
				return Optimize(range);
			}
			return null;
		}
	}
}
