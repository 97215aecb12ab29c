/*
 * Builds the relative quantification analysis views on request. A fixed catalogue of view
 * descriptors and a default layout for four positions are exposed to ViewFactoryBase, and
 * CreateView turns a descriptor id into a control. Each created view is added as a smart part of
 * the work item. For every view except the heat map, the shared analytical views controller is
 * then handed to the view's presenter, which forwards it to the view. IsViewAvailable reports only
 * the melting peaks view as unavailable, and only for an experiment that has raw data but no
 * melting data.
 */
namespace Telvimex.LC120.Analysis.RelQuant
{
    using System.Collections.Generic;
    using System.Windows.Forms;
    using Microsoft.Practices.CompositeUI;
    using Telvimex.LC120.Analysis.RelQuant.Views;
    using Telvimex.LC120.Infrastructure.Common.Controls.LayoutView;
    using Telvimex.LC120.Infrastructure.Interface.BusinessEntities;
    using Telvimex.LC120.Infrastructure.Interface.DomainModel;

    internal class ViewFactory : ViewFactoryBase
    {
        /// <summary>
        /// Catalogue of seven views. Each Id must match a case in CreateView, or CreateView returns
        /// null for it. Only Melting Peaks is flagged single-instance.
        /// </summary>
        private readonly ViewInfo[] views =
            {
                new ViewInfo
                    {
                        Title = "Amplification Curves",
                        Id = "AmplificationCurvesView",
                        IsSingleInstance = false
                    },
                new ViewInfo { Title = "Ratio Bars", Id = "RatioBarsView", IsSingleInstance = false },
                new ViewInfo { Title = "Result Table", Id = "ResultTableView", IsSingleInstance = false },
                new ViewInfo
                    {
                        Title = "Standard Curves",
                        Id = "StandardCurvesView",
                        IsSingleInstance = false
                    },
                new ViewInfo { Title = "Melting Peaks", Id = "MeltingPeaksView", IsSingleInstance = true },
                new ViewInfo { Title = "Heat Map", Id = "HeatMapView", IsSingleInstance = false },
                new ViewInfo { Title = "Cq Bars", Id = "CqBars", IsSingleInstance = false }
            };

        /// <summary>
        /// Default layout mapping four positions to catalogue ids, so each id here must also be
        /// handled by CreateView.
        /// </summary>
        private readonly Dictionary<ViewPosition, string> defaultViews = new Dictionary<ViewPosition, string>
            {
                { ViewPosition.TopLeft, "AmplificationCurvesView" },
                { ViewPosition.TopRight, "RatioBarsView" },
                { ViewPosition.BottomLeft, "HeatMapView" },
                { ViewPosition.BottomRight, "ResultTableView" }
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
        /// Each call adds a new control to the work item. An unknown id falls through to default
        /// and yields null, so callers must cope with a missing view.
        /// </summary>
        public override UserControl CreateView(string id)
        {
            switch (id)
            {
                case "AmplificationCurvesView":
                    // AddNew builds the view through the work item, which fills its [CreateNew]
                    // Presenter property; that presenter must exist before the controller can be
                    // assigned through it on the next line.
                    var ampCurveView = this.WorkItem.SmartParts.AddNew<AmplificationFluorescenceCycleView>();
                    ampCurveView.Presenter.AnalyticalViewsControllerBase = this.AnalyticalViewsControllerBase;

                    return ampCurveView;

                case "MeltingPeaksView":
                    var meltingPeaksView = this.WorkItem.SmartParts.AddNew<MeltingPeaksView>();
                    meltingPeaksView.Presenter.AnalyticalViewsControllerBase = this.AnalyticalViewsControllerBase;

                    return meltingPeaksView;

                case "RatioBarsView":
                    var ratioBarsView = this.WorkItem.SmartParts.AddNew<RatioBarsView>();
                    ratioBarsView.Presenter.AnalyticalViewsControllerBase = this.AnalyticalViewsControllerBase;

                    return ratioBarsView;

                case "ResultTableView":
                    var resultTableView = this.WorkItem.SmartParts.AddNew<ResultTable>();                    
                    resultTableView.Presenter.AnalyticalViewsControllerBase = this.AnalyticalViewsControllerBase;

                    return resultTableView;

                case "StandardCurvesView":
                    var standardCurves = this.WorkItem.SmartParts.AddNew<StandardCurves>();
                    standardCurves.Presenter.AnalyticalViewsControllerBase = this.AnalyticalViewsControllerBase;

                    return standardCurves;

                case "HeatMapView":
                    // Unlike the other cases, no controller is assigned to this view.
                    var heatMapView = this.WorkItem.SmartParts.AddNew<HeatMapView>();

                    return heatMapView;

                case "CqBars":
                    var cqBars = this.WorkItem.SmartParts.AddNew<CqBarView>();
                    cqBars.Presenter.AnalyticalViewsControllerBase = this.AnalyticalViewsControllerBase;

                    return cqBars;

                default:
                    return null;
            }
        }

        /// <summary>
        /// Example: with HasRawData true and HasMeltingData false, MeltingPeaksView gives false.
        /// With HasRawData false the same view is reported available, and every other id is always
        /// available.
        /// </summary>
        public override bool IsViewAvailable(ViewInfo viewInfo, DimExperiment experiment)
        {
            var isViewAvailable = true;

            if (experiment.HasRawData && viewInfo.Id == "MeltingPeaksView" && !experiment.HasMeltingData)
            {
                isViewAvailable = false;
            }

            return isViewAvailable;
        }
    }
}
