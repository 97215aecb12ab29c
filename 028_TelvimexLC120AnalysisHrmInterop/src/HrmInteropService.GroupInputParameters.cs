namespace Telvimex.LC120.Analysis.Hrm.Interop
{
    /// <summary>
    /// Ids used in inputIDs for grouping; they must match the ids from
    /// GetAvailableGroupInputParameterList.
    /// </summary>
    public enum GroupInputParameterEnum
    {
        LowerTemp1stInterval = 1000,
        HigherTemp1stInterval = 1001,
        LowerTemp2ndInterval = 1002,
        HigherTemp2ndInterval = 1003,
        SensitivityTM = 1005,
        SensitivityMorph = 1006,
        DefaultX2X3Distance = 1008,
        DefaultIntervalWidth = 1009
    }
}
