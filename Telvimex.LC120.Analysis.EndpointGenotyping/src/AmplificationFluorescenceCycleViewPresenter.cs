namespace Telvimex.LC120.Analysis.EndpointGenotyping
{
    using Telvimex.LC120.Infrastructure.Common.DataModel;
    using Telvimex.LC120.Infrastructure.Interface;
    using Telvimex.LC120.Infrastructure.Interface.BusinessEntities;

    /// <summary>
    /// The presenter for the Amplification Fluorescence Cycle View.
    /// </summary>
    public class AmplificationFluorescenceCycleViewPresenter : Presenter<IAmplificationFluorescenceCycleView>
    {
        #region AnalyticalViewsController

        /// <summary>
        /// Gets or sets the analytical views controller base.
        /// </summary>
        /// <value>The analytical views controller base.</value>
        public AnalyticalViewsControllerBase AnalyticalViewsControllerBase 
        {
            get 
            { 
                // The controller is kept by the view's chart control, so this works only after the
                // View has been assigned.
                return this.View.AnalyticalViewsControllerBase; 
            } 

            set 
            { 
                this.View.AnalyticalViewsControllerBase = value; 
            } 
        }

        #endregion

        /// <summary>
        /// Method that is the event handler to be called via the Event Broker.
        /// This will only fire when the view requesting to be closed is active.
        /// </summary>
        public override void OnCloseView()
        {
            // Closes this view when the Event Broker reports a close request for the active view.
            this.CloseView();
        }

        /// <summary>
        /// Called when the view is ready to have the presenter initialize, no need to
        /// have the view wired to the parent&apos;s view ready that does not get called until
        /// AFTER all of the views in a workitem have been initialized.
        /// </summary>
        public override void OnViewReady()
        {
            base.OnViewReady();

            // The shared model is read from the WorkItem state under this key. If it is missing or
            // of another type, the view stays empty.
            var dataModel = this.WorkItem.State["AnalysisInstanceState"] as EndpointGenotypingDataModel;

            if (dataModel != null)
            {
                // The data and the dye order are passed together, so the chart series follow the
                // model's dye order.
                this.View.SetDataSource(dataModel.DataSource, dataModel.DyeOrderDefinition);
            }
        }
    }
}
