using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using Telvimex.LabCore.UI.Navigation;
using Telvimex.LabCore.UI.Renderer.Controls;
using Telvimex.LabCore.UI.Renderer.PanelManagement;

namespace Telvimex.LabCore.UI.Renderer.NavigationPanel
{
	/// <summary>
	/// Represents a rendered panel slot list.
	/// </summary>
	internal class RenderedPanelSlotList : List<RenderedPanelSlot>
	{
		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="RenderedPanelSlotList"/> class.
		/// </summary>
		/// <param name="slotList">The slot list that was rendered.</param>
		internal RenderedPanelSlotList(IEnumerable<IPanelSlot> slotList)
		{
			// Only active slots are rendered. Inactive slots are absent, so looking up their
			// contents in this list throws.
			var renderedSlots = from s in slotList
			                    where s.IsActive
			                    select new RenderedPanelSlot(s);
			AddRange(renderedSlots);
		}

		#endregion
		#region Methods

		/// <summary>
		/// Sets the view control for the specified <see cref="slotContents"/>.
		/// </summary>
		/// <param name="viewContainer">The content whose contents should be set.</param>
		/// <param name="slotContents">The slot contents.</param>
		public void SetViewControl(TelvimexViewContainer viewContainer, IPanelSlotContents slotContents)
		{
			// Contents are matched by reference. Single throws if no rendered slot, or more than
			// one, holds these contents.
			var s = (from s1 in this
			         where s1.SlotContents == slotContents
			         select s1).Single();
			s.ViewContainer = viewContainer;
		}

		/// <summary>
		/// Sets the column definition for the specified <see cref="slotContents"/>.
		/// </summary>
		/// <param name="columnDefinition">The column definition.</param>
		/// <param name="slotContents">The target slot contents.</param>
		public void SetColumnDefinition(ColumnDefinition columnDefinition, IPanelSlotContents slotContents)
		{
			var s = (from s1 in this
			         where s1.SlotContents == slotContents
			         select s1).Single();
			s.ColumnDefinition = columnDefinition;
		}

		/// <summary>
		/// Returns the rendered content control for the given <see cref="IPanelSlot"/>.
		/// </summary>
		/// <param name="slotContents">The slot contents.</param>
		public TelvimexViewContainer GetContentControlForSlot(IPanelSlotContents slotContents)
		{
			// This yields null when no view container has been set yet for the matching slot.
			return (from s in this
			        where s.SlotContents == slotContents
			        select s.ViewContainer).Single();
		}

		/// <summary>
		/// Returns the rendered <see cref="ColumnDefinition"/> for the given <see cref="IPanelSlot"/>.
		/// </summary>
		/// <param name="slotContents">The slot contents.</param>
		public ColumnDefinition GetColumnDefinitionForSlot(IPanelSlotContents slotContents)
		{
			// This yields null when no column definition has been set yet for the matching slot.
			return (from s in this
			        where s.SlotContents == slotContents
			        select s.ColumnDefinition).Single();
		}

		/// <summary>
		/// Gets the <see cref="RenderedPanelSlot"/> for the given <paramref name="slotContents"/>.
		/// </summary>
		/// <param name="slotContents">The slot contents.</param>
		public RenderedPanelSlot GetByContents(IPanelSlotContents slotContents)
		{
			return (from s in this
			        where s.SlotContents == slotContents
			        select s).Single();
		}

		#endregion
	}
}
