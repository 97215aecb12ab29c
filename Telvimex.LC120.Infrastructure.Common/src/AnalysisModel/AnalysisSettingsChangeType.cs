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
        AllChanged,

        // Other names the analysis modules use for the same changes: nothing said (Endpoint
        // Genotyping), a threshold dragged in the amplification chart (Qual Detection, Rel Quant),
        // the settings dialog applied (Qual Detection, Rel Quant, Tm Calling).
        NotSpecified = Default,
        ThresholdsEdited = GeneSettings,
        AnalysisStyleChanged = GeneSettings,
        Removed = AllChanged,
        SettingsChanged = AllChanged,
        Any = AllChanged,

        // The same, as the HRM analysis names it (its own change type says what changed); the
        // value is never shown nor stored.
        Updated = AllChanged,
        AffectsResultsAndDiagram = AllChanged,
        DataBasedSettings = AllChanged,
        AnalysisDelegated = AllChanged
    }
}
