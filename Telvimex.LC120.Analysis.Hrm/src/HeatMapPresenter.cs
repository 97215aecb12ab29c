using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using Telvimex.LC120.Analysis.Hrm.DataModel;
using Telvimex.LC120.Analysis.Hrm.Properties;
using Telvimex.LC120.Infrastructure.Interface;
using Telvimex.LC120.Infrastructure.Interface.BusinessEntities;

namespace Telvimex.LC120.Analysis.Hrm
{
    /// <summary>
    /// Presents <see cref="IHeatMap"/> in an HRM analysis form.
    /// The presenter gets the data model from the state of the WorkItem in which it exists.
    /// </summary>
    public class HeatMapPresenter : Presenter<IHeatMap>
    {
        /// <summary>
        /// Assigned in OnViewReady; OnCloseView dereferences it and assumes OnViewReady ran first.
        /// </summary>
        private HrmDataModel dataModel;

        private AnalyticalViewsControllerBase analyticalViewsControllerBase;
        private bool isViewReady;

        ///<summary>
        /// Gets or sets the analytical views controller.
        ///</summary>
        public AnalyticalViewsControllerBase AnalyticalViewsControllerBase
        {
            get { return analyticalViewsControllerBase; }
            set
            {
                analyticalViewsControllerBase = value;
                // Before the view is ready, the value is only stored; OnViewReady passes it on
                // later.
                if(isViewReady)
                {
                    View.AnalyticalViewsControllerBase = value;
                }
            }
        }

        #region Presenter<IHeatMap> Members

        /// <summary>
        /// Called when the view is ready for consumption.
        /// Injects the view with the data model from the active state of the WorkItem.
        /// </summary>
        public override void OnViewReady()
        {
            base.OnViewReady();

            // Read the data model from the workitem state
            dataModel = WorkItem.State["AnalysisInstanceState"] as HrmDataModel;

            if(dataModel == null)
            {
                throw new InvalidOperationException("Data model not available");
            }

            // This subscription is removed in OnCloseView, so the model does not keep this
            // presenter alive.
            dataModel.GroupsUsed.ListChanged += GroupsUsedListChanged;

            // Data is set before the legend items and the controller are assigned, and the ready
            // flag is set last, so later controller changes go straight to the view.
            View.SetData(dataModel);
            RefreshLegendItems();

            if(analyticalViewsControllerBase != null)
            {
                View.AnalyticalViewsControllerBase = analyticalViewsControllerBase;
            }

            isViewReady = true;
        }

        private void GroupsUsedListChanged(object sender, ListChangedEventArgs listChangedEventArgs)
        {
            // Only Reset notifications rebuild the legend; item-level changes are ignored.
            if(listChangedEventArgs.ListChangedType == ListChangedType.Reset)
            {
                RefreshLegendItems();
            }
        }

        private void RefreshLegendItems()
        {
            // Group names are used as keys; two groups with the same name make ToDictionary throw.
            Dictionary<string, Color> legendItems = dataModel.GroupsUsed.ToDictionary(g => g.GroupName,
                                                    g => HrmDataModel.GetGroupColor(g.GroupType));

            IEnumerable<KeyValuePair<string, Color>> currentLegendItems = View.GroupLegendItems;
            // The view is updated only when the content differs. For example, two equal 3-entry
            // sets skip the update, which avoids a needless legend redraw.
            if(currentLegendItems == null || legendItems.Count != currentLegendItems.Count() ||
               legendItems.Except(currentLegendItems).Any())
            {
                View.GroupLegendItems = legendItems;
            }
        }

        /// <summary>
        /// Called when the view is about to be closed.
        /// </summary>
        public override void OnCloseView()
        {
            base.OnCloseView();
            dataModel.GroupsUsed.ListChanged -= GroupsUsedListChanged;
        }

        #endregion
    }
}
