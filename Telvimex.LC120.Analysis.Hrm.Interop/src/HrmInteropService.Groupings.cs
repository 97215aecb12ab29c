namespace Telvimex.LC120.Analysis.Hrm.Interop
{
    /// <summary>
    /// Grouping codes shared with the native side; regular groups start at 101, special states sit
    /// below, and -1 marks unassigned. Callers name the same code in several ways; those names are
    /// aliases of one value.
    /// </summary>
    public enum GroupingEnum
    {
        /// <summary>
        /// Unassigned: the library places such samples (negatives, grouping).
        /// </summary>
        NotDefined = -1,
        Auto = NotDefined,
        NoGroup = NotDefined,

        Negative = 1,
        NEGATIVE = Negative,
        GROUPING_NEGATIVE = Negative,
        GROUPING_CONTROL_NEGATIVE = Negative,
        HrmNegativeControl = Negative,

        /// <summary>
        /// Samples the calculation leaves out (Ignored, the Unknown code) are left out of the analysed
        /// views and of the references.
        /// </summary>
        Excluded = Unknown,
        Pipette = Unknown,

        /// <summary>
        /// The standard group of samples in no genotype group; the library keeps it as it is.
        /// </summary>
        Unknown = 2,
        Ignored = Unknown,
        GROUPING_NOT_DEFINED = Unknown,
        GROUPING_DEFAULT = Unknown,
        GROUPING_CONTROL_POSITIVE = Unknown,
        Positive = Unknown,
        Standard = Unknown,
        Empty = Unknown,
        NonGrouping = Unknown,
        CalibratorGroup = Unknown,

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
        Group12 = 112,

        User1 = Group1,
        User2 = Group2,
        User3 = Group3,
        User4 = Group4,
        User5 = Group5,
        User6 = Group6,
        User7 = Group7,
        User8 = Group8,
        User9 = Group9,
        User10 = Group10,
        User11 = Group11,
        User12 = Group12,

        GROUP_1 = Group1,
        GROUP_2 = Group2,
        GROUP_3 = Group3,
        GROUP_4 = Group4,
        GROUP_5 = Group5,
        GROUP_6 = Group6,
        GROUP_7 = Group7,
        GROUP_8 = Group8,
        GROUP_9 = Group9,
        GROUP_10 = Group10,
        GROUP_11 = Group11,
        GROUP_12 = Group12
    }
}
