/*
 * Connects the calibrator peaks view to the shared analysis model. When the view is ready, the
 * presenter loads the model from the work item state and pushes the data and any stored calibrator
 * area into the view. It then keeps the model's CalibratorPeakArea updated from the view's
 * marked-area changes until the view closes. The model field is set in OnViewReady, and the change
 * handler relies on it.
 */
using Telvimex.LC120.Analysis.TmCalling.DataModel;
using Telvimex.LC120.Infrastructure.Interface;
using Telvimex.LC120.ControlKit;
using System.Linq;

namespace Telvimex.LC120.Analysis.TmCalling
{
    public class CalibratorPeaksViewPresenter : Presenter<ICalibratorPeaksView>
    {
        TmCallingDataModel model;

        /// <summary>
        /// Gets/sets the analytical views controller, which manages the shared behaviors for all analytical views.
        /// </summary>
        public Infrastructure.Interface.BusinessEntities.AnalyticalViewsControllerBase AnalyticalViewsControllerBase
        {
            get { return this.View.AnalyticalViewsControllerBase; }
            set { this.View.AnalyticalViewsControllerBase = value; }
        }

        public override void OnCloseView()
        {
            CloseView();
            if (View != null)
            {
                View.PeakAreasChanged -= View_PeakAreasChanged;
            }
        }

        public override void OnViewReady()
        {
            base.OnViewReady();
            // A state entry of another type yields null here, and SetData then throws
            // ArgumentNullException.
            model = WorkItem.State["AnalysisInstanceState"] as TmCallingDataModel;
            View.SetData(model);
            if (model.CalibratorPeakArea != null)
            {
                View.SetPeakArea(model.CalibratorPeakArea);
            }
            // Subscribing after SetPeakArea means restoring the stored area cannot reach the
            // handler and be written back to the model.
            View.PeakAreasChanged += new System.EventHandler<MarkedAreasChangedEventArgs>(View_PeakAreasChanged);
        }

        private void View_PeakAreasChanged(object sender, MarkedAreasChangedEventArgs e)
        {
            if (e.MarkedAreas != null)
            {
                // Only the first area is kept, matching the chart's limit of one; an empty
                // sequence stores null.
                model.CalibratorPeakArea = (e.MarkedAreas).FirstOrDefault();
            }
            else
            {
                model.CalibratorPeakArea = null;
            }
        }
    }
}
