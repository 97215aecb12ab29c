/*
 * Keeps a melting-peaks view and the shared TmCalling model's peak areas in sync in both
 * directions. On view ready it loads the model from the work item state, shows its data and peak
 * areas, then listens to view edits and model property changes. The updateView flag stops a change
 * that started in the view from being pushed back into it. Closing the view removes both handlers.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using Telvimex.LC120.Analysis.TmCalling.DataModel;
using Telvimex.LC120.Infrastructure.Common.DataModel;
using Telvimex.LC120.Infrastructure.Interface;
using Telvimex.LC120.Infrastructure.Interface.BusinessEntities;
namespace Telvimex.LC120.Analysis.TmCalling
{
    public class MeltingPeaksViewPresenter : Presenter<IMeltingPeaksView>
    {
        private TmCallingDataModel model;
        /// <summary>
        /// False only while View_PeakAreasChanged is writing the model.
        /// </summary>
        private bool updateView = true;

        public AnalyticalViewsControllerBase AnalyticalViewsControllerBase
        {
            get { return base.View.AnalyticalViewsControllerBase; }
            set { base.View.AnalyticalViewsControllerBase = value; }
        }

        /// <summary>
        /// The handlers are removed before CloseView so neither the model nor the view keeps
        /// calling into this presenter after it closes.
        /// </summary>
        public override void OnCloseView()
        {
            if (model != null)
            {
                model.PropertyChanged -= Model_PropertyChanged;
            }
            if (View != null)
            {
                View.PeakAreasChanged -= View_PeakAreasChanged;
            }
            CloseView();
        }

        /// <summary>
        /// The model is taken from the work item state, so every presenter instance for this
        /// analysis shares the same one.
        /// </summary>
        public override void OnViewReady()
        {
            base.OnViewReady();
            model = WorkItem.State["AnalysisInstanceState"] as TmCallingDataModel;

            View.SetData(model);
            View.PeakAreasChanged += new EventHandler<PeakAreasChangedEventArgs>(View_PeakAreasChanged);
            // Passes false, as Model_PropertyChanged does.
            if (model.PeakAreas != null)
            {
                View.SetPeakAreas(model.PeakAreas, false);
            }
            model.PropertyChanged += Model_PropertyChanged;
        }

        private void Model_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Skipped while updateView is false, so a PeakAreas change raised during the view's
            // own edit is not pushed back into the view.
            if (e.PropertyName == "PeakAreas" && updateView)
            {
                View.SetPeakAreas(model.PeakAreas, false);
            }
        }

        private void View_PeakAreasChanged(object sender, PeakAreasChangedEventArgs e)
        {
            updateView = false;
            if (e.PeakAreas != null)
            {
                // The areas are copied into a new list, so the model never shares the collection
                // object held by the event args.
                model.PeakAreas = new System.Collections.Generic.List<Telvimex.LC120.ControlKit.MarkArea>(e.PeakAreas);
            }
            else
            {
                // A null from the view becomes an empty list, so the model's PeakAreas is not set
                // to null by this handler.
                model.PeakAreas = new System.Collections.Generic.List<Telvimex.LC120.ControlKit.MarkArea>();
            }
            updateView = true;
        }
    }
}
