/*
 * Loads the view's chart data when the view is ready, by taking the RelQuantDataModel from the
 * work item state and handing it to the view. A missing model, or state of another type, raises
 * InvalidOperationException rather than leaving the chart empty.
 */
namespace Telvimex.LC120.Analysis.RelQuant.Views
{
    using System;

    using Telvimex.LC120.Analysis.RelQuant.DataModel;
    using Telvimex.LC120.Infrastructure.Common.Controls.Charts;
    using Telvimex.LC120.Infrastructure.Interface;
    using Telvimex.LC120.Infrastructure.Interface.BusinessEntities;

    /// <summary>
    /// This presenter defines the logic for a custom view.
    /// </summary>
    public class CqBarViewPresenter : Presenter<ICqBarView>
    {
        public AnalyticalViewsControllerBase AnalyticalViewsControllerBase
        {
            get { return this.View.AnalyticalViewsControllerBase; }
            set { this.View.AnalyticalViewsControllerBase = value; }
        }

        /// <summary>
        /// Holds the model fetched in OnViewReady; null until then.
        /// </summary>
        private RelQuantDataModel dataModel;

        public override void OnViewReady()
        {
            base.OnViewReady();

            this.dataModel = this.WorkItem.State["AnalysisInstanceState"] as RelQuantDataModel;
            if (this.dataModel == null)
            {
                throw new InvalidOperationException("Data model not available");
            }

            this.View.SetChartData(this.dataModel);
        }
    }
}
