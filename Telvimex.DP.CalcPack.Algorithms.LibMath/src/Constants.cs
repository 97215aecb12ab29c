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

		/// <summary>
		/// The square roots of 2 and of pi.
		/// </summary>
		public const double SqRT2 = 1.4142135623730951;
		public const double SqRTPI = 1.7724538509055159;
	}
}
