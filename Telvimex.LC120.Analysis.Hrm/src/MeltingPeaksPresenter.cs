/*
 * Feeds the melting peaks view with the HRM data model that is kept in the work item's state under
 * the "AnalysisInstanceState" key. The controller property passes straight through to the view.
 * The model is read once, when the view is ready, and no change listener is attached.
 */
using System;
using Telvimex.LC120.Analysis.Hrm.DataModel;
using Telvimex.LC120.Infrastructure.Interface;
using Telvimex.LC120.Infrastructure.Interface.BusinessEntities;

namespace Telvimex.LC120.Analysis.Hrm
{
    /// <summary>
    /// <para>Controls interaction with the melting peaks view.</para>
    /// </summary>
    public class MeltingPeaksPresenter : Presenter<IMeltingPeaks>
    {

        /// <summary>
        /// Get the class which implements the analytical views controller
        /// </summary>
        public AnalyticalViewsControllerBase AnalyticalViewsControllerBase
        {
            get { return View.AnalyticalViewsControllerBase; }
            set { View.AnalyticalViewsControllerBase = value; }
        }

        #region IPresenterLifecycle members

        public override void OnViewReady()
        {
            base.OnViewReady();

            var dataModel = WorkItem.State["AnalysisInstanceState"] as HrmDataModel;

            if (dataModel == null)
            {
                // The "as" cast gives null for a missing entry or one of another type, so both
                // cases end here.
                throw new InvalidOperationException("Data model not available");
            }

            View.SetChartData(dataModel);
        }
        #endregion
    }
}
