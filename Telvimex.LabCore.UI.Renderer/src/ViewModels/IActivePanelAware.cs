namespace Telvimex.LabCore.UI.Renderer.ViewModels
{
	/// <summary>
	///		Notifies a view-model whether its panel is active.
	/// </summary>
	public interface IActivePanelAware
	{
		/// <summary>
		/// Set by the host when the panel becomes active or inactive.
		/// </summary>
		bool IsPanelActive { get; set; }
	}
}
