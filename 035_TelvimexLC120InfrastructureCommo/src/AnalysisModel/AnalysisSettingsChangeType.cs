namespace Telvimex.LC120.Infrastructure.Common.AnalysisModel
{
    /// <summary>
    /// Settings types.
    /// </summary>
    public enum AnalysisSettingsChangeType
    {
        /// <summary>
        /// Default settings.
        /// </summary>
        Default = 0,

        /// <summary>
        /// Settings of the genes changed.
        /// </summary>
        GeneSettings,

        /// <summary>
        /// All settings may have changed.
        /// </summary>
        AllChanged
    }
}
