namespace Telvimex.LC120.Infrastructure.Common.Controls.Charts
{
    /// <summary>
    /// Types of analysis chart lines.
    /// </summary>
    public enum AnalysisChartLinesType
    {
        /// <summary>
        /// Amplification lines.
        /// </summary>
        Amplification = 0,

        /// <summary>
        /// Melting lines.
        /// </summary>
        Melting = 1,

        /// <summary>
        /// Melting peaks lines.
        /// </summary>
        MeltingPeaks = 2,

        /// <summary>
        /// The amplification curves (as the Abs Quant amplification view names them).
        /// </summary>
        Normal = Amplification,

        /// <summary>
        /// The melting peaks, drawn as a smoothed curve (as the Abs Quant melting peaks view names them).
        /// </summary>
        Curve = MeltingPeaks,

        // Other names the analysis modules use for the same lines: the amplification curves
        // (Endpoint Genotyping, Qual Detection), the melting peaks (Rel Quant, Tm Calling) and the
        // melting curves (Tm Calling).
        Baseline = Amplification,
        None = Amplification,
        MeltingPeakTemperatureCurve = MeltingPeaks,
        MeltingChartLinesType = MeltingPeaks,
        SplineLine = MeltingPeaks,
        TimeLine = Melting
    }
}
