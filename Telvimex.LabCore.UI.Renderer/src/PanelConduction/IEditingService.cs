using System.Diagnostics.CodeAnalysis;
using Telvimex.LabCore.Activities;
using Telvimex.LabCore.UI.ActionRequesters;
using Telvimex.LabCore.UI.Controls.Controls;
using Telvimex.LabCore.UI.Navigation.Messaging;

namespace Telvimex.LabCore.UI.Renderer.PanelConduction
{
	/// <summary>
	///		Provides state information, and editing actions, strategies, and requests for
	///	library work form editing.
	/// </summary>
	/// <remarks>
	///		This service gathers and manages the editable state of one or more library work forms, or
	///	similar dedicated editing requests. State is queried by external sources that need to know
	///	the current editable state, for example when closing panels and asking the user if unsaved changes
	///	will be lost.
	///	<para />
	///		Additionally, services for requesting editable items save or discard states are provided, allowing the
	///	user to initiate saving or discarding changes from the frame or application menu. Library work forms can also
	///	achieve saving or discarding changes from within the form programmatically, usually through their <see
	///		cref="IDataRecordEditableViewModel" />.
	/// </remarks>
	public interface IEditingService
	{
		#region Methods

		/// <summary>
		///		The default "Save, Discard, Cancel" callout activity. The activity, when resolved, indicates the user
		/// selected option which can be one of Yes, No, or Cancel (with a default button of Yes).
		/// </summary>
		/// <param name="requester">
		///		Specifies the <see cref="ActionRequester"/> that requests the callout.
		/// </param>
		IActivity<TelvimexMessageBoxReturnValue> DefaultSaveDiscardCancelCalloutActivity(
			ActionRequester requester);

		/// <summary>
		/// Adds a subservice whose edit state and save or discard activities are then gathered by
		/// this service.
		/// </summary>
		void RegisterEditingSubservice(IEditingSubservice subservice);
		/// <summary>
		/// Removes a subservice so its edits no longer count towards the gathered state or the save
		/// and discard requests.
		/// </summary>
		void UnregisterEditingSubservice(IEditingSubservice subservice);

		/// <summary>
		///		Evaluates whether or not there are unsaved edits that may be pending. If there would be
		///	unsaved edits the return value will be <see langword="false" />. If there are no unsaved edits
		///	to side steps are issued to ensure that library workforms that were in edits are either returned
		///	to a non-editing state, or are provided with a final chance to notify system services of the
		///	latest edit state they are in.
		/// </summary>
		/// <remarks>
		///		If it cannot be ensured that no edits are pending the activity will resolve as <see langword="false"/>.
		/// Otherwise it will resolve <see langword="true"/>.
		/// <para/>
		/// This activity is normally used before closing a panel in the frame to prevent loss of unsaved changes in a
		/// library work form that may be open in the panel being closed.
		/// </remarks>
		IActivity<bool> EnsureNotEditingActivity(ActionRequester requester);

		/// <summary>
		///		Returns a <see cref="IActivity"/> that saves all pending changes.
		/// </summary>
		IActivity SaveAllActivity();

		/// <summary>
		///		Returns a <see cref="IActivity"/> that discards all pending changes.
		/// </summary>
		IActivity DiscardAllActivity();

		#endregion Methods

		#region Properties

		/// <summary>
		///		Gets a value indicating if there are any edit operations in progress in any way that the editable
		///	services have been made aware of.
		/// </summary>
		bool IsAnyEditing { get; }

		/// <summary>
		///		Gets a value indicating if there are any changes pending to be saved.
		/// </summary>
		bool HasAnyChanges { get; }


		#endregion Properties
	}
}
