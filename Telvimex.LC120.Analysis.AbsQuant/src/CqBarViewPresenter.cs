/*
 * The presenter for the Cq bar chart: when the view is ready, it takes the analysis model from
 * work item state and hands it to the view.
 */
using System;
using Telvimex.LC120.Infrastructure.Interface;
using Telvimex.LC120.Infrastructure.Interface.BusinessEntities;

namespace Telvimex.LC120.Analysis.AbsQuant
{
    /// <summary>
    /// View presenter class, contains instance of chart class and interface methods for the view.
    /// </summary>
    public class CqBarViewPresenter : Presenter<ICqBarView>
    {
        #region Private Member Variables

        /// <summary>
        /// Set in OnViewReady from the work item state entry.
        /// </summary>
        private Telvimex.LC120.Analysis.AbsQuant.DataModel.AbsQuantDataModel dataModel;

        #endregion Private Member Variables

        #region Public Methods

        public AnalyticalViewsControllerBase AnalyticalViewsControllerBase
        {
            get
            {
                return View.AnalyticalViewsControllerBase;
            }
            set
            {
                View.AnalyticalViewsControllerBase = value;
            }
        }

        public override void OnViewReady()
        {
            base.OnViewReady();
            dataModel = WorkItem.State["AnalysisInstanceState"] as Telvimex.LC120.Analysis.AbsQuant.DataModel.AbsQuantDataModel;
            // A missing model is an error here, and the view is left with no chart data.
            if (dataModel == null)
            {
                throw new InvalidOperationException("Data model not available");
            }
            this.View.SetChartData(dataModel);
        }

        #endregion Public Methods
    }
}
