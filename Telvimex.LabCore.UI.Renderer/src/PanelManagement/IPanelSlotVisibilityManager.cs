namespace Telvimex.LabCore.UI.Renderer.PanelManagement
{
	/// <summary>
	///		Collapses and expands panel slots.
	/// </summary>
	public interface IPanelSlotVisibilityManager
	{
		/// <summary>
		/// Collapses the given slot.
		/// </summary>
		void Collapse(IPanelSlot slot);

		/// <summary>
		/// Expands the given slot.
		/// </summary>
		void Expand(IPanelSlot slot);
	}
}
