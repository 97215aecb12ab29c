/*
 * Presenter of the amplification chart view: when the view reports ready, it takes the
 * TmCallingDataModel from WorkItem state and hands its data source and dye order to the view. Its
 * controller property passes straight through to the view.
 */
using Telvimex.LC120.Analysis.TmCalling.DataModel;
using Telvimex.LC120.Infrastructure.Interface;
using Telvimex.LC120.Infrastructure.Interface.BusinessEntities;

namespace Telvimex.LC120.Analysis.TmCalling
{
    public class AmplificationFluorescenceCycleViewPresenter : Presenter<IAmplificationFluorescenceCycleView>
    {
        public AnalyticalViewsControllerBase AnalyticalViewsControllerBase
        {
            get { return this.View.AnalyticalViewsControllerBase; }
            set { this.View.AnalyticalViewsControllerBase = value; }
        }

        #region Presenter implementation
        public override void OnCloseView()
        {
            CloseView();
        }

        public override void OnViewReady()
        {
            base.OnViewReady();

            // A missing entry or another type gives null through as, and the view then gets no
            // data.
            TmCallingDataModel dataModel = WorkItem.State["AnalysisInstanceState"] as TmCallingDataModel;

            if (dataModel != null)
            {
                View.SetDataSource(dataModel.DataSource, dataModel.DyeOrderDefinition);
            }
        }
        #endregion
    }
}
