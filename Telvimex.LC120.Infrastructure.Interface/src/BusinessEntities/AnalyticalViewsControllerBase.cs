namespace Telvimex.LC120.Infrastructure.Interface.BusinessEntities
{
    using System;
    using System.Collections.Generic;


    /// <summary>
    /// Contains the interfaces for analytic view controller base .
    /// </summary>
    public class AnalyticalViewsControllerBase : WorkItemController
    {
        /// <summary>
        /// Const string for selected graphs key.
        /// </summary>
        private const string SelectedGraphsKey = "SelectedGraphsKey";

        /// <summary>
        /// Gets SelectedGraphs.
        /// </summary>
        public virtual IEnumerable<Guid> SelectedGraphs
        {
            get
            {
                // Null until ChangeSelection has stored a selection; a value that is not a Guid
                // array also reads as null.
                return this.WorkItem.State[SelectedGraphsKey] as Guid[];
            }
        }

        /// <summary>
        /// Change selection event.
        /// </summary>
        /// <param name="sender">The object send to.</param>
        /// <param name="selectedGraphs">The selected graphs.</param>
        public virtual void ChangeSelection(object sender, Guid[] selectedGraphs)
        {
            // State is written before the event fires so that handlers reading SelectedGraphs see
            // the new selection.
            this.WorkItem.State[SelectedGraphsKey] = selectedGraphs;
            // Only descendant work items receive this topic; the event argument carries the same
            // array that was stored.
            this.WorkItem.FireEventInDescendants("topic://SelectionChanged", sender, new EventArgs<Guid[]>(selectedGraphs));
        }
    }
}
