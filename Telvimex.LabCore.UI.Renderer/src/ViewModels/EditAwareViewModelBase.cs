using System.Linq;
using Telvimex.LabCore.UI.ActionRequesters;
using Telvimex.LabCore.UI.Renderer.PanelConduction;

namespace Telvimex.LabCore.UI.Renderer.ViewModels
{
    /// <summary>
    /// Extends <see cref="ViewModelBase"/> and supports edit-aware scenario.
    /// </summary>
    public abstract class EditAwareViewModelBase : ViewModelBase, IConductorAware
    {
    	/// <summary>
        /// Gets or sets the conductor which belongs to current view model.
        /// </summary>
        /// <remarks>
        /// This instance will be set automatically when this view model is activated by the <see cref="IPanelConductor"/>.
        /// </remarks>
        public IPanelConductor Conductor { get; set; }

        /// <summary>
        /// Verify all panels after this instance and ensure that they are not in edit-mode by asking the user
        /// whether the edit-mode panels should be saved or canceled.
        /// </summary>
        /// <param name="requester">requester of this action. Query dialog will centralized on the requester.</param>
        /// <param name="callback">Asynchronous callback continue point.</param>
        public void EnsureChildrenNotEditingAsync(ActionRequester requester, AsyncQueryCallback<bool> callback)
        {
            Guard.ArgumentIsNotNull(callback, "callback");

            // The checks below assume the conductor is set and holds this instance.
            var containerIndex = Conductor.IndexOf(this);
            // If there is no containers after this container
            if (containerIndex + 1 >= Conductor.PanelSlots.Count())
            {
                var qr = new AsyncQueryResult<bool>(true);
                callback(qr);
                return;
            }

            // Only later slots that implement IEditable are checked; earlier slots and this one
            // are never asked.
            var validators = Conductor.PanelSlots.Skip(containerIndex + 1).OfType<IEditable>();
            // The callback is passed on and is called when the conductor finishes.
            Conductor.EnsureNotEditingAsync(validators, requester, callback);
        }
    }
}
