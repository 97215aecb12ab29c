/*
 * Feeds the amplification curve view when it is ready. It takes the RelQuantDataModel from the
 * work item state and the experiment controller two work items up, and does nothing if either is
 * missing or of another type. Otherwise the view receives the model first and then thresholds
 * looked up for each distinct dye name in the data source.
 */
namespace Telvimex.LC120.Analysis.RelQuant.Views
{
    using System.Linq;

    using Telvimex.LC120.Analysis.RelQuant.DataModel;
    using Telvimex.LC120.Infrastructure.Interface;
    using Telvimex.LC120.Infrastructure.Interface.BusinessEntities;
    
    /// <summary>
    /// Presenter class for the amplification fluorescence cycle view.
    /// </summary>
    public class AmplificationFluorescenceCycleViewPresenter : Presenter<IAmplificationFluorescenceCycleView>
    {
        public AnalyticalViewsControllerBase AnalyticalViewsControllerBase
        {
            get
            {
                return this.View.AnalyticalViewsControllerBase;
            }

            set
            {
                this.View.AnalyticalViewsControllerBase = value;
            }
        }                     

        public override void OnViewReady()
        {
            base.OnViewReady();

            var model = this.WorkItem.State["AnalysisInstanceState"] as RelQuantDataModel;
            var experimentController = this.WorkItem.Parent.Parent as ControlledWorkItem<ExperimentWorkItemController>;

            if (model != null && experimentController != null)
            {
                // Call experiment analysis controller to retrieve specific thresholds 
                // for all non looked up dyes.
        
                var notLookedUpDyes =
                    model.DataSource.Select(r => r.DyeName).Distinct().ToArray();

                this.View.SetDataSource(model);
                // GetDyeThresholds receives each dye once; for example, rows dyed A, A and B
                // request thresholds for A and B.
                this.View.InitializeDyeThresholds(experimentController.Controller.GetDyeThresholds(notLookedUpDyes));
            }
        }
    }
}
