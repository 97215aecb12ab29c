#region Using Directives
using Telvimex.LC120.Analysis.RelQuant.DataModel.Schemas.RelQuantCalculated;
using Telvimex.LC120.Analysis.RelQuant.DataModel.Schemas.RelQuantGeneral;
using Telvimex.LC120.Infrastructure.Common.AnalysisModel.Quant;
#endregion

namespace Telvimex.LC120.Analysis.RelQuant.DataModel
{
	/// <summary>
	/// The relative analysis data container.
	/// </summary>
	public class RelQuantAnalysisDataContainer : QuantAnalysisDataContainer<RelQuantDataSource, RelQuantGeneSettings, RelQuantSampleSettings, RelQuantStatisticalRow>
	{
		#region Properties
		/// <summary>
		/// Gets/sets the data, loaded from general schema
		/// </summary>
		/// <value>The general loaded data.</value>
		public relQuantDataModelGeneralType GeneralLoadedData { get; set; }

		/// <summary>
		/// Gets/sets the data, loaded from calculated schema
		/// </summary>
		/// <value>The calculated loaded data.</value>
		public relQuantDataModelCalculatedType CalculatedLoadedData { get; set; }
		#endregion
	}
}
