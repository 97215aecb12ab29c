using System.ComponentModel;

namespace Telvimex.LC120.Infrastructure.Interface.Constants
{
    /// <summary>
    /// Enumeration values for sample type constants.
    /// </summary>
    public enum SampleType
    {
        [Description("Unknown")]
        Unknown = 0,
        [Description("Standard")]
        Standard = 1,
        [Description("Positive control")]
        PositiveControl = 2,
        [Description("Negative control")]
        NegativeControl = 3,
        [Description("Non reverse transcription control")]
        NonReverseTranscription = 4,
        /// <summary>
        /// Shown as "&lt;None&gt;". Because Unknown is zero, an unset field reads as Unknown, not
        /// as NoTargetPresent.
        /// </summary>
        [Description("<None>")]
        NoTargetPresent = 5
    }
}
