using System.Collections.Generic;

namespace Telvimex.LabCore.UI.Renderer.PanelConduction
{
	/// <summary>
	///		Provides members to notify this actor when its item has changed its current editing state
	///	through <see cref="OnEditingChanged"/>.
	/// </summary>
	/// <remarks>
	///		An <seealso cref="IEditAware"/> is usually a view-model which is routed by a <see cref="IPanelConductor"/>,
	///		and not usually an <seealso cref="IEditable"/> item, but in the case of framed <see cref="IEditable"/> items it
	///		is both.
	/// </remarks>
	public interface IEditAware
	{
		#region Methods
		/// <summary>
		///		Occurs when an associated item has changed its editing state.
		/// </summary>
		/// <param name="index">
		///		The index of the item that has changed.
		/// </param>
		/// <param name="editingStates">
		///		The editing states of the associated items.
		/// </param>
		void OnEditingChanged(int index, IEnumerable<EditingState> editingStates);
		#endregion
	}
}
