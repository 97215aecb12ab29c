/*
 * String constants for the module: one module identifier and, for each of four views, a displayed
 * caption paired with a separate identifier.
 */
namespace Telvimex.LC120.Analysis.EndpointGenotyping.Constants {
    internal class EndpointGenotypingConstants {
        public const string ModuleId = "EndpointGenotyping";
    }

    /// <summary>
    /// Each caption constant has a matching Id constant, so the shown text and the identifier can
    /// differ.
    /// </summary>
    internal class EndpointGenotypingViews {
        public const string AmplificationFluorescenceTemperatureView = "Amplification Curves";
        public const string AmplificationFluorescenceTemperatureViewId = "AmplificationCurvesView";
        public const string EndpointFluorescenceView = "Scatter Plot";
        public const string EndpointFluorescenceViewId = "EndpointFluorescenceView";
        public const string HeatMapView = "Heat Map";
        public const string HeatMapViewId = "HeatMapView";
        public const string ResultTableView = "Result Table";
        public const string ResultTableViewId = "ResultTableView";
    }
}
