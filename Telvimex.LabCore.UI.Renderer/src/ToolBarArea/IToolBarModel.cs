using System;
using System.Collections.ObjectModel;

namespace Telvimex.LabCore.UI.Renderer.ToolBarArea
{
	/// <summary>
	///		Provides the items and expansion state of the toolbar.
	/// </summary>
	public interface IToolBarModel
	{
		/// <summary>
		/// Read-only collection of the toolbar items.
		/// </summary>
		ReadOnlyCollection<IToolBarItem> Items { get; }

		/// <summary>
		/// Sets the expanded state of one item and reports the result as a boolean.
		/// </summary>
		bool SetExpanded(IToolBarItem toolBarItem, bool expanded);

		bool IsToolBarExpanded { get; set; }

		bool IsLocked { get; }

		/// <summary>
		/// Raised after the toolbar state has changed.
		/// </summary>
		event EventHandler<ToolBarStateChangedEventArgs> ToolBarStateChanged;

		/// <summary>
		/// Raised before the toolbar state changes.
		/// </summary>
		event EventHandler<ToolBarStateChangingEventArgs> ToolBarStateChanging;
	}
}
