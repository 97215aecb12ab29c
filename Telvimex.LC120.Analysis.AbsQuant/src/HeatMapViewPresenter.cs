/*
 * The presenter for the heat map view: when the view is ready, it loads plate size, dye order and
 * plate data from the analysis model in work item state and connects the heat map to the work
 * item's controller.
 */
using Telvimex.LC120.Infrastructure.Interface;
using Telvimex.LC120.Infrastructure.Interface.BusinessEntities;

namespace Telvimex.LC120.Analysis.AbsQuant
{
    public class HeatMapViewPresenter : Presenter<IHeatMapView>
    {
        #region Public Methods

        /// <summary>
        /// Closing the view is handled by the base CloseView.
        /// </summary>
        public override void OnCloseView()
        {
            CloseView();
        }

        public override void OnViewReady()
        {
            base.OnViewReady();
            absQuantDataModel = WorkItem.State["AnalysisInstanceState"] as Telvimex.LC120.Analysis.AbsQuant.DataModel.AbsQuantDataModel;

            // Without a model, the plate setup is skipped, but the controller is still assigned
            // below.
            if (absQuantDataModel != null)
            {
                this.View.SetPlateSize(absQuantDataModel.PlateSize);
                // The dye order is set before the plate data source is assigned.
                this.View.HeatMap.DyeOrderDefinition = absQuantDataModel.DyeOrderDefinition;
                this.View.HeatMap.SetPlateDataSource(absQuantDataModel.DataSource);
            }

            // The controller comes from this work item itself, not from a parent.
            var workItem = WorkItem as ControlledWorkItem<AbsQuantWorkItemController>;
            this.View.HeatMap.AnalyticalViewsControllerBase = workItem.Controller;
        }

        #endregion Public Methods

        #region Member Variables

        private Telvimex.LC120.Analysis.AbsQuant.DataModel.AbsQuantDataModel absQuantDataModel;

        #endregion Member Variables
    }
}
