namespace Telvimex.LC120.Analysis.Hrm.Interop
{
    /// <summary>
    /// Passed as maxNumberOfGroups of CalculateGroupingData. AdvancedGrouping (0) lets the library
    /// find the number of groups itself (at most 12); a positive number would cap it.
    /// </summary>
    public enum GroupInputMethodEnum
    {
        AdvancedGrouping = 0
    }
}
