using System.Diagnostics.CodeAnalysis;
using Telvimex.LC120.Analysis.AbsQuant.DataModel;
using Telvimex.LC120.Infrastructure.Interface;
using Telvimex.LC120.Infrastructure.Interface.BusinessEntities;

namespace Telvimex.LC120.Analysis.AbsQuant
{
	/// <summary>
	/// Presenter for the MeltingPeaksView
	/// </summary>
	[SuppressMessage("Microsoft.Naming", "CA1710:IdentifiersShouldHaveCorrectSuffix", Justification = "Conforms to design of composite registration framework.")]
	public class MeltingPeaksViewPresenter : Presenter<IMeltingPeaksView>
	{
        /// <summary>
        /// Model that contains data
        /// </summary>
        private AbsQuantDataModel model;

        
        /// <summary>
        /// Gets / sets AnalyticalViewsControllerBase
        /// </summary>
        public AnalyticalViewsControllerBase AnalyticalViewsControllerBase
        {
            get
            {
                // Passes straight through to the view, so View must be set before this property is
                // used.
                return View.AnalyticalViewsControllerBase;
            }
            set
            {
                View.AnalyticalViewsControllerBase = value;
            }
        }

        /// <summary>
		/// Called when view is closed
        /// </summary>
        public override void OnCloseView()
        {
            // Closing is handed to the base presenter's CloseView.
            CloseView();
        }

        /// <summary>
        /// Called when view is ready
        /// </summary>
        public override void OnViewReady()
        {
            // Base handling runs first, before the model is read from the work item state.
            base.OnViewReady();

            // Get model from global state
            model = (WorkItem.State["AnalysisInstanceState"] as AbsQuantDataModel);
            // Set data
            View.SetData(model);
        }
    }
}
