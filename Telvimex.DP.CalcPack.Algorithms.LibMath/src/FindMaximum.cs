/*
 * Grid-searches a one-dimensional function for its maximum within fixed bounds. Each pass narrows
 * the window to one step either side of the best sample and shrinks the step tenfold, until the
 * step drops below the tolerance.
 */
using System;

namespace Telvimex.DP.CalcPack.Algorithms.LibMath
{
	public static partial class FindMaximum
	{
		public static double SuccessiveApproximate(FindMaximum.RootFindingDelegate objectiveFunction, double totalLowerBound, double totalUpperBound, double initialDelta, double tolerance, object additionalFunctionObject)
		{
			if (totalUpperBound <= totalLowerBound)
			{
				throw new ArgumentOutOfRangeException();
			}
			if (tolerance >= initialDelta)
			{
				throw new ArgumentOutOfRangeException();
			}
			double lowerBound = totalLowerBound;
			double upperBound = totalUpperBound;
			// The slack lets the grid still reach the upper bound when repeated addition of delta
			// drifts slightly past it.
			double margin = tolerance / 100.0;
			double delta = initialDelta;
			double result = double.NaN;
			while (delta >= tolerance)
			{
				double bestPosition = 0.0;
				double bestValue = double.NegativeInfinity;
				for (double position = lowerBound; position <= upperBound + margin; position += delta)
				{
					double value = objectiveFunction(position, additionalFunctionObject);
					// Strict comparison keeps the leftmost position on ties.
					if (value > bestValue)
					{
						bestPosition = position;
						bestValue = value;
					}
				}
				// Reached only when every sample is negative infinity or NaN, since NaN never
				// compares greater.
				if (bestValue == double.NegativeInfinity)
				{
					return double.NaN;
				}
				result = bestPosition;
				// Example: bounds 0..10, delta 1, best at 3 gives a next window of 2..4 sampled at
				// 0.1.
				lowerBound = Math.Max(bestPosition - delta, totalLowerBound);
				upperBound = Math.Min(bestPosition + delta, totalUpperBound);
				delta *= 0.1;
			}
			return result;
		}
	}
}
