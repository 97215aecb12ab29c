namespace Telvimex.LabCore.UI.Renderer.WorkArea
{
	/// <summary>
	///		Allows changing the selected application tab.
	/// </summary>
	public interface IApplicationTabModelManagement
	{
		/// <summary>
		/// Settable index that selects the application tab.
		/// </summary>
		int SelectedIndex { get; set; }
	}
}
