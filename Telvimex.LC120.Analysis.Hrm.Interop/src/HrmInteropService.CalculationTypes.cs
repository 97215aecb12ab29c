namespace Telvimex.LC120.Analysis.Hrm.Interop
{
    using System.ComponentModel;


    /// <summary>
    /// The underlying values are what the native side receives, so they must stay as they are.
    /// Linear fits a straight line through the pre- and post-melt regions; Proportional takes each
    /// region at its mean level. The other names are the same two modes under their callers' names.
    /// </summary>
    public enum NormalizationMode
    {
        [Description("Linear")]
        Linear = 0,

        [Description("Linear")]
        CTValueAtReaction = Linear,

        [Description("Proportional")]
        Proportional = 1,

        [Description("Proportional")]
        CTValueAtPlateNormalized = Proportional,

        [Description("Proportional")]
        NormalizedForTemperatureRange = Proportional,

        [Description("Proportional")]
        NormalizingBetweenUserDefinedPoints = Proportional,

        [Description("Proportional")]
        NORMALIZATION_NONE = Proportional
    }
}
