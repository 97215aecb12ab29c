/*
 * Numeric IDs of grouping input parameters, passed with their values as the inputIDs and
 * inputValues arrays of CalculateGroupingData.
 */
namespace Telvimex.LC120.Analysis.Hrm.Interop
{
    public enum GroupInputParameterEnum
    {
        PreMeltRegionStart = 1000,
        ActiveMeltRegionStart = 1001,
        ActiveMeltRegionEnd = 1002,
        PostMeltRegionEnd = 1003,
        SensitivityTm = 1005,
        SensitivityMorph = 1006,
        DistanceFactor = 1008,
        CurveJumpWidth = 1009
    }
}
