using Telvimex.LC120.Analysis.RelQuant.DataModel;

using Telvimex.LC120.Infrastructure.Interface;
using Telvimex.LC120.Infrastructure.Interface.BusinessEntities;

namespace Telvimex.LC120.Analysis.RelQuant
{
    /// <summary>
    /// This presenter handles the interactions between the model and the StandardCurves view.
    /// </summary>
    public class StandardCurvesPresenter : Presenter<IStandardCurves>
    {
        #region APPLICATION STATE VARIABLES

        /// <summary>
        /// Gets or sets the AnalyticalViewsControllerBase
        /// </summary>
        /// <value>The AnalyticalViewsControllerBase.</value>
        public AnalyticalViewsControllerBase AnalyticalViewsControllerBase { get; set; }

        /// <summary>
        /// Filled from the work item state each time the view becomes ready; null if that state is
        /// not a RelQuantDataModel.
        /// </summary>
        public RelQuantDataModel RelQuantDataModel { get; set; }
        #endregion

        #region PRESENTER EVENT HANDLERS
        public override void OnCloseView()
        {
            CloseView();
        }
        /// <summary>
        /// The view gets data only when the work item state holds a RelQuantDataModel; otherwise it
        /// keeps whatever data it had.
        /// </summary>
        public override void OnViewReady()
        {
            base.OnViewReady();

            RelQuantDataModel = WorkItem.State["AnalysisInstanceState"] as RelQuantDataModel;
            if (RelQuantDataModel != null)
            {
                View.SetDataSource(RelQuantDataModel);
            }
        }
        #endregion
    }
}
