using Telvimex.LabCore.UI.Navigation;

namespace Telvimex.LabCore.UI.Renderer.PanelManagement
{
	/// <summary>
	///		Represents the contents of a panel slot.
	/// </summary>
	public interface IPanelSlotContents
	{
		/// <summary>
		/// Whether the slot is expanded or collapsed.
		/// </summary>
		PanelSlotVisibility Visibility { get; }

		/// <summary>
		/// Presentation data of the hosted view.
		/// </summary>
		IPresentationData PresentationData { get; }
	}
}
