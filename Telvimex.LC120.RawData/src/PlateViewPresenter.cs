/*
 * Keeps the plate view's selection in step with the selection held by the work item's controller.
 * When the view is ready, it reads the raw data model from shared state, then sizes and fills the
 * plate. It selects the graphs the controller already holds and only then subscribes to the view's
 * selection event. User selections go to the controller's ChangeSelection. Selections published on
 * the SelectionChanged topic by other senders are mapped back to plate cells, with the view's
 * reporting switched off so they do not loop back.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.EventBroker;
using Telvimex.LC120.Infrastructure.Common.Controls.Plate;
using Telvimex.LC120.Infrastructure.Common.Controls.Grids.ResultGridBase;
using Telvimex.LC120.Infrastructure.Interface;

namespace Telvimex.LC120.RawData
{
    public class PlateViewPresenter : Presenter<IPlateView>
    {
        #region ctor

        public PlateViewPresenter()
        { }

        #endregion ctor

        #region methods

        /// <summary>
        /// Raises the close view event.
        /// </summary>
        public override void OnCloseView()
        {
            // Detaches from the view's selection event and removes the topic subscription, so a
            // closed presenter stops reacting. The topic is touched only while a WorkItem is set.
            this.CloseView();
            this.View.PlateSelectionChanged -= this.View_PlateSelectionChanged;

            if (this.WorkItem != null)
            {
                this.WorkItem.EventTopics["topic://SelectionChanged"].RemoveSubscription(
                                                                                                 this,
                                                                                                 "SelectSeriesRange");
            }
        }

        /// <summary>
        /// Raises the view ready event.
        /// </summary>
        public override void OnViewReady()
        {
            base.OnViewReady();
            // Without a model, nothing is loaded and the view's selection event is never
            // subscribed, so user selections are not forwarded.
            RawDataModel model = base.WorkItem.State["RawDataModelId"] as RawDataModel;
            if (model != null)
            {
                this.View.SetPlateSize(model.PlateSize);
                this.View.Plate.SetDataSource(model.DataSource);

            var controlledWorkItem = base.WorkItem as ControlledWorkItem<RawDataWorkItemController>;

            // The starting selection is applied before the handler is attached, so it is never
            // forwarded to the controller.
            this.SelectPlateItems(controlledWorkItem.Controller.SelectedGraphs);
                this.View.PlateSelectionChanged += new System.EventHandler<EventArgs<Guid[]>>(this.View_PlateSelectionChanged);
            }
        }
      
        /// <summary>
        /// Runs on the UI thread. Selections this presenter published itself are skipped, and so
        /// are null event args.
        /// </summary>
        [EventSubscription("topic://SelectionChanged", ThreadOption.UserInterface)]
        public void SelectSeriesRange(object sender, EventArgs<Guid[]> e)
        {
            if (sender != this && e != null)
            {
                SelectPlateItems(e.Data);
            }
        }

        /// <summary>
        /// Collects the column and row of every plate item whose GraphId is in the list. For
        /// example, Ids of two wells give two positions. A null list leaves no cells selected.
        /// </summary>
        private void SelectPlateItems(IEnumerable<Guid> graphIds)
        {
            List<PlatePosition> platePositions = new List<PlatePosition>();       
            if (graphIds != null)
            {
                List<Guid> guidList = new List<Guid>(graphIds);
                foreach (RawDataSource item in this.View.Plate.Items)
                {
                    if (guidList.Contains(item.GraphId))
                    {
                        platePositions.Add(new PlatePosition(item.ColumnIndex, item.RowIndex));
                    }
                }
            }

            // Turns reporting off during SelectCells, so the resulting plate event is not sent
            // back to the controller, and then turns it back on.
            this.View.HandlePlateSelectionChange = false;
            this.View.Plate.SelectCells(platePositions);
            this.View.HandlePlateSelectionChange = true;
        }
       
        /// <summary>
        /// Passes this presenter as the sender, which SelectSeriesRange compares against to skip
        /// its own selections.
        /// </summary>
        private void View_PlateSelectionChanged(object sender, EventArgs<Guid[]> e)
        {
            var controlledWorkItem = base.WorkItem as ControlledWorkItem<RawDataWorkItemController>;
         
            controlledWorkItem.Controller.ChangeSelection(this, e.Data);
        }

        #endregion methods
    }
}
