namespace Telvimex.LC120.Analysis.QualDetection.Constants
{
	/// <summary>
	/// Contains all constants that are used throughout the module.
	/// </summary>
	class QualDetectionConstants
	{
		/// <summary>
		/// Contains the ModuleId
		/// </summary>
		public const string ModuleId = "QualDetection";
	}

	/// <summary>
	/// Contains all constants for views
	/// </summary>
	class QualDetectionViews
	{
		/// <summary>
		/// Localizable caption of the <see cref="Presentation.Controls.QualDetectionAmplificationCurvesViewUserControl">Amplification Chart</see>.
		/// </summary>
		public const string Amplification = "Amplification Curves";

		/// <summary>
		/// Id of the <see cref="Presentation.Controls.QualDetectionAmplificationCurvesViewUserControl">Amplification Chart</see>.
		/// </summary>
		public const string AmplificationId = "AmplificationCurves";

		/// <summary>
		/// Localizable caption of the <see cref="Presentation.Controls.QualDetectionPlateViewUserControl">Plate View</see>.
		/// </summary>
		public const string PlateView = "Heat Map";
		
		/// <summary>
        /// Id of the <see cref="Presentation.Controls.QualDetectionPlateViewUserControl">Plate View</see>.
		/// </summary>
		public const string PlateViewId = "HeatMap";

		/// <summary>
		/// Localizable caption of the <see cref="Presentation.Controls.QualDetectionResultTableViewUserControl">Result Table</see>.
		/// </summary>
		public const string ResultTable = "Result Table";

		/// <summary>
        /// Id of the <see cref="Presentation.Controls.QualDetectionResultTableViewUserControl">Result Table</see>.
		/// </summary>
		public const string ResultTableId = "ResultTable";

		/// <summary>
       	/// Localizable caption of the <see cref="Presentation.Controls.QualDetectionCombinedCallHeatMapViewUserControl">Combined Call Heat Map</see>.
		/// </summary>
		public const string CombinedCallHeatMapView = "Combined Call Heat Map";

		/// <summary>
        /// Id of the <see cref="Presentation.Controls.QualDetectionCombinedCallHeatMapViewUserControl">Combined Call Heat Map</see>.
		/// </summary>
		public const string CombinedCallHeatMapViewId = "CombinedCallHeatMap";

	}
}
