/*
 * Holds the display captions and matching identifiers for the views of the relative quantification
 * module. Each view has one caption constant and one Id constant.
 */
using System.Diagnostics.CodeAnalysis;
using Telvimex.DMCore.CUI;

namespace Telvimex.LC120.Analysis.RelQuant.Constants
{
/// <summary>
/// This contains all the Smart Part View Ids  for the relative quantification module.
/// </summary>
    internal class RelQuantViews
    {
        public const string AmplificationFluorescenceCycleView = "Amplification Curves";
        public const string AmplificationFluorescenceCycleViewId = "AmplificationCurvesView";
        /// <summary>
        /// These two constants carry the same caption and id strings as the StandardCurvesView pair
        /// below. Code that matches views by string value therefore sees both names as one view.
        /// </summary>
        public const string EndpointFluorescenceView = "Standard Curves";
        public const string EndpointFluorescenceViewId = "StandardCurvesView";
        public const string HeatMapView = "Heat Map";
        public const string HeatMapViewId = "HeatMapView";
        public const string MeltingPeaksView = "Melting Peaks";
        public const string MeltingPeaksViewId = "MeltingPeaksView";
        public const string RatioBarsView = "Ratio Bars";
        public const string RatioBarsViewId = "RatioBarsView";
        public const string ResultTableView = "Result Table";
        public const string ResultTableViewId = "ResultTableView";
        public const string StandardCurvesView = "Standard Curves";
        public const string StandardCurvesViewId = "StandardCurvesView";
        public const string CqBars = "Cq Bars";
        public const string CqBarsId = "CqBars";
    }
}
