namespace Telvimex.LC120.Analysis.EndpointGenotyping
{
    using Microsoft.Practices.ObjectBuilder;

    using Telvimex.LC120.Analysis.EndpointGenotyping.DataModel;
    using Telvimex.LC120.Infrastructure.Common.DataModel;
    using Telvimex.LC120.Infrastructure.Interface;
    using Telvimex.LC120.Infrastructure.Interface.BusinessEntities;

    /// <summary>
    /// The presenter for the Endpoint Fluorescence View.
    /// </summary>
    public class EndpointFluorescenceViewPresenter : Presenter<IEndpointFluorescenceView>
    {
        /// <summary>
        /// Gets or sets the analytical views controller base.
        /// </summary>
        /// <value>The analytical views controller base.</value>
        public AnalyticalViewsControllerBase AnalyticalViewsControllerBase
        {
            get
            {
                // The view discards the controller, so this getter returns null and the setter has
                // no effect.
                return base.View.AnalyticalViewsControllerBase;
            }

            set
            {
                base.View.AnalyticalViewsControllerBase = value;
            }
        }

        /// <summary>
        /// Method that is the event handler to be called via the Event Broker.
        /// This will only fire when the view requesting to be closed is active.
        /// </summary>
        public override void OnCloseView()
        {
            this.CloseView();
        }

        /// <summary>
        /// Called when the view is ready to have the presenter initialize, no need to
        /// have the view wired to the parents view ready that does not get called until
        /// AFTER all of the views in a workitem have been initialized.
        /// </summary>
        public override void OnViewReady()
        {
            base.OnViewReady();

            // If the model is missing, no data is bound and no WorkItem controller is set.
            var dataModel = this.WorkItem.State["AnalysisInstanceState"] as EndpointGenotypingDataModel;
            if (dataModel != null)
            {
                this.View.SetDataSource(dataModel);

                // This assumes the WorkItem is a ControlledWorkItem of this controller type. With
                // any other WorkItem the cast gives null and the next line throws.
                var endpointGenotypingWorkItem = this.WorkItem as ControlledWorkItem<EndpointGenotypingWorkItemController>;
                // This is set after the data source, and the view ignores a null controller.
                this.View.EndpointGenotypingWorkItemController = endpointGenotypingWorkItem.Controller;
            }
        }
    }
}
