namespace Telvimex.DP.CalcPack.Algorithms.LibMath
{
	/// <summary>
	/// Helpers for matrices stored as arrays of rows.
	/// </summary>
	public static class Matrix
	{
		/// <summary>
		/// A rows × columns matrix of zeros.
		/// </summary>
		public static double[][] InitializeMatrix(int rows, int columns)
		{
			double[][] result = new double[rows][];
			for (int i = 0; i < rows; i++)
			{
				result[i] = new double[columns];
			}
			return result;
		}

		public static double[][] Transpose(double[][] matrix)
		{
			int rows = matrix.Length;
			int columns = rows == 0 ? 0 : matrix[0].Length;
			double[][] result = InitializeMatrix(columns, rows);
			for (int i = 0; i < rows; i++)
			{
				for (int j = 0; j < columns; j++)
				{
					result[j][i] = matrix[i][j];
				}
			}
			return result;
		}
	}
}
