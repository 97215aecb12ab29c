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
        // Other names the callers use for the same sample types carry the same description, as
        // sample types are stored and compared by their description. The RelQuant serializer maps
        // its names onto the stored schema names one to one (ComparativeCalibrator is stored as
        // NegativeControl, and so on).
        [Description("Unknown")]
        Undefined = Unknown,
        [Description("Unknown")]
        Sample = Unknown,
        [Description("Unknown")]
        RatioOfUnknownsName = Unknown,
        [Description("Standard")]
        Standard = 1,
        [Description("Standard")]
        StandardSample = Standard,
        [Description("Standard")]
        SearchedTarget = Standard,
        [Description("Standard")]
        LinearityC = Standard,
        [Description("Standard")]
        Mix = Standard,
        [Description("Standard")]
        StudyReferenceName = Standard,
        [Description("Positive control")]
        PositiveControl = 2,
        [Description("Positive control")]
        Positive = PositiveControl,
        [Description("Positive control")]
        ExpressionGroup = PositiveControl,
        [Description("Positive control")]
        Exogenous = PositiveControl,
        [Description("Negative control")]
        NegativeControl = 3,
        [Description("Negative control")]
        Negative = NegativeControl,
        [Description("Negative control")]
        NTC = NegativeControl,
        [Description("Negative control")]
        NonTemplateControl = NegativeControl,
        [Description("Negative control")]
        ComparativeCalibrator = NegativeControl,
        [Description("Negative control")]
        RefGene = NegativeControl,
        [Description("Non reverse transcription control")]
        NonReverseTranscription = 4,
        [Description("Non reverse transcription control")]
        NRC = NonReverseTranscription,
        [Description("Non reverse transcription control")]
        NegativeReverseControl = NonReverseTranscription,
        [Description("Non reverse transcription control")]
        ExpressionCalibrator = NonReverseTranscription,
        /// <summary>
        /// Shown as "&lt;None&gt;". Because Unknown is zero, an unset field reads as Unknown, not
        /// as NoTargetPresent.
        /// </summary>
        [Description("<None>")]
        NoTargetPresent = 5,
        [Description("<None>")]
        ComparativeGroup = NoTargetPresent
    }
}
