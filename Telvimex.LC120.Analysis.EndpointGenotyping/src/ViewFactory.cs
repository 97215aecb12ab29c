namespace Telvimex.LC120.Analysis.EndpointGenotyping
{
    using System.Collections.Generic;
    using System.Windows.Forms;

    using Microsoft.Practices.CompositeUI;

    using Telvimex.LC120.Infrastructure.Common.Controls.LayoutView;
    using Telvimex.LC120.Infrastructure.Interface.BusinessEntities;
    using Telvimex.LC120.Infrastructure.Interface.DomainModel;

    /// <summary>
    /// The factory to create and manager default views for the Endpoint Genotyping Analysis.
    /// </summary>
    public class ViewFactory : ViewFactoryBase
    {
        /// <summary>
        /// Available view ids for this analysis.
        /// </summary>
        private readonly ViewInfo[] views = new ViewInfo[]
        {
            new ViewInfo {Title = "Amplification Curves", Id = "AmplificationCurvesView" },
            new ViewInfo {Title = "Scatter Plot", Id = "EndpointFluorescenceView" },
            new ViewInfo {Title = "Heat Map", Id = "HeatMapView" },
            new ViewInfo {Title = "Result Table", Id = "ResultTableView" }
        };

        /// <summary>
        /// Dictionary of the default views for this analysis.
        /// </summary>
        private readonly Dictionary<ViewPosition, string> defaultViews = new Dictionary<ViewPosition, string>
        {
            { ViewPosition.LeftTop, "AmplificationCurvesView" },
            { ViewPosition.RightTop, "EndpointFluorescenceView" },
            { ViewPosition.LeftBottom, "HeatMapView" },
            { ViewPosition.RightBottom, "ResultTableView" },
        };

        /// <summary>
        /// Initializes a new instance of the <see cref="ViewFactory"/> class.
        /// </summary>
        /// <param name="workItem">
        /// The WorkItem the layout is associated with.
        /// </param>
        /// <param name="analyticalViewsControllerBase">The analytical view controller.</param>
        public ViewFactory(WorkItem workItem, AnalyticalViewsControllerBase analyticalViewsControllerBase)
            : base(workItem, analyticalViewsControllerBase)
        {
        }

        /// <summary>
        /// Gets all available views for this analysis type.
        /// </summary>
        protected override IEnumerable<ViewInfo> Views
        {
            get
            {
                // The view IDs here must match the case labels in CreateView and the values in
                // defaultViews, or a view can't be created.
                return this.views;
            }
        }

        /// <summary>
        /// Gets the default layout for this analysis type.
        /// </summary>
        public override Dictionary<ViewPosition, string> DefaultViews
        {
            get
            {
                // Each quadrant maps to an ID from the views array. The scatter plot is registered
                // under the ID "EndpointFluorescenceView".
                return this.defaultViews;
            }
        }

        /// <summary>
        /// Create the view.
        /// </summary>
        /// <param name="id">
        /// identify the view to create
        /// </param>
        /// <returns>
        /// the user control
        /// </returns>
        public override UserControl CreateView(string id)
        {
            switch (id)
            {
                case "AmplificationCurvesView":
                    // AddNew registers the view as a smart part of the WorkItem, so its injected
                    // presenter can use the WorkItem state.
                    var amplificationFluorescenceCycleView = this.WorkItem.SmartParts.AddNew<AmplificationFluorescenceCycleView>();
                    // The controller goes through the presenter down to the chart control of the
                    // view.
                    amplificationFluorescenceCycleView.Presenter.AnalyticalViewsControllerBase = this.AnalyticalViewsControllerBase;
                    return amplificationFluorescenceCycleView;

                case "EndpointFluorescenceView":
                    var endpointFluorescenceView = this.WorkItem.SmartParts.AddNew<EndpointFluorescenceView>();
                    endpointFluorescenceView.Presenter.AnalyticalViewsControllerBase = this.AnalyticalViewsControllerBase;
                    return endpointFluorescenceView;

                case "HeatMapView":
                    // The heat map gets no analytical views controller.
                    return this.WorkItem.SmartParts.AddNew<HeatMapView>();

                case "ResultTableView":
                    var resultTableView = this.WorkItem.SmartParts.AddNew<ResultTableView>();
                    resultTableView.Presenter.AnalyticalViewsControllerBase = this.AnalyticalViewsControllerBase;
                    return resultTableView;

                default:
                    // An unknown ID returns null, so callers must handle a view that was not
                    // created.
                    return null;
            }
        }

        public override bool IsViewAvailable(ViewInfo viewInfo, DimExperiment experiment)
        {
            // Every view in the list is offered for every experiment.
            return true;
        }
    }
}
