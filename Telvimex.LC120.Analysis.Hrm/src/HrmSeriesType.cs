/*
 * Selects which curve family a chart builds; ShiftedDerivatives passes ShiftedDerivatives to
 * HrmChartSeriesCreator.
 */
namespace Telvimex.LC120.Analysis.Hrm
{
    public enum HrmSeriesType
    {
        Amplification = 0,

        Melting = 1,

        MeltingPeaks = 2,

        Difference = 3,

        Shifted = 4,

        ShiftedDerivatives = 5,

        Normalized = 6,
    }
}
