namespace Telvimex.DP.CalcPack.Algorithms.LibMath
{
	/// <summary>
	/// Holds the constant numbers for the LibMath namespace.
	/// </summary>
	public static class Constants
	{
		/// <summary>
		/// Constants that are of numeric or precision 
		/// </summary>
		public static class Numerics
		{
			public const double Precision = 1.0e-12;
		}
	}
}
