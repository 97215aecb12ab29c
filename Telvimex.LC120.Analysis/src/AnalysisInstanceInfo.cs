/*
 * Groups one analysis instance's identifier with its module identifier and that module's data.
 */
namespace Telvimex.LC120.Analysis
{
    using Telvimex.LC120.Infrastructure.Interface.BusinessEntities;

    internal class AnalysisInstanceInfo
    {
        public string AnalysisInstanceId { get; set; }

        public string ModuleId { get; set; }

        public ModuleData Data { get; set; }
    }
}
