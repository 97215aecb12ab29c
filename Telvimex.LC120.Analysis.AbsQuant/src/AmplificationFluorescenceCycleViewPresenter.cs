/*
 * The presenter for the amplification chart view: when the view is ready, it takes the analysis
 * model from work item state, asks the experiment controller for thresholds for the model's dyes,
 * and passes both to the view.
 */
using System.Linq;
using Telvimex.LC120.Infrastructure.Interface;
using Telvimex.LC120.Infrastructure.Interface.BusinessEntities;

namespace Telvimex.LC120.Analysis.AbsQuant
{
    public class AmplificationFluorescenceCycleViewPresenter : Presenter<IAmplificationFluorescenceCycleView>
    {
        #region Public Properties

        public AnalyticalViewsControllerBase AnalyticalViewsControllerBase
        {
            get { return View.AnalyticalViewsControllerBase; }
            set
            {
                View.AnalyticalViewsControllerBase = value;
            }
        }
        #endregion Public Properties

        #region Public Methods

        public override void OnViewReady()
        {
            base.OnViewReady();
            // The model comes from this work item's state and the controller from the grandparent
            // work item; if either is missing, the view gets no data.
            var dataModel = WorkItem.State["AnalysisInstanceState"] as Telvimex.LC120.Analysis.AbsQuant.DataModel.AbsQuantDataModel;
            var thisWorkItem = this.WorkItem.Parent.Parent as ControlledWorkItem<ExperimentWorkItemController>;
            if (dataModel != null && thisWorkItem != null)
            {
                // Thresholds are asked for once per distinct dye; wells with dyes A, A and B give
                // the request {A, B}.
                this.View.SetDataSource(
                    dataModel,
                    thisWorkItem.Controller.GetDyeThresholds(
                        dataModel.DataSource
                            .Select(ads => ads.DyeName)
                            .Distinct()
                            .ToArray()));
            }
        }

        #endregion Public Methods
        }
}
