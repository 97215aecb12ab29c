namespace Telvimex.LC120.Analysis.TmCalling.Constants
{
    /// <summary>
    /// Tm Calling views names constants.
    /// </summary>
    class TmCallingViews
    {
        #region Public fields

        /// <summary>
        /// Plate overview view name. It is a virtual view(doesn't have view model).
        /// Used in MainView window as default naming for a main work area.
        /// </summary>
        public const string PlateView = "Heat Map";

        /// <summary>
        /// Plate overview view internal id. It is a virtual view(doesn't have view model).
        /// Used in MainView window as default naming for a main work area.
        /// </summary>
        public const string PlateViewId = "PlateViewView";

        /// <summary>
        /// Melting curves graph view name.
        /// </summary>
        public const string MeltingCurvesView = "Melting Curves";

        /// <summary>
        /// Melting curves graph view internal id.
        /// </summary>
        public const string MeltingCurvesViewId = "MeltingCurvesView";

        /// <summary>
        /// Amplification curves graph view name.
        /// </summary>
        public const string Amplification = "Amplification Curves";

        /// <summary>
        /// Amplification curves graph view internal id.
        /// </summary>
        public const string AmplificationId = "AmplificationCurves";

        /// <summary>
        /// Melting Peaks view name.
        /// </summary>
        public const string MeltingPeaksView = "Melting Peaks";

        /// <summary>
        /// Melting Peaks view internal id.
        /// </summary>
        public const string MeltingPeaksViewId = "MeltingPeaksView";

        /// <summary>
        /// Calibrator Peaks view name.
        /// </summary>
        public const string CalibratorPeaksView = "Melting Peaks Calibrator";

        /// <summary>
        /// Calibrator Peaks view internal id.
        /// </summary>
        public const string CalibratorPeaksViewId = "MeltingPeaksCalibratorView";

        /// <summary>
        /// Result table view name.
        /// </summary>
        public const string ResultTableView = "Result Table";

        /// <summary>
        /// Result table view internal id.
        /// </summary>
        public const string ResultTableViewId = "ResultTableView";

        #endregion
    }
}
