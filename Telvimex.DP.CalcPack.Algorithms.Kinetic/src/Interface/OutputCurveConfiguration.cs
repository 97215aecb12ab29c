/*
 * Describes how one output curve is derived: its data source, normalization, which corrections are
 * applied, units, outlier handling, cropping and AFS correction. The defaults select the input
 * data with nothing applied. HasOriginalYDataPoints reports whether the chosen settings leave the
 * y values as they came in, and ToString packs all settings into one dotted text.
 */
using System;

namespace Telvimex.DP.CalcPack.Algorithms.Kinetic.Interface
{
	public class OutputCurveConfiguration
	{
		public enum DataType
		{
			InputData,
			Model,
			ModelInputDataAverage,
			ModelInputDataWeightedAverage,
		}
		public enum OutlierHandlingType
		{
			Keep,
			Interpolate,
			LeaveGap
		}
		public enum NormalizationType
		{
			None,
			BaselineSubstractedInterceptNormed,
			BaselineSubstractedGrowthNormed,
			BaselineSubstractedNoiseNormed,
			BaselineSubstracted,
			BaselineGrowthMixed,
		}
		/// <summary>
		/// These defaults make HasOriginalYDataPoints true, because the input data is used with no
		/// normalization, no corrections, linear units and outliers kept.
		/// </summary>
		public OutputCurveConfiguration()
		{
			DataTypeSelection = DataType.InputData;
			NormalizationTypeSelection = NormalizationType.None;
			CrosstalkCorrected = false;
			StepCorrected = false;
			JumpCorrected = false;
			SideEffectCorrected = false;
			UseLogarithmicUnits = false;
			OutlierHandlingSelection = OutlierHandlingType.Keep; 
			Cropped = false;
			AfsCorrected = false;
		}

		public DataType DataTypeSelection { get; set; }

		public NormalizationType NormalizationTypeSelection { get; set; }

		public Boolean CrosstalkCorrected { get; set; }
		public Boolean StepCorrected { get; set; }
		public Boolean JumpCorrected { get; set; }
		public Boolean SideEffectCorrected { get; set; }
		public Boolean UseLogarithmicUnits { get; set; }
		public OutlierHandlingType OutlierHandlingSelection { get; set; }
		public Boolean Cropped { get; set; }
		public Boolean AfsCorrected { get; set; }

		/// <summary>
		/// Cropped and the LeaveGap choice are not checked, since they can drop points without
		/// changing the y values of the rest. Interpolate is checked because it writes new y values
		/// at outlier positions.
		/// </summary>
		public Boolean HasOriginalYDataPoints
		{
			get
			{
				return (
						(DataTypeSelection == DataType.InputData) &&
						(NormalizationTypeSelection == NormalizationType.None) &&
						(CrosstalkCorrected == false) &&
						(StepCorrected == false) &&
						(JumpCorrected == false) &&
						(SideEffectCorrected == false) &&
						(UseLogarithmicUnits == false) &&
						(OutlierHandlingSelection != OutlierHandlingType.Interpolate) &&
						(AfsCorrected == false));
			}
		}

		#region ToString()
		/// <summary>
		/// With the default settings this gives
		/// "InputData.None.CC:False.Step:False.Jump:False.Devi:False.Unit:Dec.Outliers:Keep.Crop:False.AFS:False".
		/// </summary>
		public override String ToString()
		{
			String s = String.Empty;
			s += DataTypeSelection.ToString();
			s += "." + NormalizationTypeSelection;
			s += ".CC:" + CrosstalkCorrected;
			s += ".Step:" + StepCorrected;
			s += ".Jump:" + JumpCorrected;
			s += ".Devi:" + SideEffectCorrected;
			s += ".Unit:" + (UseLogarithmicUnits ? "Log" : "Dec");
			s += ".Outliers:" + OutlierHandlingSelection;
			s += ".Crop:" + Cropped;
			s += ".AFS:" + AfsCorrected;
			return s;
		}
		#endregion ToString()
	}
}
