using System;
using System.Windows;
using System.Windows.Controls;
using Telvimex.LabCore.UI.Controls.Controls;

namespace Telvimex.LabCore.UI.Renderer.Controls
{
	/// <summary>
	/// Lays out two children: child 0 is a border whose Content is a TabControlScrollableTabPanel,
	/// child 1 holds the scroll buttons pinned to the right edge.
	/// </summary>
	public class TabControlHeaderPanel : Panel
	{
		protected override Size MeasureOverride(Size availableSize)
		{
			// The cast throws if the border's content is not a TabControlScrollableTabPanel.
			TabControlScrollableTabPanel tabPanel = (TabControlScrollableTabPanel)TabPanel.Content;

			//Disable autohupdate indexes if letting the measure to the tab panel in normal case
			tabPanel.AutoUpdateIndexes = false;

			//First, measure the tab panel with infinity width ( all tabs ).
			this.TabPanel.Measure(new Size(Double.PositiveInfinity, availableSize.Height));
			var tabPanelDesiredSize = this.TabPanel.DesiredSize;

			// Scroll buttons appear only when all tabs together are wider than the space;
			// otherwise they collapse and give up their width.
			if (tabPanelDesiredSize.Width > availableSize.Width)
			{
				//Show the scrolls buttons
				this.ScrollButtons.Visibility = Visibility.Visible;

				//Messure the scrolls buttons
				this.ScrollButtons.Measure(new Size(availableSize.Width, availableSize.Height));

				//Enable autoupdate of indexes ( because what is going next is resizing tabs not scrolling)
				tabPanel.AutoUpdateIndexes = true;

				//Messure the tab panel with the availableSize.Width - ScrollButtons.DesiredSize.Width
				this.TabPanel.Measure(new Size(availableSize.Width - ScrollButtons.DesiredSize.Width, availableSize.Height));
			}
			else
			{
				//Hide the scroll buttons
				this.ScrollButtons.Visibility = Visibility.Collapsed;

				//Enable auto update of indexes ( because some tab can changes width - resizing )
				tabPanel.AutoUpdateIndexes = true;

				//Messure the tab panel with the availableSize.Width 
				this.TabPanel.Measure(new Size(availableSize.Width, availableSize.Height));
			}

			var desiredSize = this.TabPanel.DesiredSize;
			// Width is the tab row plus the buttons' desired width; once collapsed, the buttons
			// add nothing here.
			return new Size(desiredSize.Width + this.ScrollButtons.DesiredSize.Width, Math.Max(this.TabPanel.DesiredSize.Height, this.ScrollButtons.DesiredSize.Height));
		}

		private UIElement ScrollButtons
		{
			get { return this.Children[1]; }
		}

		private TelvimexBorderBase TabPanel
		{
			get { return this.Children[0] as TelvimexBorderBase; }
		}

		protected override Size ArrangeOverride(Size finalSize)
		{
			// The buttons sit in the last ScrollButtons.DesiredSize.Width of the row and the tab
			// panel takes what remains to their left.
			this.ScrollButtons.Arrange(new Rect(finalSize.Width - ScrollButtons.DesiredSize.Width, 0, ScrollButtons.DesiredSize.Width, finalSize.Height));
			this.TabPanel.Arrange(new Rect(0, 0, finalSize.Width - ScrollButtons.DesiredSize.Width, finalSize.Height));

			return finalSize;
		}
	}
}
