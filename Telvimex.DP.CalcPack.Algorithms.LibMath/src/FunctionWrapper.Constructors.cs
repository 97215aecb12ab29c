namespace Telvimex.DP.CalcPack.Algorithms.LibMath
{
	public abstract partial class FunctionWrapper
	{
		protected FunctionWrapper(double[] coefficients)
		{
			// Keeps the caller's array itself, so later changes to it show through here.
			this.coefficients = coefficients;
		}
	}
}
