/*
 * When the heat map view is ready, fills its heat map from the analysis data model that the work
 * item state holds under "AnalysisInstanceState". It then hands the work item's controller to the
 * heat map.
 */
using Telvimex.LC120.Analysis.QualDetection.DataModel;
using Telvimex.LC120.Infrastructure.Interface;

using Telvimex.LC120.Infrastructure.Interface.Services;

namespace Telvimex.LC120.Analysis.QualDetection
{
    public class HeatMapViewPresenter : Presenter<IHeatMapView>
    {
        private QualDetectionDataModel qualDetectionDataModel;

        public override void OnCloseView()
        {
            this.CloseView();
        }
     
       public override void OnViewReady()
      {
            base.OnViewReady();

            // QualDetectionViewPresenter.InitializeDataModel stores the model under this key. If
            // the entry is missing or of another type, plate size, dye order and data are not set.
            qualDetectionDataModel = base.WorkItem.State["AnalysisInstanceState"] as QualDetectionDataModel;

            if (qualDetectionDataModel != null)
            {
                View.SetPlateSize(qualDetectionDataModel.PlateSize);

                this.View.HeatMap.DyeOrderDefinition = this.qualDetectionDataModel.DyeOrderDefinition;
                this.View.HeatMap.SetPlateDataSource(qualDetectionDataModel.DataSource);
            }

            // Runs whether or not a data model was found.
            var qualDetectionWorkItem = base.WorkItem as ControlledWorkItem<QualDetectionWorkItemController>;
            View.HeatMap.AnalyticalViewsControllerBase = qualDetectionWorkItem.Controller;
      }
    }
}
