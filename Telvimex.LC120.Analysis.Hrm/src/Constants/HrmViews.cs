/*
 * Holds paired string constants for the HRM analysis views. Each view has a readable title with
 * spaces and a separate identifier without them, so callers can show one and key on the other.
 */
#region using
#endregion

namespace Telvimex.LC120.Analysis.Hrm.Constants
{
    internal class HrmViews
    {        
        /// <summary>
        /// Each title is followed by its Id, which is the title with its spaces removed, except for
        /// the last pair.
        /// </summary>
        public const string ResultTable = "Result Table";
        public const string ResultTableId = "ResultTable";
        public const string AmplificationFluorescence = "Amplification Curves";
        public const string AmplificationFluorescenceId = "AmplificationCurves";
        public const string DifferencePlot = "Difference Plot";
        public const string DifferencePlotId = "DifferencePlot";
        public const string NormalizedMeltingCurves = "Normalized Melting Curves";
        public const string NormalizedMeltingCurvesId = "NormalizedMeltingCurves";
        public const string MeltingCurves = "Melting Curves";
        public const string MeltingCurvesId = "MeltingCurves";
        public const string MeltingPeaks = "Melting Peaks";
        public const string MeltingPeaksId = "MeltingPeaks";
        public const string HeatMapView = "Heat Map";
        public const string HeatMapViewId = "HeatMap";
              
        /// <summary>
        /// This title does not match its Id, so code cannot turn one into the other by adding or
        /// removing spaces.
        /// </summary>
        public const string ShiftedDerivatives = "Normalized Melting Peaks";
        public const string ShiftedDerivativesId = "ShiftedDerivatives";
    }
}
