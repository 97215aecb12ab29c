using System.Linq;
using Microsoft.Practices.CompositeUI.Commands;
using Telvimex.LC120.Analysis.TmCalling.DataModel;
using Telvimex.LC120.Infrastructure.Interface;

namespace Telvimex.LC120.Analysis.TmCalling
{
    /// <summary>
    /// Presenter that connects the plate heat map to the shared analysis model.
    /// </summary>
    public class PlateViewPresenter : Presenter<IPlateView>
    {
        public override void OnCloseView()
        {
            CloseView();
        }

        public override void OnViewReady()
        {
            base.OnViewReady();

            // presenter will be created multiple times so lets just get the instance to the model from the work item
            var model = WorkItem.State["AnalysisInstanceState"] as TmCallingDataModel;

            if (model != null)
            {
                //Initialize the Main plate view's part
                View.SetPlateSize(model.PlateSize);
                View.HeatMap.DyeOrderDefinition = model.DyeOrderDefinition;
                View.HeatMap.SetPlateDataSource(model.DataSource);
                // The direct cast assumes the work item is a ControlledWorkItem of
                // TmCallingWorkItemController; any other work item gives a null and a
                // NullReferenceException on the next line.
                var controlledWorkItem = WorkItem as ControlledWorkItem<TmCallingWorkItemController>;
                View.HeatMap.AnalyticalViewsControllerBase = controlledWorkItem.Controller;
            }
        }
    }
}
