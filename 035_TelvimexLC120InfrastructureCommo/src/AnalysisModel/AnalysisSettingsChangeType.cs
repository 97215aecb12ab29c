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
        Default = 0
    }
}
