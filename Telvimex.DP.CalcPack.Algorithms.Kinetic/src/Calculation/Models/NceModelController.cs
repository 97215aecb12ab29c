/*
 * Fits one channel's curve together with crosstalk from its two neighbouring channels by wrapping
 * ActualModel and adding up to two extra parameters. The constructor picks the neighbours' optimal
 * models and counts a neighbour only if its crosstalk factor or projection limits are nonzero and
 * it passes the selection criterion. During fitting, Value and the merit add the neighbours'
 * contributions to the model value, and Derivatives puts their sensitivities at indices 9 and 10.
 * Adjust, Rollback and Projection update, restore and clamp the two factors alongside the model's
 * parameters. Initialize must run before Adjust or Rollback because it allocates the rollback
 * storage.
 */
using System;
using Telvimex.DP.CalcPack.Algorithms.Kinetic.Interface;

namespace Telvimex.DP.CalcPack.Algorithms.Kinetic.Calculation.Models
{
	public partial class NceModelController : ModelController
	{
		// Storing the actual NCE parameters in the model is necessary because they are changed
		// in case of correlation between CoefficientB and NCE.
		// This variable is also used to restore the NCE Value to the previous value if there is a Rollback().
		private double[] storedNceParameters;

		private bool performNceWithRawData;
		private NeighbourSelectionCriterion neighbourSelectionMethod;

		/// <summary>
		/// Starting crosstalk factors for the left ([0]) and right ([1]) neighbour, taken from the
		/// NCE matrix; NceProjectionLimits is the working copy that fitting changes.
		/// </summary>
		private double[] extensionParameterProjectionLimits;
		private int numberOfExtensionParameters;
		private int channelIndex;
        private ModelBase[] Neighbours { get; set; }
        public ModelBase ExtendedModel { get; set; }
        public double[] NceProjectionLimits { get; set; }
        public bool HasConsiderableNeighbour { get; private set; }

		public NceModelController(bool performNceWithRawData,
								   NeighbourSelectionCriterion neighbourSelectionMethod,
								   int channelIndex, double[][] nceMatrix,
								   Interface.Output[] outputs,
								   Interface.Input input)
			: base(input)
		{
            Neighbours = new ModelBase[2];
            extensionParameterProjectionLimits = new double[2];

			this.performNceWithRawData = performNceWithRawData;
			this.neighbourSelectionMethod = neighbourSelectionMethod;

			// The channel's own optimal model, whose output NeigbourCurveCallIsPositive compares
			// with the neighbours'.
			ExtendedModel = outputs[channelIndex].OptimalModel;
			this.channelIndex = channelIndex;

			numberOfExtensionParameters = 0;

			if (channelIndex > 0)
				Neighbours[0] = outputs[channelIndex - 1].OptimalModel;

			// No neighbour call for channel index 5, because there is 
			// none for index 6 and the upper right base of the matrix is 0
			// in this case.
			if (channelIndex < outputs.Length - 1)
				Neighbours[1] = outputs[channelIndex + 1].OptimalModel;

			HasConsiderableNeighbour = false;

			// lower left base of the nce crosstalk factor matrix
			if (channelIndex >= 1)
			{
				// The left factor comes from matrix row 1 and is counted when it, or its limits in
				// rows 1 and 3, are nonzero and the neighbour qualifies.
				extensionParameterProjectionLimits[0] = nceMatrix[1][channelIndex - 1];

				if ((extensionParameterProjectionLimits[0] != 0 ||
					 Input.GlobalParameters.CrosstalkFactorsProjectionLimits[1][this.channelIndex - 1] != 0 ||
					 Input.GlobalParameters.CrosstalkFactorsProjectionLimits[3][this.channelIndex - 1] != 0) 
					&& ConsiderableNeighbour(0))
				{
					numberOfExtensionParameters++;
					HasConsiderableNeighbour = true;
				}
			}

			// upper right base of the nce crosstalk factor matrix
			if (channelIndex < outputs.Length - 1)
			{
				// The right factor comes from matrix row 0, with its limits in rows 0 and 2.
				extensionParameterProjectionLimits[1] = nceMatrix[0][channelIndex];

				if ((extensionParameterProjectionLimits[1] != 0 ||
					 Input.GlobalParameters.CrosstalkFactorsProjectionLimits[0][this.channelIndex + 1] != 0 ||
					 Input.GlobalParameters.CrosstalkFactorsProjectionLimits[2][this.channelIndex + 1] != 0)
					&& ConsiderableNeighbour(1))
				{
					numberOfExtensionParameters++;
					HasConsiderableNeighbour = true;
				}
			}
		}

