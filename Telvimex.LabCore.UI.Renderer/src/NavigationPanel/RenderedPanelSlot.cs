using System;
using System.Windows;
using System.Windows.Controls;
using Telvimex.LabCore.UI.Navigation;
using Telvimex.LabCore.UI.Renderer.Controls;
using Telvimex.LabCore.UI.Renderer.PanelManagement;

namespace Telvimex.LabCore.UI.Renderer.NavigationPanel
{
	/// <summary>
	/// Contains information about a rendered <see cref="IPanelSlot"/>.
	/// </summary>
	internal class RenderedPanelSlot
	{
		#region Data Members

		/// <summary>
		/// Held weakly so this record alone does not keep the presentation data alive.
		/// </summary>
		private readonly WeakReference<IPresentationData> presentationData;

		#endregion
		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="RenderedPanelSlot"/> class.
		/// </summary>
		/// <param name="slot">The slot that was rendered.</param>
		public RenderedPanelSlot(IPanelSlot slot)
		{
			Guard.ArgumentIsNotNull(slot, () => slot);
			Slot = slot;
			// The presentation data is captured once here; later changes to the slot's contents do
			// not update it.
			if (Slot.Contents != null)
			{
				this.presentationData = new WeakReference<IPresentationData>(Slot.Contents.PresentationData);
			}
			// Every slot starts at 1.0; RenderedPanelSlotListHelper replaces this with the
			// previous rendering's size when the same contents were already shown.
			RelativeUncollapsedSize = 1.0;
		}

		#endregion
		#region Public Properties

		/// <summary>
		/// Gets the view container where the slot is rendered.
		/// </summary>
		public TelvimexViewContainer ViewContainer { get; set; }

		/// <summary>
		/// Gets the slot that was rendered.
		/// </summary>
		public IPanelSlot Slot { get; set; }

		/// <summary>
		/// Gets the slot's contents.
		/// </summary>
		public IPanelSlotContents SlotContents
		{
			get
			{
				return Slot.Contents;
			}
		}

		/// <summary>
		/// Gets a value indicating whether this slot is collapsed.
		/// </summary>
		public bool IsCollapsed
		{
			get
			{
				// Read through Slot.Contents on every access, so it always reflects the current
				// visibility.
				return SlotContents.Visibility == PanelSlotVisibility.Collapsed;
			}
		}

		/// <summary>
		/// Gets or sets the relative size of the column the contents are rendered into when not collapsed.
		/// </summary>
		public double RelativeUncollapsedSize { get; set; }

		/// <summary>
		/// Gets or sets the column definition the contents are rendered into.
		/// </summary>
		public ColumnDefinition ColumnDefinition { get; set; }

		/// <summary>
		/// Gets the presentation data of the <see cref="SlotContents"/>.
		/// </summary>
		public IPresentationData PresentationData
		{
			get
			{
				return this.presentationData.Target;
			}
		}

		#endregion
	}
}
