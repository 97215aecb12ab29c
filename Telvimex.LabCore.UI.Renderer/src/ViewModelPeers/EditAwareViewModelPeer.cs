using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;

using Telvimex.LabCore.UI.ActionRequesters;
using Telvimex.LabCore.UI.Modeling;
using Telvimex.LabCore.UI.Renderer.PanelConduction;
using Telvimex.LabCore.UI.ViewModelInteraction;

namespace Telvimex.LabCore.UI.Renderer.ViewModelPeers
{
    public class EditAwareViewModelPeer : ObservableViewModelBehaviorPeerBase, IEditAware, IEditAwareContext, INotifyPropertyChanged, IConductorAware
    {
        private bool isAnyChildEditing;
        private bool isAnyParentEditing;

        #region IEditAware Members

        /// <summary>
        /// Called when editing changed for a panel at the specific index.
        /// </summary>
        /// <param name="index">The index of the panel.</param>
        /// <param name="editingStates">The editing states of all panels.</param>
        public virtual void OnEditingChanged(int index, IEnumerable<EditingState> editingStates)
        {
            Guard.ArgumentIsNotNull(editingStates, () => editingStates);
            // The index must fall within the list of states. For example, with 3 states the index
            // must be between 0 and 2.
            Guard.ArgumentIsInRange(index >= 0 && index < editingStates.Count(), "index");
            if (editingStates.Count() > (index + 1))
            {
                // Children are the panels after the index. For example, with index 1 of states
                // [None, Editing, Editing], Skip(2) looks at the last one only.
                this.IsAnyChildEditing = editingStates.Skip(index + 1).Any(state => state == EditingState.Editing);
            }
            else
            {
                this.IsAnyChildEditing = false;
            }

            if (index > 0)
            {
                // Parents are the panels before the index; Take(index) excludes this panel's own
                // state.
                this.IsAnyParentEditing = editingStates.Take(index).Any(state => state == EditingState.Editing);
            }
            else
            {
                this.IsAnyParentEditing = false;
            }
        }

        /// <summary>
        /// Gets a value indicating whether any child panel is editing.
        /// </summary>
        /// <value><c>true</c> if any child is editing; otherwise, <c>false</c>.</value>
        public virtual bool IsAnyChildEditing
        {
            get
            {
                return this.isAnyChildEditing;
            }

            protected set
            {
                // The change notification fires only on a real change, so repeated
                // OnEditingChanged calls do not cause redundant binding updates.
                if (value != this.isAnyChildEditing)
                {
                    this.isAnyChildEditing = value;
                    OnPropertyChanged(() => this.IsAnyChildEditing);
                }
            }
        }

        /// <summary>
        /// Gets a value indicating whether any parent panel is editing.
        /// </summary>
        /// <value><c>true</c> if any parent is editing; otherwise, <c>false</c>.</value>
        public virtual bool IsAnyParentEditing
        {
            get
            {
                return this.isAnyParentEditing;
            }

            protected set
            {
                if (value != this.isAnyParentEditing)
                {
                    this.isAnyParentEditing = value;
                    OnPropertyChanged(() => this.IsAnyParentEditing);
                }
            }
        }

        #endregion

        #region IConductorAware Members

        /// <summary> Gets or sets the conductor to which this panel environment belongs to. </summary>
        /// <value> A <see cref="IPanelConductor"/> object or <c>null</c> if this environment is not
        ///   attached to any conductor. </value>
        public IPanelConductor Conductor { get; set; }

        /// <summary>
        /// Ensures the conductor, if it is not available, throws an exception.
        /// </summary>
        private void EnsureConductor()
        {
            if (this.Conductor == null)
            {
                var message = string.Format(CultureInfo.InvariantCulture, "The view model peer for {0} has not been bound to its environment and is not operable.", typeof(IEditContext));
                throw new InvalidOperationException(message);
            }
        }

        #endregion

        #region IEditAwareContext members

        /// <summary>
        /// Ensures the child panels are not editing.
        /// </summary>
        /// <param name="requester">The action requester.</param>
        /// <param name="callback">The callback function.</param>
        public void EnsureChildrenNotEditingAsync(ActionRequester requester, AsyncQueryCallback<bool> callback)
        {
            Guard.ArgumentIsNotNull(callback, "callback");

            this.EnsureConductor();
            // If this peer is not in PanelSlots, IndexOf is expected to return -1, and the Skip
            // below then covers every slot.
            var currentIndex = this.Conductor.IndexOf(this);
            // When this is the last panel there are no children, so the callback is invoked
            // synchronously with true.
            if ((currentIndex + 1) >= this.Conductor.PanelSlots.Count())
            {
                var result = new AsyncQueryResult<bool>(true);
                callback(result);
            }
            else
            {
                // Empty slots (null) are skipped, so only panels that are present are asked to
                // stop editing.
                var items = this.Conductor.PanelSlots.Skip(currentIndex + 1).Where(p => p != null);
                this.Conductor.EnsureNotEditingAsync(items, requester, callback);
            }
        }


        #endregion
    }
}
