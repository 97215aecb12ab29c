/*
 * Extends the common analysis creation parameters with an optional melting step number; null
 * leaves it unset.
 */
using Telvimex.LC120.Infrastructure.Common.AnalysisModel;

namespace Telvimex.LC120.Analysis.TmCalling.DataModel
{
    public class TmCallingCreationParameters : AnalysisCreationParameters
    {
        public int? MeltingStepNumber { get; set; }
    }
}
