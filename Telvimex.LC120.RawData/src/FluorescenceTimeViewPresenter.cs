/*
 * The presenter for the fluorescence-over-time view. When the view is ready, it takes the raw data
 * model from the work item's shared state and passes the whole model to the view, which builds its
 * series from it. Closing the view is handled through CloseView, and the controller property
 * forwards to the view.
 */
using Microsoft.Practices.CompositeUI.Commands;
using Telvimex.LC120.Infrastructure.Common.Utils;
using Telvimex.LC120.Infrastructure.Interface;
using Telvimex.LC120.Core;
using Telvimex.LC120.Infrastructure.Interface.BusinessEntities;


namespace Telvimex.LC120.RawData
{
    /// <summary>Presenter for FluorescenceTimeView</summary>
    public class FluorescenceTimeViewPresenter : Presenter<IFluorescenceTimeView>
    {
        #region EventListeners
        public Telvimex.LC120.Infrastructure.Interface.BusinessEntities.AnalyticalViewsControllerBase AnalyticalViewsControllerBase
        {
            get
            {
                return View.AnalyticalViewsControllerBase;
            }
            set
            {
                View.AnalyticalViewsControllerBase = value;
            }
        }



        public override void OnCloseView()
        {
            // Routes the close request to CloseView and does not call the base OnCloseView.
            CloseView();
        }


        public override void OnViewReady()
        {
            base.OnViewReady();

            // The same fixed state key that the amplification presenters use. If the entry is
            // missing or of another type, SetData is never called.
            var dataModel = WorkItem.State["RawDataModelId"] as RawDataModel;
            if (dataModel != null)
            {
                View.SetData(dataModel);
            }
        }

        #endregion EventListeners
    }
}
