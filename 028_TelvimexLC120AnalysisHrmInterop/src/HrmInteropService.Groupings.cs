namespace Telvimex.LC120.Analysis.Hrm.Interop
{
    /// <summary>
    /// Grouping codes shared with the native side; regular groups start at 101, special states sit
    /// below, and -1 marks unassigned.
    /// </summary>
    public enum GroupingEnum
    {
        NotDefined = -1,
        Negative = 1,
        Unknown = 2,
        Invalid = 3,
        Group1 = 101,
        Group2 = 102,
        Group3 = 103,
        Group4 = 104,
        Group5 = 105,
        Group6 = 106,
        Group7 = 107,
        Group8 = 108,
        Group9 = 109,
        Group10 = 110,
        Group11 = 111,
        Group12 = 112
    }
}
