using System.Collections.Generic;
using Telvimex.LabCore.Activities;

namespace Telvimex.LabCore.UI.Renderer.PanelConduction
{
	/// <summary>
	///		Represents editing services for library work form items.
	/// </summary>
	/// <remarks>
	///		Implementations are the very same that are supplied by view-model editing properties, such
	///	as <see cref="IDataRecordEditableViewModel"/>. These implementations are developed in the library foundation
	///	and include support for validation, but provide no user experience-controlled policies or view resources.
	/// </remarks>
	public interface IEditingSubservice
	{
		#region Methods

		/// <summary>
		///		Returns a <see cref="IActivity"/> that when resolved has either saved, validated, or did
		///	nothing in regards to an item's editing state.
		/// </summary>
		/// <returns>
		///		An activity for saving edits.
		/// </returns>
		IActivity SaveAllActivity();

		/// <summary>
		///		Returns a <see cref="IActivity"/> that when performed will have discarded edits on the associated
		///	item or made no changes if the item was not in an editing state.
		/// </summary>
		/// <returns>
		///		An activity for discarding edits.
		/// </returns>
		IActivity DiscardAllActivity();

		#endregion

		#region Properties

		/// <summary>
		///		Returns all change messages describing what items have been added or removed from the underlying
		///	source.
		/// </summary>
		IEnumerable<string> ChangeDescriptions { get; }

		/// <summary>
		///		Gets a value indicating whether this instance has changes pending to be saved.
		/// </summary>
		bool HasAnyChanges { get; }

		/// <summary>
		///		Gets a value indicating whether this instance is in an editing state.
		/// </summary>
		bool IsAnyEditing{ get; }

		#endregion
	}
}
