/*
 * Carries a panel slot list change to event handlers: the delta and the current slot list, both of
 * which must be non-null when the object is constructed.
 */
namespace Telvimex.LabCore.UI.Renderer.PanelManagement
{
	using System.Collections.Generic;



	public class PanelContentChangedEventArgs : System.EventArgs
	{
		public PanelContentChangedEventArgs(IPanelSlotListDelta delta, IEnumerable<IPanelSlot> currentList)
		{
			Guard.ArgumentIsNotNull(delta, "delta");
			Guard.ArgumentIsNotNull(currentList, "currentList");

			this.Delta = delta;
			this.CurrentList = currentList;
		}



		public IPanelSlotListDelta Delta
		{
			get;
			internal set;
		}

		public IEnumerable<IPanelSlot> CurrentList
		{
			get;
			internal set;
		}
	}
}
