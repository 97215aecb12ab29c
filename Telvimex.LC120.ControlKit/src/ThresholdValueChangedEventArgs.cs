using System;

namespace Telvimex.LC120.ControlKit
{
	/// <summary>
	///  ThresholdValueChangedEventArgs
	/// </summary>
	public class ThresholdValueChangedEventArgs : EventArgs
	{
		/// <summary>
		/// Set once in the constructor and read-only afterwards, so handlers cannot change the
		/// value they receive.
		/// </summary>
		private double thresholdValue;

		/// <summary>
		/// ThresholdValueChangedEventArgs
		/// </summary>
		/// <param name="threshold"></param>
		public ThresholdValueChangedEventArgs(double threshold)
		{
			thresholdValue = threshold;
		}

		/// <summary>
		/// ThresholdValue
		/// </summary>
		public double ThresholdValue
		{
			get { return thresholdValue; }
		}
	}
}
