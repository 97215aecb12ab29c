using System.Collections.Generic;

namespace Telvimex.LabCore.UI.Renderer.PanelManagement
{
	/// <summary>
	///		Describes which panel slots are added, removed or remain during a change.
	/// </summary>
	public interface IPanelSlotListDelta
	{
		/// <summary>
		/// Slots that appear only in the new list.
		/// </summary>
		IEnumerable<IPanelSlot> Added { get; }

		/// <summary>
		/// Slots that appear only in the old list.
		/// </summary>
		IEnumerable<IPanelSlot> Removed { get; }

		/// <summary>
		/// Slots present in both lists.
		/// </summary>
		IEnumerable<IPanelSlot> Remaining { get; }

		/// <summary>
		/// Kind of change the delta describes.
		/// </summary>
		PanelSlotListDeltaOperation Operation { get; }
	}
}
