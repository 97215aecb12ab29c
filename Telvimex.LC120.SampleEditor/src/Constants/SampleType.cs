using System.ComponentModel;

namespace Telvimex.LC120.SampleEditor.Constants
{
    /// <summary>
    /// Sample types, by the BusinessKey of their sample type category (what a sample stores as its
    /// Type). The editor's files name the same types in several ways; each name is kept here with
    /// the value and description of the type it stands for.
    /// </summary>
    public enum SampleType
    {
        [Description("Unknown")]
        Unknown = 0,
        [Description("Unknown")]
        UnknownSampleType = Unknown,
        [Description("Unknown")]
        UNKNWON = Unknown,

        [Description("Standard")]
        Standard = 1,
        [Description("Standard")]
        StandardSampleType = Standard,
        [Description("Standard")]
        STANDARD = Standard,

        [Description("Positive control")]
        PositiveControlSampleType = 2,
        [Description("Positive control")]
        Exogenous = PositiveControlSampleType,

        [Description("Negative control")]
        NegativeControlSampleType = 3,
        [Description("Negative control")]
        NTC = NegativeControlSampleType,

        [Description("Non reverse transcription control")]
        NTCSampleType = 4,
        [Description("Non reverse transcription control")]
        PosCtrl = NTCSampleType,

        /// <summary>
        /// A cleared well: no sample type, left out of the type lists, the table and the report.
        /// </summary>
        [Description("<None>")]
        EMPTY = 5,
        [Description("<None>")]
        VirtualControlType = EMPTY,
        [Description("<None>")]
        RunNotDefined = EMPTY
    }
}