		public override int GetNumberOfParameters()
		{
			// Adds 0, 1 or 2 counted neighbour factors to the model's own parameter count.
			return ActualModel.GetNumberOfParameters() + numberOfExtensionParameters;
		}

		public override void Initialize()
		{
			// Cloning keeps extensionParameterProjectionLimits at its starting values while the
			// fit changes NceProjectionLimits.
			NceProjectionLimits = (double[])extensionParameterProjectionLimits.Clone();
			storedNceParameters = new double[2];

			// Neighbour contributions are subtracted from Y only around base.Initialize, so the
			// starting estimates come from the channel's own signal.
			ActualModel.Input.SaveCurve();
			// Substract NCE effects to prepare parameter estimation
			for (int i = 0; i < ActualModel.Input.NumberOfData; i++)
				ActualModel.Input.Y[i] = ActualModel.Input.Y[i] - NeighbourNceValue(ActualModel.Input.X[i], 0) - NeighbourNceValue(ActualModel.Input.X[i], 1);

			base.Initialize();

			ActualModel.Input.LoadSavedCurves();
		}

		/// <summary>
		/// Nce-corrected Y at x
		/// </summary>
		public override double Value(double x)
		{
			return ActualModel.Value(x)
				   + NeighbourNceValue(x, 0) + NeighbourNceValue(x, 1);
		}

		public override double[] Derivatives(double x)
		{
			// Model derivatives fill the front of a 13-slot row, then slots 9 and 10 are set to
			// the neighbours' values, replacing anything the model put there.
			var result = new double[13];

			var derivatives = ActualModel.Derivatives(x);
			Array.Copy(derivatives, result, derivatives.Length);
			result[9] = NeighbourValue(x, 0);
			result[10] = NeighbourValue(x, 1);

			return result;
		}

		public override void Adjust(double[] difference)
		{
			ActualModel.Adjust(difference);

			// Only the values from before this latest Adjust are kept, so Rollback can undo just
			// one step.
			storedNceParameters[0] = NceProjectionLimits[0];
			storedNceParameters[1] = NceProjectionLimits[1];

			NceProjectionLimits[0] += difference[9];
			NceProjectionLimits[1] += difference[10];
		}

		public override void Rollback()
		{
			ActualModel.Rollback();

			NceProjectionLimits[0] = storedNceParameters[0];
			NceProjectionLimits[1] = storedNceParameters[1];
		}

		public override void Projection()
		{
			ActualModel.Projection();

			// Each factor is clamped with Misc.Restrict between the limits for its neighbour's
			// matrix rows; the right factor is not clamped for channel 5.
			if (channelIndex != 0)
				Misc.Restrict(ref NceProjectionLimits[0],
							  Input.GlobalParameters.CrosstalkFactorsProjectionLimits[1][channelIndex - 1],
							  Input.GlobalParameters.CrosstalkFactorsProjectionLimits[3][channelIndex - 1]);

			if (channelIndex != 5)
				Misc.Restrict(ref NceProjectionLimits[1],
							  Input.GlobalParameters.CrosstalkFactorsProjectionLimits[0][channelIndex + 1],
							  Input.GlobalParameters.CrosstalkFactorsProjectionLimits[2][channelIndex + 1]);
		}

