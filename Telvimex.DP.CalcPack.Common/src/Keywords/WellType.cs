namespace Telvimex.DP.CalcPack.Common.Keywords
{
    /// <summary>
    /// Describes a type of a well
    /// </summary>
    public enum WellType
    {
        /// <summary>
        /// Sample well
        /// </summary>
        Sample,

        /// <summary>
        /// Positive control well
        /// </summary>
        PositiveControl,

        /// <summary>
        /// Negative control well
        /// </summary>
        NegativeControl
    }
}
