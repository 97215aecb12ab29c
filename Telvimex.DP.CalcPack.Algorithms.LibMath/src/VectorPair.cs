namespace Telvimex.DP.CalcPack.Algorithms.LibMath
{
	/// <summary>
	/// Measured values (fixedVector) with the x values they were taken at (freeVector), handed
	/// to a residual function as its extra data.
	/// </summary>
	public class VectorPair
	{
		public double[] freeVector;
		public double[] fixedVector;

		public VectorPair(double[] freeVector, double[] fixedVector)
		{
			this.freeVector = freeVector;
			this.fixedVector = fixedVector;
		}
	}

	/// <summary>
	/// Containers for curve data.
	/// </summary>
	public static class CurveData
	{
		/// <summary>
		/// The x and y values of a curve.
		/// </summary>
		public struct XYData
		{
			public double[] X;
			public double[] Y;
		}
	}
}
