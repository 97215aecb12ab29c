namespace Telvimex.LC120.Analysis.AbsQuant.Constants
{
    /// <summary>
    /// Module-wide constants for this analysis.
    /// </summary>
    class AbsQuantConstants
    {
        /// <summary>
        /// Module identifier used for localization
        /// </summary>
        public const string ModuleId = "AbsQuant";
    }

    /// <summary>
    /// Display names and IDs of the analysis views; each name constant pairs with the ID constant
    /// below it.
    /// </summary>
    class AbsQuantViews
    {
        /// <summary>
        /// View name for Amplification.
        /// </summary>
        public const string Amplification = "Amplification Curves";

        /// <summary>
        /// View ID for Amplification.
        /// </summary>
        public const string AmplificationId = "AmplificationCurves";

        /// <summary>
        /// View name for Melting Peaks.
        /// </summary>
        public const string MeltingPeaksView = "Melting Peaks";

        /// <summary>
        /// View ID for Melting Peaks.
        /// </summary>
        public const string MeltingPeaksViewId = "MeltingPeaksView";

		/// <summary>
		/// View name for Heat Map.
		/// </summary>
		public const string PlateView = "Heat Map";

		/// <summary>
		/// View ID for Plate View.
		/// </summary>
		public const string PlateViewId = "HeatMap";

        /// <summary>
        /// View name for Result Table.
        /// </summary>
        public const string ResultTable = "Result Table";

        /// <summary>
        /// View ID for Result Table.
        /// </summary>
        public const string ResultTableId = "ResultTable";

        /// <summary>
        /// View name for Standard Curves.
        /// </summary>
        public const string StandardCurves = "Standard Curves";

        /// <summary>
        /// View ID for Standard Curves.
        /// </summary>
        public const string StandardCurvesId = "StandardCurves";

        /// <summary>
        /// View name for Cq Bars.
        /// </summary>
        public const string CqBars = "Cq Bars";

        /// <summary>
        /// View ID for Cq Bars.
        /// </summary>
        public const string CqBarsId = "CqBars";
    }
}
