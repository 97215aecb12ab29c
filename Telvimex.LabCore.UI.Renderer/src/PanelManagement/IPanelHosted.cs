namespace Telvimex.LabCore.UI.Renderer.PanelManagement
{
	/// <summary>
	///		Provides the <see cref="IPanelEnvironment"/> of the panel hosting this instance.
	/// </summary>
	public interface IPanelHosted
	{
		/// <summary>
		/// Environment of the hosting panel, set by the host.
		/// </summary>
		IPanelEnvironment Panel { get; set; }
	}
}
