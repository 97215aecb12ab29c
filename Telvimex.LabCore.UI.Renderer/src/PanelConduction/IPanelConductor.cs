using System;
using System.Collections.Generic;
using Telvimex.LabCore.Activities;
using Telvimex.LabCore.UI.ActionRequesters;

namespace Telvimex.LabCore.UI.Renderer.PanelConduction
{
	/// <summary>
	///		Coordinates saving, discarding and edit checks for the editable items hosted in panel slots.
	/// </summary>
	public interface IPanelConductor : IDisposable
	{
		#region Methods

		/// <summary>
		/// Saves the given items and reports completion through the callback rather than returning
		/// an activity.
		/// </summary>
		void SaveAsync(IEnumerable<IEditable> items, AsyncOperationCallback callback);

		/// <summary>
		/// Returns an activity that saves the given items when it is executed.
		/// </summary>
		IActivity SaveActivity(IEnumerable<IEditable> items);

		/// <summary>
		/// Discards the edits of the given items and reports completion through the callback.
		/// </summary>
		void DiscardAsync(IEnumerable<IEditable> items, AsyncOperationCallback callback);

		/// <summary>
		/// Returns an activity that discards the edits of the given items when it is executed.
		/// </summary>
		IActivity DiscardActivity(IEnumerable<IEditable> items);

		/// <summary>
		/// Reports through the callback whether the given items can be left with no edits pending;
		/// the requester identifies who asked.
		/// </summary>
		void EnsureNotEditingAsync(IEnumerable<IEditable> items, ActionRequester requester, AsyncQueryCallback<bool> callback);

		/// <summary>
		/// Activity form of the edit check; it resolves to whether the given items can be left with
		/// no edits pending.
		/// </summary>
		IActivity<bool> EnsureNotEditingActivity(IEnumerable<IEditable> items, ActionRequester requester);

		/// <summary>
		///		Returns the index of the given slot, or a negative value if it is not conducted.
		/// </summary>
		int IndexOf(IEditAware editAwareSlot);

		/// <summary>
		/// Returns an activity that discards edits on all conducted panel slots.
		/// </summary>
		IActivity DiscardAllActivity();

		/// <summary>
		/// Returns an activity that saves edits on all conducted panel slots.
		/// </summary>
		IActivity SaveAllActivity();

		#endregion Methods

		#region Properties

		/// <summary>
		///		Gets the editable items of the conducted panel slots.
		/// </summary>
		IEnumerable<IEditable> PanelSlots { get; }

		/// <summary>
		/// True when any conducted slot has changes waiting to be saved.
		/// </summary>
		bool HasAnyChanges { get; }

		/// <summary>
		/// True when any conducted slot is currently in an editing state.
		/// </summary>
		bool IsAnyEditing { get; }

		#endregion Properties
	}
}
