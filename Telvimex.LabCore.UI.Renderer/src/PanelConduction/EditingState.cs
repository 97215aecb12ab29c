namespace Telvimex.LabCore.UI.Renderer.PanelConduction
{
	/// <summary>
	///		Describes the editing state of an item.
	/// </summary>
	public enum EditingState
	{
		/// <summary>
		///		No editing state is known.
		/// </summary>
		None = 0,

		/// <summary>
		///		The item is being edited.
		/// </summary>
		Editing = 1,

		/// <summary>
		///		The item is not being edited.
		/// </summary>
		NotEditing = 2,
	}
}
