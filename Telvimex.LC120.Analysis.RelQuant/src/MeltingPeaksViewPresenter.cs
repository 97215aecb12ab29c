/*
 * Supplies the melting peaks view with the analysis model taken from the work item's state when
 * the view is ready. The chart controller is passed through to the view.
 */
using System.Runtime.CompilerServices;
using Telvimex.LC120.Analysis.RelQuant.DataModel;
using Telvimex.LC120.Infrastructure.Interface;
using Telvimex.LC120.Infrastructure.Interface.BusinessEntities;

namespace Telvimex.LC120.Analysis.RelQuant {
	public class MeltingPeaksViewPresenter : Presenter<IMeltingPeaksView> {
		private RelQuantDataModel model;

		public AnalyticalViewsControllerBase AnalyticalViewsControllerBase {
			get {
				return View.AnalyticalViewsControllerBase;
			}
			set {
				View.AnalyticalViewsControllerBase = value;
			}
		}

		public override void OnCloseView() {
			CloseView();
		}

		public override void OnViewReady() {
			base.OnViewReady();
			// If the state entry is missing or of another type, model is null and SetData throws
			// ArgumentNullException.
			model = WorkItem.State["AnalysisInstanceState"] as RelQuantDataModel;
			View.SetData(model);
		}
	}
}
