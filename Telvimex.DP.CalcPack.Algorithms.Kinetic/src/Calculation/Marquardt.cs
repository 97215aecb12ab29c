/*
 * Fits a model's parameters with the Levenberg–Marquardt method, doing all model work through a
 * ModelController. Each trial builds damped normal equations, solves them with LinearSystem, and
 * applies the step with Adjust and Projection. The step is kept only if the merit value drops;
 * otherwise Rollback undoes it and lambda rises. Fitting stops after enough small accepted
 * improvements, at the iteration cap or when lambda reaches LambdaMax, and a singular system ends
 * it early with a message in the output.
 */
#region Using Directives

using Telvimex.DP.CalcPack.Algorithms.Kinetic.ErrorHandling;
using Telvimex.DP.CalcPack.Algorithms.Kinetic.Calculation.Models;

#endregion

namespace Telvimex.DP.CalcPack.Algorithms.Kinetic.Calculation
{
	public class Marquardt
	{
		/// <summary>
		/// Floor for the previous merit value, so the relative-improvement ratio never divides by
		/// zero.
		/// </summary>
		private const double DivisonEpsilon = 1E-12;

		/// <summary>
		/// Number of accepted steps with a relative improvement below the squared convergence
		/// criterion that are needed before stopping.
		/// </summary>
		public const int RequiredSmallAdjustments = 5;

		public const int DefaultMaxNumberOfIterations = 30;

		/// <summary>
		/// Lambda grows tenfold per rejected step; starting from 0.1, 21 rejections in a row reach
		/// 1e20 and end the loop.
		/// </summary>
		public const double Lambda0 = 0.1, LambdaMax = 1e20;

		public const int LambdaFactor = 10;

		public void DoRegression(ModelController modelController)
		{
			var iterations = 0;
		
			try
			{
				var difference = new double[modelController.GetMaximalNumberOfParameters()];

				double lambda = Lambda0;
				int numberOfMinorAdjustments = 0;
				double criterionSquared = Misc.Square(modelController.Input.MarquardtConvergenceCriterion);

				modelController.Initialize();
				modelController.Projection();

				double oldMeritValue = modelController.CalculateMeritValue();

				if (oldMeritValue < DivisonEpsilon)
					oldMeritValue = DivisonEpsilon;

				int maxNumberIterations = modelController.Input.GlobalParameters.MaxNumberOfIterations;

				// The break makes this loop run at most once, so it acts as a condition check.
				while (modelController.RegressionRequired())
				{
					while (numberOfMinorAdjustments < RequiredSmallAdjustments && iterations < maxNumberIterations && lambda < LambdaMax)
					{
						double[,] matrix;

						CalculateMarquardtMatrix(modelController, out matrix, lambda);

						double det;
						LinearSystem.SolveLinearSystem(matrix, difference, out det);
						modelController.Adjust(difference);
						modelController.Projection();

						double currentMeritValue = modelController.CalculateMeritValue();

						// A step that does not lower the merit value is undone and does not count
						// as an iteration.
						if (currentMeritValue >= oldMeritValue)
						{
							lambda *= LambdaFactor;
							modelController.Rollback();
						}
						else
						{
							// E.g. a criterion of 0.01 gives 1e-4; going from 100 to 99.995
							// improves by 5e-5 and counts as minor.
							if (1.0 - currentMeritValue / oldMeritValue < criterionSquared)
								numberOfMinorAdjustments++;

							oldMeritValue = currentMeritValue;

							if (oldMeritValue < DivisonEpsilon)
								oldMeritValue = DivisonEpsilon;

							lambda /= LambdaFactor;
							iterations++;
						}
					}

					break;
				}

				modelController.CalculateMeritValue();
				modelController.CalculateSchwartzInformationCriterion();
				modelController.ActualModel.Iterations = iterations;
				modelController.CompleteRegression = true;
			}
			catch (Message e)
			{
				// A Message, such as the zero-determinant error from LinearSystem, leaves
				// CompleteRegression unset but still records merit, criterion and iterations.
				modelController.CalculateMeritValue();
				modelController.CalculateSchwartzInformationCriterion();
				modelController.Iterations = iterations;

				modelController.Output.MessageList.Add(e.ErrorId, e.Text);
			}
		}

		/// <summary>
		/// Builds the augmented normal equations (J^T W J with J^T W r in the last column),
		/// accumulating only the upper triangle; the Cauchy method divides each point's weight by 1
		/// + (residual/StandardDeviationEstimate)^2.
		/// </summary>
		private void CalculateMarquardtMatrix(ModelController modelController, out double[,] matrix, double lambda)
		{
			int i, j, k;
			double[] derivatives;
			double calcY;
			int n = modelController.GetMaximalNumberOfParameters();
			double stDev = modelController.Input.StandardDeviationEstimate;
			double[] weights = modelController.Input.Weights;
			double[] y = modelController.Input.Y;

			matrix = new double[n, n + 1];

			for (i = 0; i < modelController.Input.NumberOfData; i++)
			{
				calcY = modelController.Value(i);
				derivatives = modelController.Derivatives(i);

				switch (modelController.Input.MeritMethod)
				{
					case MeritMethods.Least_Squares:
						for (j = 0; j < n; j++)
						{
							matrix[j, n] += weights[i] * (y[i] - calcY) * derivatives[j];

							for (k = j; k < n; k++)
								matrix[j, k] += weights[i] * derivatives[j] * derivatives[k];
						}
						break;

					case MeritMethods.Cauchy:
						double x = 1 + Misc.Square((y[i] - calcY) / stDev);

						for (j = 0; j < n; j++)
						{
							matrix[j, n] += weights[i] * (y[i] - calcY) * derivatives[j] / x;

							for (k = j; k < n; k++)
								matrix[j, k] += weights[i] * derivatives[j] * derivatives[k]/x;
						}
						break;
				}
			}

			for (j = 1; j < n; j++)
				for (k = 0; k <= j - 1; k++)
					matrix[j, k] = matrix[k, j];

			// A parameter whose row and column are all zero gets a diagonal of 1, so the system
			// stays solvable.
			for (j = 0; j < n; j++)
			{
				bool RowIsZero = true;
				bool ColumnIsZero = true;
				for (k = 0; k < n; k++)
				{
					if (matrix[j, k] != 0)
						RowIsZero = false;

					if (matrix[k, j] != 0)
						ColumnIsZero = false;
				}

				if (RowIsZero && ColumnIsZero)
					matrix[j, j] = 1.0;
			}

			// Scaling the diagonal by 1 + lambda shortens the steps as lambda grows.
			for (j = 0; j < n; j++)
				matrix[j, j] *= (1.0 + lambda);
		}
	}
}
