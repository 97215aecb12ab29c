/*
 * Base for the wrappers here, which read their parameters from coefficients and override Evaluate
 * to map one x to one value.
 */
namespace Telvimex.DP.CalcPack.Algorithms.LibMath
{
	public abstract partial class FunctionWrapper
	{
		protected readonly double[] coefficients;

		public abstract double Evaluate(double x);
	}
}
