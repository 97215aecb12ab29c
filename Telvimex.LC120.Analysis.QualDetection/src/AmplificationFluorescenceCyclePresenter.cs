/*
 * Gives the amplification curve view its data when the view is ready, with per-dye thresholds
 * fetched from the experiment controller two work items up. The controller property only forwards
 * to the view.
 */
using System.Linq;
using Telvimex.LC120.Analysis.QualDetection.DataModel;
using Telvimex.LC120.Infrastructure.Interface;
using Telvimex.LC120.Infrastructure.Interface.BusinessEntities;

namespace Telvimex.LC120.Analysis.QualDetection
{
    public class AmplificationFluorescenceCyclePresenter : Presenter<IAmplificationFluorescenceCycle>
    {
        public AnalyticalViewsControllerBase AnalyticalViewsControllerBase
        {
            get
            {
                return this.View.AnalyticalViewsControllerBase;
            }

            set
            {
                this.View.AnalyticalViewsControllerBase = value;
            }
        }

        public override void OnViewReady()
        {
            base.OnViewReady();
            var dataModel = WorkItem.State["AnalysisInstanceState"] as QualDetectionDataModel;
            var controlledWorkItem = WorkItem.Parent.Parent as ControlledWorkItem<ExperimentWorkItemController>;
            // Without both the data model and that controller the view gets no data. Dye names are
            // deduplicated first, so rows with dyes A, A and B request thresholds for A and B
            // only.
            if (dataModel != null && controlledWorkItem != null)
            {
                View.SetDataSource(dataModel, controlledWorkItem.Controller.GetDyeThresholds(dataModel.DataSource.Select(r => r.DyeName).Distinct().ToArray()));
            }
        }
    }
}