		public override void CalculateSchwartzInformationCriterion()
		{
			ActualModel.CalculateSchwartzInformationCriterion();
			LastSchwartzInformationCriterionValue = ActualModel.LastSchwartzInformationCriterionValue;
		}

		/// <summary>
		/// Residuals use this controller's Value, which includes neighbour crosstalk; Cauchy adds
		/// w*s^2*ln(1 + (r/s)^2), so r = s gives about 0.693*s^2 where least squares gives s^2, and
		/// other merit methods give 0.
		/// </summary>
		public override double CalculateMeritValue()
		{
			double meritValue = 0;

			switch (Input.MeritMethod)
			{
				case MeritMethods.Least_Squares:
					for (int i = 0; i < Input.NumberOfData; i++)
						meritValue += Input.Weights[i] * Misc.Square(Deviation(i));
					break;

				case MeritMethods.Cauchy:
					for (int i = 0; i < Input.NumberOfData; i++)
						meritValue += Input.Weights[i] * Misc.Square(Input.StandardDeviationEstimate) * Math.Log(1.0 + Misc.Square(Deviation(i) / Input.StandardDeviationEstimate));
					break;
			}

			ActualModel.LastMeritValue = meritValue;
			return meritValue;
		}

		private double Deviation(int index)
		{
			return Input.Y[index] - Value(Input.X[index]);
		}

		/// <summary>
		/// Missing or skipped neighbours never count, and unhandled criteria return false.
		/// </summary>
		private bool ConsiderableNeighbour(int neighbourIndex)
		{
			if (Neighbours[neighbourIndex] == null || Neighbours[neighbourIndex].Input.SkipRegression)
				return false;

			switch (neighbourSelectionMethod)
			{
				case NeighbourSelectionCriterion.Valid:
					return Neighbours[neighbourIndex].Output.IntermediateResult !=
						   IntermediateResultStrings.Invalid;

				case NeighbourSelectionCriterion.Positive:
					return Neighbours[neighbourIndex].Output.IntermediateResult ==
						   IntermediateResultStrings.Positive;

				case NeighbourSelectionCriterion.Growth:
					return NeigbourCurveCallIsPositive(neighbourIndex);

			}

			return false;
		}

		// Neighbour curve is considered if it is valid and if its growth is higher as an
		// Arbitrary limit 5 * ValidityCriterion of the actual curve.
		private bool NeigbourCurveCallIsPositive(int neighbourIndex)
		{
			// Growth is Parameters[3], plus Parameters[8] for a Model3 result; e.g. a neighbour
			// growth of 2 and a factor of 0.1 give 0.2, which beats 5 * 0.01 * 3 = 0.15 for a
			// ValidityCriterion of 0.01 and an own growth of 3.
			if (Neighbours[neighbourIndex].Output.IntermediateResult ==
				IntermediateResultStrings.Positive)
			{
				double nb = Neighbours[neighbourIndex].Output.Parameters[3];
				double ta = ExtendedModel.Output.Parameters[3];

				if (Neighbours[neighbourIndex].Output.OptimalModel.GetType() == typeof(Model3))
					nb += Neighbours[neighbourIndex].Output.Parameters[8];
				if (ExtendedModel.Output.OptimalModel.GetType() == typeof(Model3))
					ta += ExtendedModel.Output.Parameters[8];

				return nb * extensionParameterProjectionLimits[neighbourIndex] >
					   5 * ExtendedModel.Input.ValidityCriterion * ta;
			}

			return false;
		}

		/// <summary>
		/// Both the channel's CrosstalkRegressionRequired flag and the base check must hold.
		/// </summary>
		public override bool RegressionRequired()
		{
			return ActualModel.Input.GlobalParameters.CrosstalkRegressionRequired[channelIndex] && 
				   base.RegressionRequired();
		}
	}
}
