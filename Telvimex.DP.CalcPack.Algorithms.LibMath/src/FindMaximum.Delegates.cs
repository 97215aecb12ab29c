namespace Telvimex.DP.CalcPack.Algorithms.LibMath
{
	public static partial class FindMaximum
	{
		/// <summary>
		/// A function of x with extra data passed through, such as the coefficients of a curve.
		/// </summary>
		public delegate double RootFindingDelegate(double x, object additionalFunctionObject);
	}
}
