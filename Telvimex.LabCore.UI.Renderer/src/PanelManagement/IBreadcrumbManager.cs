namespace Telvimex.LabCore.UI.Renderer.PanelManagement
{
	/// <summary>
	///		Provides the active breadcrumb trail.
	/// </summary>
	public interface IBreadcrumbManager
	{
		/// <summary>
		/// The breadcrumb trail that currently applies to the shell.
		/// </summary>
		IBreadcrumbTrail ActiveBreadcrumbTrail { get; }
	}
}
