namespace Telvimex.LabCore.UI.Renderer.PanelConduction
{
	/// <summary>
	/// 	Provides the <see cref="IPanelConductor" />, when set to a <see cref="Telvimex.LabCore.UI.Renderer.ViewModels.ViewModel" />.
	/// </summary>
	public interface IConductorAware
	{
		/// <summary>
		/// 	Gets or sets the <see cref="IPanelConductor" />.
		/// </summary>
		IPanelConductor Conductor { get; set; }
	}
}
