/*
 * Describes the four views of a qualitative detection analysis layout and where each opens by
 * default, and creates them on request. The same string ids link the view list, the default
 * positions and the cases in CreateView, so an id that lacks a matching case makes CreateView
 * return null. Views are created through the work item's smart parts, so their injected
 * dependencies, such as presenters, are built with them.
 */
namespace Telvimex.LC120.Analysis.QualDetection
{
    using System.Collections.Generic;
    using System.Windows.Forms;

    using Microsoft.Practices.CompositeUI;

    using Telvimex.LC120.Infrastructure.Common.Controls.LayoutView;
    using Telvimex.LC120.Infrastructure.Interface;
    using Telvimex.LC120.Infrastructure.Interface.BusinessEntities;

    using ViewInfo = Telvimex.LC120.Infrastructure.Common.Controls.LayoutView.ViewInfo;

    internal class ViewFactory : ViewFactoryBase
    {
        /// <summary>
        /// No view is single-instance, so each may be opened more than once.
        /// </summary>
        private readonly ViewInfo[] views =
            {
                new ViewInfo { Title = "Amplification Curves", Id = "AmplificationCurves", IsSingleInstance = false },
                new ViewInfo { Title = "Heat Map", Id = "HeatMap", IsSingleInstance = false },
                new ViewInfo { Title = "Combined Call Heat Map", Id = "CombinedCallHeatMap", IsSingleInstance = false },
                new ViewInfo { Title = "Result Table", Id = "ResultTable", IsSingleInstance = false }
            };


        /// <summary>
        /// Maps each layout position to the id of the view it shows by default; every id here
        /// appears in views above.
        /// </summary>
        private readonly Dictionary<ViewPosition, string> defaultViews =
            new Dictionary<ViewPosition, string>
                {
                    { ViewPosition.Left, "AmplificationCurves" },
                    { ViewPosition.Right, "CombinedCallHeatMap" },
                    { ViewPosition.RightTop, "HeatMap" },
                    { ViewPosition.RightBottom, "ResultTable" }
                };



        protected override IEnumerable<ViewInfo> Views
        {
            get
            {
                return this.views;
            }
        }

        public override Dictionary<ViewPosition, string> DefaultViews
        {
            get
            {
                return this.defaultViews;
            }
        }

        public ViewFactory(WorkItem workItem, AnalyticalViewsControllerBase analyticalViewsControllerBase)
            : base(workItem, analyticalViewsControllerBase)
        {
        }

        /// <summary>
        /// Only the amplification curve and result table views get the analysis controller here,
        /// through their presenters; the combined call heat map presenter takes it from its work
        /// item instead. An unknown id returns null.
        /// </summary>
        public override UserControl CreateView(string id)
        {
            switch (id)
            {
                case "AmplificationCurves":
                    var amplificationFluorescenceCycle = this.WorkItem.SmartParts.AddNew<AmplificationFluorescenceCycle>();
                    amplificationFluorescenceCycle.Presenter.AnalyticalViewsControllerBase = this.AnalyticalViewsControllerBase;

                    return amplificationFluorescenceCycle;
                case "HeatMap":
                    return this.WorkItem.SmartParts.AddNew<HeatMapView>();
                case "CombinedCallHeatMap":
                    return this.WorkItem.SmartParts.AddNew<CombinedCallHeatMapView>();
                case "ResultTable":
                    var resultTableView = this.WorkItem.SmartParts.AddNew<ResultTableView>();
                    resultTableView.Presenter.AnalyticalViewsControllerBase = this.AnalyticalViewsControllerBase;

                    return resultTableView;
            }
            return null;
        }

        /// <summary>
        /// Every view is offered for every experiment, and neither argument is read.
        /// </summary>
        public override bool IsViewAvailable(ViewInfo viewInfo, Telvimex.LC120.Infrastructure.Interface.DomainModel.DimExperiment experiment)
        {
            // all views available
            return true;
        }
    }
}
