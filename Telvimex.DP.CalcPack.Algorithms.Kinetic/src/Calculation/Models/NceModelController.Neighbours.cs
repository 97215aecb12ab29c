namespace Telvimex.DP.CalcPack.Algorithms.Kinetic.Calculation.Models
{
	public partial class NceModelController
	{
		/// <summary>
		/// The crosstalk a neighbour adds to this channel at x: its crosstalk factor times its
		/// signal.
		/// </summary>
		private double NeighbourNceValue(double x, int neighbourIndex)
		{
			return NceProjectionLimits[neighbourIndex] * NeighbourValue(x, neighbourIndex);
		}

		/// <summary>
		/// The signal of a considerable neighbour at x (its measured value at that cycle when the
		/// crosstalk is taken from the raw data, else its fitted model); 0 for a missing or not
		/// considerable neighbour, so its crosstalk factor stays out of the regression.
		/// </summary>
		private double NeighbourValue(double x, int neighbourIndex)
		{
			if (!ConsiderableNeighbour(neighbourIndex))
				return 0.0;

			ModelBase neighbour = Neighbours[neighbourIndex];
			if (performNceWithRawData)
			{
				int index = System.Array.IndexOf(neighbour.Input.X, x);
				return index >= 0 ? neighbour.Input.Y[index] : neighbour.Value(x);
			}

			return neighbour.Value(x);
		}
	}
}
