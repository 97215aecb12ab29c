namespace Telvimex.LC120.Analysis.RelQuant.DataModel
{
	#region class GeneReferenceData
	/// <summary>
	/// Saves data (of Relative Quantitation reference-marked genes)
	/// </summary>
	public class GeneReferenceData
	{
		#region Properties
		/// <summary>
		/// Plain holder with no validation; any mean or variance value is accepted as set.
		/// </summary>
		public double CqMean
		{
			get;
			set;
		}
		public double CqVariance
		{
			get;
			set;
		}
		public RelQuantGeneSettings Gene
		{
			get;
			set;
		}
		#endregion
	}
	#endregion
}
