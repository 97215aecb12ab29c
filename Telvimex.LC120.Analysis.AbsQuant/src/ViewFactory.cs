namespace Telvimex.LC120.Analysis.AbsQuant
{
    using System.Collections.Generic;
    using System.Windows.Forms;
    using Microsoft.Practices.CompositeUI;
    using Telvimex.LC120.Analysis.AbsQuant.Constants;
    using Telvimex.LC120.Infrastructure.Common.Controls.LayoutView;
    using Telvimex.LC120.Infrastructure.Interface.BusinessEntities;
    using Telvimex.LC120.Infrastructure.Interface.DomainModel;

    /// <summary>
    /// Supplies the absolute quantification views: their titles and ids, the default four-pane
    /// layout, how each view is built and when it may be offered.
    /// </summary>
    internal class ViewFactory : ViewFactoryBase
    {
        /// <summary>
        /// Each Id is the key CreateView switches on and the value DefaultViews refers to.
        /// </summary>
        private readonly ViewInfo[] views =
            {
                new ViewInfo { Title = AbsQuantViews.Amplification, Id = AbsQuantViews.AmplificationId, IsSingleInstance = false },
                new ViewInfo { Title = AbsQuantViews.StandardCurves, Id = AbsQuantViews.StandardCurvesId, IsSingleInstance = false },
                new ViewInfo { Title = AbsQuantViews.ResultTable, Id = AbsQuantViews.ResultTableId, IsSingleInstance = false },
                new ViewInfo { Title = AbsQuantViews.CqBars, Id = AbsQuantViews.CqBarsId, IsSingleInstance = false },
                new ViewInfo { Title = AbsQuantViews.MeltingPeaksView, Id = AbsQuantViews.MeltingPeaksViewId, IsSingleInstance = true },
                new ViewInfo { Title = AbsQuantViews.PlateView, Id = AbsQuantViews.PlateViewId, IsSingleInstance = false }
            };

        /// <summary>
        /// Every id used here must appear in the views array and be handled by CreateView.
        /// </summary>
        private readonly Dictionary<ViewPosition, string> defaultViews = new Dictionary<ViewPosition, string>
            {
                { ViewPosition.TopLeft, AbsQuantViews.AmplificationId },
                { ViewPosition.TopRight, AbsQuantViews.StandardCurvesId },
                { ViewPosition.BottomLeft, AbsQuantViews.PlateViewId },
                { ViewPosition.BottomRight, AbsQuantViews.ResultTableId }
            };

        public ViewFactory(WorkItem workItem, AnalyticalViewsControllerBase analyticalViewsControllerBase)
            : base(workItem, analyticalViewsControllerBase)
        {
        }

        public override Dictionary<ViewPosition, string> DefaultViews
        {
            get { return this.defaultViews; }
        }

        protected override IEnumerable<ViewInfo> Views
        {
            get { return this.views; }
        }

        /// <summary>
        /// Returns null for an unknown id. Each view is added to the WorkItem's SmartParts so that
        /// its presenter is built and injected; the heat map takes its controller from the work
        /// item itself.
        /// </summary>
        public override UserControl CreateView(string id)
        {
            switch (id)
            {
                case AbsQuantViews.AmplificationId:
                    var amplificationView = this.WorkItem.SmartParts.AddNew<AmplificationFluorescenceCycleView>();
                    amplificationView.Presenter.AnalyticalViewsControllerBase = this.AnalyticalViewsControllerBase;
                    return amplificationView;

                case AbsQuantViews.StandardCurvesId:
                    var standardCurves = this.WorkItem.SmartParts.AddNew<StandardCurves>();
                    standardCurves.Presenter.AnalyticalViewsControllerBase = this.AnalyticalViewsControllerBase;
                    return standardCurves;

                case AbsQuantViews.ResultTableId:
                    var resultTable = this.WorkItem.SmartParts.AddNew<ResultTable>();
                    resultTable.Presenter.AnalyticalViewsControllerBase = this.AnalyticalViewsControllerBase;
                    return resultTable;

                case AbsQuantViews.CqBarsId:
                    var cqBars = this.WorkItem.SmartParts.AddNew<CqBarView>();
                    cqBars.Presenter.AnalyticalViewsControllerBase = this.AnalyticalViewsControllerBase;
                    return cqBars;

                case AbsQuantViews.MeltingPeaksViewId:
                    var meltingPeaksView = this.WorkItem.SmartParts.AddNew<MeltingPeaksView>();
                    meltingPeaksView.Presenter.AnalyticalViewsControllerBase = this.AnalyticalViewsControllerBase;
                    return meltingPeaksView;

                case AbsQuantViews.PlateViewId:
                    return this.WorkItem.SmartParts.AddNew<HeatMapView>();

                default:
                    return null;
            }
        }

        /// <summary>
        /// Melting Peaks is offered only when the experiment has melting data or no raw data at all.
        /// </summary>
        public override bool IsViewAvailable(ViewInfo viewInfo, DimExperiment experiment)
        {
            return !(experiment.HasRawData && viewInfo.Id == AbsQuantViews.MeltingPeaksViewId && !experiment.HasMeltingData);
        }
    }
}
