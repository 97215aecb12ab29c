/*
 * Internal contract for rebuilding the breadcrumb trail from a panel slot list.
 */
namespace Telvimex.LabCore.UI.Renderer.PanelManagement
{
	internal interface IInternalBreadcrumbManager
	{
		void UpdateBreadcrumbTrail(PanelSlotList slotList);
	}
}
