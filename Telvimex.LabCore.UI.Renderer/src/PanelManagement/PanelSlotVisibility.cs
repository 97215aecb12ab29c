namespace Telvimex.LabCore.UI.Renderer.PanelManagement
{
	/// <summary>
	///		Describes the visibility of a panel slot.
	/// </summary>
	public enum PanelSlotVisibility
	{
		/// <summary>
		/// Zero is the default, so slots are expanded unless set otherwise.
		/// </summary>
		Expanded = 0,
		Collapsed = 1,
	}
}
