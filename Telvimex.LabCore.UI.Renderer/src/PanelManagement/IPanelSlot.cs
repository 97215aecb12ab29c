namespace Telvimex.LabCore.UI.Renderer.PanelManagement
{
	/// <summary>
	///		Represents a panel slot.
	/// </summary>
	public interface IPanelSlot
	{
		/// <summary>
		/// Index of this slot within its route.
		/// </summary>
		int RouteIndex { get; }

		string ResourceName { get; }

		/// <summary>
		/// Contents currently shown by this slot.
		/// </summary>
		IPanelSlotContents Contents { get; }

		bool IsActive { get; }
	}
}
