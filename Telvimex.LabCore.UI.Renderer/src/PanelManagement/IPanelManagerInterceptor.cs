/*
 * Lets a component take part in a panel manager's slot list changes: OnChangingActivity returns an
 * activity for a pending change with its requester, and the other methods receive the lists
 * involved and their delta.
 */
using Telvimex.LabCore.Activities;
using Telvimex.LabCore.UI.ActionRequesters;

namespace Telvimex.LabCore.UI.Renderer.PanelManagement
{
	/// <summary>
	///		Intercepts changes of the panel slots performed by an <see cref="IPanelManager"/>.
	/// </summary>
	public interface IPanelManagerInterceptor
	{
		IActivity OnChangingActivity(PanelSlotList currentList, PanelSlotList newList, PanelSlotListDelta delta, ActionRequester requester);

		void OnChanged(PanelSlotList oldList, PanelSlotList currentList, PanelSlotListDelta delta);

		void OnNavigationCompleted(PanelSlotList oldList, PanelSlotList currentList, PanelSlotListDelta delta);

		void OnPreparePresentationData(PanelSlotList currentList, PanelSlotList newList, PanelSlotListDelta delta);
	}
}
