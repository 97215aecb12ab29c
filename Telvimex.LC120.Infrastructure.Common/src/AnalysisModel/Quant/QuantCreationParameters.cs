/*
 * Adds an optional melting step number to the analysis creation parameters; it may be left null.
 */
namespace Telvimex.LC120.Infrastructure.Common.AnalysisModel.Quant
{
	public class QuantCreationParameters : AnalysisCreationParameters
	{
		public int? MeltingStepNumber { get; set; }
	}
}
