/*
 * Analysis creation parameters extended with an optional melting step number and the name of the
 * gene to analyze.
 */
using Telvimex.LC120.Infrastructure.Common.AnalysisModel;

namespace Telvimex.LC120.Analysis.Hrm.DataModel
{
    public class HrmCreationParameters : AnalysisCreationParameters
    {
        public int? MeltingStepNumber { get; set; }
        public string GeneToAnalyze { get; set; }
    }
}
