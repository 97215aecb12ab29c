/*
 * Internal access to a panel manager's breadcrumb manager and favorite view-model selector.
 */
namespace Telvimex.LabCore.UI.Renderer.PanelManagement
{
	internal interface IInternalPanelManager
	{
		IBreadcrumbManager Breadcrumbs { get; }

		IFavoriteViewModelSelector FavoriteViewModelSelector { get; }
	}
}
