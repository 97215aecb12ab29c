/*
 * Holds the results computed for one input curve. The constructor runs Initialize, which creates a
 * fresh message list, curve list and project calculator, and records a message when the input asks
 * to skip regression. It also sets every numeric result to NaN and both result strings to the
 * invalid marker, so a result the calculation never fills reads as NaN or invalid. The
 * optimal-model properties read through OptimalModel and fall back to fixed defaults while no
 * model is set.
 */
using System;
using System.Collections.Generic;
using Telvimex.DP.CalcPack.Algorithms.Kinetic.Calculation.Models;
using Telvimex.DP.CalcPack.Algorithms.Kinetic.ErrorHandling;
using Telvimex.DP.CalcPack.Algorithms.Kinetic.Projects;

namespace Telvimex.DP.CalcPack.Algorithms.Kinetic.Interface
{
	public class Output
	{
		public Double Ct1;
		public Double Ct2;

		#region Constructors
		public Output(Input input)
		{
			Initialize(input);
		}
		#endregion Constructors

		#region Initialize
		/// <summary>
		/// Initialize does not touch NumberOfIterations, NumberOfOutliers,
		/// SchwarzInformationCriterion, IntermediateResultFailureReason, OptimalModel or
		/// ParentOutputSet. On a new object these keep their type defaults (0 or null), and on a
		/// repeated call they keep their earlier values.
		/// </summary>
		public void Initialize(Input input)
		{
			MessageList = new MessageList();
			OutputCurves = new List<OutputCurve>();
			ProjectSpecificOutputsCalculator = new Projects.Projects();

			// The message list is created just above, so the skip message is its first entry.
			if(input.SkipRegression)
				MessageList.Add(ErrorCode.FlatCurveSkippedRegression, OutputMessages.FlatCurveSkippedRegression);

			// Set properties to values as defined in design
			IntermediateResult = IntermediateResultStrings.Invalid;
			QualitativeResult = IntermediateResultStrings.Invalid;
			JumpHeight = Double.NaN;
			JumpCycle = Double.NaN;
			AmplificationEfficiency = Double.NaN;
			BaselineVariationValue = Double.NaN;
			Ct1 = Double.NaN;
			Ct2 = Double.NaN;
			DeltaCt = Double.NaN;
			Drift = Double.NaN;
			EndpointRelativeIncrease = Double.NaN;
			FValue = Double.NaN;
			MaximalRelativeSlope = Double.NaN;
			MeritValue = Double.NaN;
			RelativeFluorescenceIncrease = Double.NaN;
			RelativeValidityValue = Double.NaN;
			SignalToNoise = Double.NaN;
			StandardErrorCt1 = Double.NaN;
			StandardErrorCt2 = Double.NaN;
			StandardErrorModelFit = Double.NaN;
			StepHeight = Double.NaN;
			Titer = Double.NaN;
			ValidityValue = Double.NaN;
			OutlierLocations = new List<Double>();
		}
		#endregion Initialize

		#region Properties
		public ModelBase OptimalModel { get; set; }
		/// <summary>
		/// Yields -1 while OptimalModel is null, so a caller can tell "no model" apart from a real
		/// model Id.
		/// </summary>
		public Int32 OptimalModelIndex
		{
			get
			{
				if(OptimalModel != null)
					return OptimalModel.Id;
				else
					return -1;
			}
		}
		/// <summary>
		/// The fallback of 12 matches the length of the zero array that Parameters returns when
		/// there is no model.
		/// </summary>
		public Int32 OptimalNumberOfParameters
		{
			get
			{
				if(OptimalModel != null)
					return OptimalModel.GetNumberOfParameters();
				else
					return 12;
			}
		}
		/// <summary>
		/// With no model, each read builds a new array of twelve zeros, so anything written into it
		/// is lost on the next read. With a model, it returns whatever the model's Parameters
		/// property gives.
		/// </summary>
		public Double[] Parameters
		{
			get
			{
				if(OptimalModel != null)
					return OptimalModel.Parameters;
				else
					return new Double[12];
			}
		}
		public Int32 NumberOfIterations { get; set; }
		public MessageList MessageList { get; set; }
		public Int32 NumberOfOutliers { get; set; }
		public List<Double> OutlierLocations { get; set; }
		public Double StepHeight { get; set; }
		public Double JumpHeight { get; set; }
		public Double JumpCycle { get; set; }
		public Double FValue { get; set; }
		public Double RelativeFluorescenceIncrease { get; set; }
		public Double MaximalRelativeSlope { get; set; }
		public Double EndpointRelativeIncrease { get; set; }
		public Double AmplificationEfficiency { get; set; }
		public Double MeritValue { get; set; }
		public Double ValidityValue { get; set; }
		public Double RelativeValidityValue { get; set; }
		public Double StandardErrorModelFit { get; set; }
		public Double StandardErrorCt1 { get; set; }
		public Double StandardErrorCt2 { get; set; }
		public Double SchwarzInformationCriterion { get; set; }
		public Double BaselineVariationValue { get; set; }
		public Double SignalToNoise { get; set; }
		public Double Drift { get; set; }

		public Projects.Projects ProjectSpecificOutputsCalculator { get; set; }

		public Double Titer { get; set; }
		public Double DeltaCt { get; set; }

		public String IntermediateResult { get; set; }
		public String QualitativeResult { get; set; }
		public String IntermediateResultFailureReason { get; set; }
		
		// Reference to the parent OutputSet
		public OutputSet ParentOutputSet { get; set; }
		public List<OutputCurve> OutputCurves { get; set; }
		#endregion Properties
	}
}
