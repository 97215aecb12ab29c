/*
 * Supplies the Raw Data module's analytical views. It lists six views by title and id and places
 * four of them at the quadrant positions by default. CreateView turns an id into a new smart part
 * and wires either its presenter's controller or its data, while IsViewAvailable hides the melting
 * or amplification curves when an experiment with raw data lacks that kind of data. The
 * constructor loads the domain model container and experiment from the parent experiment
 * controller and throws when no experiment exists. The id strings must match across the view list,
 * the default positions and the CreateView switch.
 */
using System;
using System.Collections.Generic;
using Telvimex.LC120.Infrastructure.Common.Controls.LayoutView;
using Telvimex.LC120.Infrastructure.Interface;
using Telvimex.LC120.Infrastructure.Interface.BusinessEntities;
using Telvimex.LC120.Infrastructure.Interface.DomainModel;
using Microsoft.Practices.CompositeUI;

namespace Telvimex.LC120.RawData
{
    public class ViewFactory : ViewFactoryBase
    {
        /// <summary>
        /// Field initializers run before the base constructor, so this list and defaultViews are
        /// filled even if the base constructor reads them.
        /// </summary>
        private readonly ViewInfo[] views = {
                                                new ViewInfo { Title = "Plate View", Id = "PlateViewId" },
                                                new ViewInfo { Title = "Fluorescence Curves", Id = "FluorescenceTime" },
                                                new ViewInfo{ Title = "Melting Curves", Id = "MeltingFluorescenceTime" },
                                                new ViewInfo{ Title = "Amplification Curves", Id = "AmplificationFluorescenceCycle" },
                                                new ViewInfo {Title = "Sample Table", Id = "SampleTableId" },
                                                new ViewInfo {Title = "Integration Time", Id = "IntegrationTimeId"}
                                            };

        /// <summary>
        /// Each value must be an id from the views list, or its quadrant gets a view that
        /// CreateView cannot build.
        /// </summary>
        private readonly Dictionary<ViewPosition, string> defaultViews = new Dictionary<ViewPosition, string>()
                                                                             {
                                                                                 {ViewPosition.UpperLeft, "FluorescenceTime"},
                                                                                 {ViewPosition.UpperRight, "IntegrationTimeId"},
                                                                                 {ViewPosition.LowerLeft, "PlateViewId"},
                                                                                 {ViewPosition.LowerRight, "SampleTableId"},
                                                                             };

        public ViewFactory(WorkItem workItem, AnalyticalViewsControllerBase analyticalViewsControllerBase)
            : base(workItem, analyticalViewsControllerBase)
        {
            // The parent must be a ControlledWorkItem of ExperimentWorkItemController. Otherwise
            // the as-cast yields null and the next line throws.
            var controlledWorkItem = workItem.Parent as ControlledWorkItem<ExperimentWorkItemController>;
            domainModelContainer = controlledWorkItem.Controller.GetDomainModelContainer();

            experiment = domainModelContainer.Experiment;
            // The experiment is checked before InitializeAvailableViews receives it. CreateView
            // also reads it later for the integration time view.
            if (experiment == null)
            {
                throw new InvalidOperationException("View factory can not initialize views when no experiment is available.");
            }
            InitializeAvailableViews(experiment);
        }
        
        DomainModelContainer domainModelContainer;
        private DimExperiment experiment;

        protected override IEnumerable<ViewInfo> Views
        {
            get { return views; }
        }

        public override Dictionary<ViewPosition, string> DefaultViews
        {
            get { return defaultViews; }
        }

        /// <summary>
        /// The three curve views get the controller on their presenter. The integration time view
        /// gets the experiment and container, and the plate view and sample table are created
        /// without further setup. An unrecognized id returns null.
        /// </summary>
        public override System.Windows.Forms.UserControl CreateView(string id)
        {
            switch (id)
            {
                case "PlateViewId":
                    return WorkItem.SmartParts.AddNew<PlateView>();
                case "FluorescenceTime":
                    var fluorescenceTimeView = WorkItem.SmartParts.AddNew<FluorescenceTimeView>();
                    fluorescenceTimeView.Presenter.AnalyticalViewsControllerBase = this.AnalyticalViewsControllerBase;
                    return fluorescenceTimeView;
                case "MeltingFluorescenceTime":
                    var meltingFluorescenceTimeView = WorkItem.SmartParts.AddNew<MeltingFluorescenceTimeView>();
                    meltingFluorescenceTimeView.Presenter.AnalyticalViewsControllerBase = this.AnalyticalViewsControllerBase;
                    return meltingFluorescenceTimeView;
                case "AmplificationFluorescenceCycle":
                    var amplificationFluorescenceCycleView = WorkItem.SmartParts.AddNew<AmplificationFluorescenceCycleView>();
                    amplificationFluorescenceCycleView.Presenter.AnalyticalViewsControllerBase = this.AnalyticalViewsControllerBase;
                    return amplificationFluorescenceCycleView;
                case "AmplificationFluorescenceTime":
                    var amplificationFluorescenceTimeView = WorkItem.SmartParts.AddNew<AmplificationFluorescenceTimeView>();
                    amplificationFluorescenceTimeView.Presenter.AnalyticalViewsControllerBase = this.AnalyticalViewsControllerBase;
                    return amplificationFluorescenceTimeView;
                case "SampleTableId":
                    return WorkItem.SmartParts.AddNew<SampleTableView>();
                case "IntegrationTimeId":
                    var integrationTimeView = WorkItem.SmartParts.AddNew<IntegrationTimeView>();
                    integrationTimeView.SetDataSource(experiment, domainModelContainer);
                    return integrationTimeView;
            }
            return null;
        }

        /// <summary>
        /// The parameter shadows the experiment field. Every view starts out available, and only an
        /// experiment with raw data can hide one. For example, when HasRawData is true and
        /// HasMeltingData is false, Melting Curves returns false and the other five views return
        /// true. With no raw data, all six views return true.
        /// </summary>
        public override bool IsViewAvailable(ViewInfo viewInfo, DimExperiment experiment)
        {
            bool result = true;
            if (experiment.HasRawData)
            {
                if (viewInfo.Id == "MeltingFluorescenceTime" && !experiment.HasMeltingData)
                {
                    result = false;
                }
                if (viewInfo.Id == "AmplificationFluorescenceCycle" && !experiment.HasAmplificationData)
                {
                    result = false;
                }
            }

            return result;
        }

    }
}
