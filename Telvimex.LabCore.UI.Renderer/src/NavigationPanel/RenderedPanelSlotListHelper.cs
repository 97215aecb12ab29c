using System.Collections.Generic;
using System.Linq;
using Telvimex.LabCore.UI.Renderer.PanelManagement;

namespace Telvimex.LabCore.UI.Renderer.NavigationPanel
{
	/// <summary>
	/// Provides useful helper functionality for <see cref="IPanelSlotListDelta"/>.
	/// </summary>
	internal class RenderedPanelSlotListHelper
	{
		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="RenderedPanelSlotListHelper"/> class.
		/// </summary>
		/// <param name="list">The list that is being helped.</param>
		/// <param name="delta"><see cref="IPanelSlotListDelta"/> with changes</param>
		/// <param name="slotList">Current <see cref="IPanelSlot"/> list.</param>
		/// <param name="previousVersion">The previousVersion.</param>
		public RenderedPanelSlotListHelper(RenderedPanelSlotList list, IPanelSlotListDelta delta, IList<IPanelSlot> slotList, RenderedPanelSlotList previousVersion)
		{
			this.list = list;
			SlotList = slotList;
			SlotListDelta = delta;
			RemovedSlots = new List<RenderedPanelSlot>();
			// Removed slots are gone from the current list, so they are looked up in the previous
			// version. Without a previous version, none are collected.
			foreach (var s in delta.Removed)
			{
				if (previousVersion != null)
					RemovedSlots.Add(previousVersion.GetByContents(s.Contents));
			}
			// Slots present in both versions keep their view container, column and relative size,
			// so a re-render keeps existing controls and the user's sizing.
			if (previousVersion != null)
			{
				foreach (var s in previousVersion)
				{
					var contents = s.SlotContents;
					// SingleOrDefault returns null when the contents are no longer rendered and
					// throws on duplicates.
					var matchSlot = this.list.SingleOrDefault(s1 => s1.SlotContents == contents);
					if (matchSlot != null)
					{
						matchSlot.ViewContainer = s.ViewContainer;
						matchSlot.ColumnDefinition = s.ColumnDefinition;
						matchSlot.RelativeUncollapsedSize = s.RelativeUncollapsedSize;
					}
				}
			}
		}

		#endregion
		#region Data Members

		private readonly RenderedPanelSlotList list;

		#endregion
		#region Public Properties

		/// <summary>
		/// Gets the <see cref="IPanelSlot"/>s in the current version.
		/// </summary>
		public IList<IPanelSlot> SlotList { get; private set; }

		/// <summary>
		/// Gets the helped <see cref="IPanelSlotListDelta"/>.
		/// </summary>
		public IPanelSlotListDelta SlotListDelta { get; private set; }

		/// <summary>
		/// Gets the removed <see cref="RenderedPanelSlot"/>s.
		/// </summary>
		public List<RenderedPanelSlot> RemovedSlots { get; private set; }

		/// <summary>
		/// Gets the added <see cref="RenderedPanelSlot"/>s.
		/// </summary>
		public List<RenderedPanelSlot> AddedSlots
		{
			get
			{
				// This is recomputed on every access and returns a new list. It throws if an added
				// slot's contents were not rendered, for example because the slot is inactive.
				var contents = SlotListDelta.Added.Select(s => s.Contents);
				return contents.Select(list.GetByContents).ToList();
			}
		}

		/// <summary>
		/// Gets the remaining <see cref="RenderedPanelSlot"/>s.
		/// </summary>
		public List<RenderedPanelSlot> RemainingSlots
		{
			get
			{
				// This is recomputed on every access, like AddedSlots, with the same lookup rules.
				var contents = SlotListDelta.Remaining.Select(s => s.Contents);
				return contents.Select(list.GetByContents).ToList();
			}
		}

		#endregion
	}
}
