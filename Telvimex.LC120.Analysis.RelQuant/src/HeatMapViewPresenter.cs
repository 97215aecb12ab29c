/*
 * Fills the heat map view once it is ready. It reads the analysis model from the work item's state
 * under "AnalysisInstanceState" and pushes the plate size, dye order and data source into the
 * view. It then hands the work item's controller to the heat map.
 */
using System.Runtime.CompilerServices;
using Telvimex.LC120.Analysis.RelQuant.DataModel;

namespace Telvimex.LC120.Analysis.RelQuant {
	public class HeatMapViewPresenter : Telvimex.LC120.Infrastructure.Interface.Presenter<IHeatMapView>	{
		private RelQuantDataModel relQuantDataModel;

		#region Presenter Implementation

		public override void OnCloseView() {
			CloseView();
		}

		public override void OnViewReady() {
			base.OnViewReady();
			relQuantDataModel = WorkItem.State["AnalysisInstanceState"] as RelQuantDataModel;
			// With no model in state the map stays unpopulated, but the controller is still
			// assigned below.
			if (relQuantDataModel != null) {
				View.SetPlateSize(relQuantDataModel.PlateSize);
				View.HeatMap.DyeOrderDefinition = relQuantDataModel.DyeOrderDefinition;
				View.HeatMap.SetPlateDataSource(relQuantDataModel.DataSource);
			}
			var relQuantWorkItem = WorkItem as Telvimex.LC120.Infrastructure.Interface.ControlledWorkItem<RelQuantWorkItemController>;
			View.HeatMap.AnalyticalViewsControllerBase =  relQuantWorkItem.Controller;
		}
		#endregion

	}
}
