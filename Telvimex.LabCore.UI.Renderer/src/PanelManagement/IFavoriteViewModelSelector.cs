using Telvimex.LabCore.UI.Renderer.Favorites;

namespace Telvimex.LabCore.UI.Renderer.PanelManagement
{
	/// <summary>
	///		Selects the view-model that provides favorite support for the active view.
	/// </summary>
	public interface IFavoriteViewModelSelector
	{
		/// <summary>
		/// View-model of the active view that provides favorite support.
		/// </summary>
		IViewModelWithFavoriteSupport ActiveViewFavoriteModel { get; }

		/// <summary>
		/// Rebuilds the breadcrumb trail from the given panel slot list.
		/// </summary>
		void UpdateBreadcrumbTrail(PanelSlotList slotList);
	}
}
