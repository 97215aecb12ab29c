/*
 * Fills the combined call heat map from the analysis data model held in the work item state, and
 * hands the heat map the analysis controller when the view is ready.
 */
namespace Telvimex.LC120.Analysis.QualDetection
{
    using Telvimex.LC120.Analysis.QualDetection.DataModel;
    using Telvimex.LC120.Infrastructure.Interface;

    public class CombinedCallHeatMapViewPresenter : Presenter<ICombinedCallHeatMapView>
    {
        private QualDetectionDataModel qualDetectionDataModel;

        public override void OnCloseView()
        {
            this.CloseView();
        }

        public override void OnViewReady()
        {
            base.OnViewReady();
            this.qualDetectionDataModel = this.WorkItem.State["AnalysisInstanceState"] as QualDetectionDataModel;
            // Without a data model the heat map gets no plate size or data, but the controller is
            // still assigned below.
            if (this.qualDetectionDataModel != null)
            {
                this.View.SetPlateSize(this.qualDetectionDataModel.PlateSize);
                this.View.HeatMap.DyeOrderDefinition = this.qualDetectionDataModel.DyeOrderDefinition;
                this.View.HeatMap.SetPlateDataSource(this.qualDetectionDataModel.DataSource);
            }

            // The controller comes from this presenter's own work item, which must be a
            // ControlledWorkItem of QualDetectionWorkItemController.
            var controlledWorkItem = this.WorkItem as ControlledWorkItem<QualDetectionWorkItemController>;
            this.View.HeatMap.AnalyticalViewsControllerBase = controlledWorkItem.Controller;
        }
    }
}
