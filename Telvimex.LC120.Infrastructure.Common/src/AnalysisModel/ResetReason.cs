namespace Telvimex.LC120.Infrastructure.Common.AnalysisModel
{
    /// <summary>
    /// Defines reasons for calculation data model reset.
    /// </summary>
    public enum ResetReason
    {
        /// <summary>
        /// New instance of data source was initialized.
        /// </summary>
        NewInstance,

        /// <summary>
        /// Domain model was changed.
        /// </summary>
        DomainModelChanged,

        /// <summary>
        /// Data model loaded from file.
        /// </summary>
        LoadedFromFile,

        /// <summary>
        /// Bulk editted is performed.
        /// </summary>
        MultipleItemEdit
    }
}
