/*
 * Feeds the amplification view its data. When the view is ready, this reads the HrmDataModel
 * stored under "AnalysisInstanceState" in the work item state and passes it to SetChartData. It
 * throws InvalidOperationException if that entry is missing or has another type. The controller
 * property only forwards to the view.
 */
using System;
using Telvimex.LC120.Analysis.Hrm.DataModel;
using Telvimex.LC120.Infrastructure.Interface;
using Telvimex.LC120.Infrastructure.Interface.BusinessEntities;

namespace Telvimex.LC120.Analysis.Hrm
{
    public class AmplificationFluorescencePresenter : Presenter<IAmplificationFluorescence>
    {
        public AnalyticalViewsControllerBase AnalyticalViewsControllerBase
        {
            get { return View.AnalyticalViewsControllerBase; }
            set
            {
                View.AnalyticalViewsControllerBase = value;
            }
        }

        public override void OnViewReady()
        {
            base.OnViewReady();
            HrmDataModel dataModel = WorkItem.State["AnalysisInstanceState"] as HrmDataModel;
            if (dataModel == null)
            {
                throw new InvalidOperationException("Data model not available");
            }
            View.SetChartData(dataModel);
        }
    }
}
