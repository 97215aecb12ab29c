using System.Collections.Generic;
using Telvimex.LabCore.UI.Navigation;

namespace Telvimex.LabCore.UI.Renderer.PanelManagement
{
	/// <summary>
	///		Represents an ordered trail of breadcrumb nodes.
	/// </summary>
	public interface IBreadcrumbTrail : IList<IBreadcrumbNode>
	{
		/// <summary>
		/// Presentation data of the main view the trail describes.
		/// </summary>
		IPresentationData MainPresentationData { get; }
	}
}
