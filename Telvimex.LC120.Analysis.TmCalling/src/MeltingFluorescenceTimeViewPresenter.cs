using Telvimex.LC120.Analysis.TmCalling.DataModel;
using Telvimex.LC120.Infrastructure.Interface;
using Telvimex.LC120.Infrastructure.Interface.BusinessEntities;

namespace Telvimex.LC120.Analysis.TmCalling
{
    /// <summary>
    /// view presenter for MeltingFluorescenceTimeView
    /// </summary>
    public class MeltingFluorescenceTimeViewPresenter : Presenter<IMeltingFluorescenceTimeView>
    {
        /// <summary>
        /// gets/sets the analytical views controller, which manages the shared behaviors for all analytical views.
        /// </summary>
        public AnalyticalViewsControllerBase AnalyticalViewsControllerBase
        {
            get { return this.View.AnalyticalViewsControllerBase; }
            set { this.View.AnalyticalViewsControllerBase = value; }
        }

        public override void OnViewReady()
        {
            base.OnViewReady();

            // The model is shared with the other views through the "AnalysisInstanceState" state
            // key.
            var model = WorkItem.State["AnalysisInstanceState"] as TmCallingDataModel;
            // SetData is skipped when no model is stored, because the view throws on a null model.
            if (model != null)
            {
                View.SetData(model);
            }
        }
    }
}
