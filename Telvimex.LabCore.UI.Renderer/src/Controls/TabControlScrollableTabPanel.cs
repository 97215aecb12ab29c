/*
 * Lays out tab headers in a single row, showing only a window of consecutive tabs that fits the
 * width. StartTabIndex and LastTabIndex bound that window; a value of -1 in either one picks the
 * direction of filling. Measure first measures every child to find the row height, then adds tab
 * widths greedily from the fixed end. With AutoUpdateIndexes set, it writes the window that fit
 * back into the two indexes. Arrange places the tabs inside that window from the left and hides
 * the rest.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace Telvimex.LabCore.UI.Renderer.Controls
{
	public class TabControlScrollableTabPanel : TabPanel
	{
		/// <summary>
		/// Changing either index outside a measure pass invalidates measure; see
		/// PropertyChangedCallback.
		/// </summary>
		public static readonly DependencyProperty StartTabIndexProperty = DependencyProperty.Register("StartTabIndex", typeof(int), typeof(TabControlScrollableTabPanel), new PropertyMetadata(0, new PropertyChangedCallback(PropertyChangedCallback)));

		public static readonly DependencyProperty LastTabIndexProperty = DependencyProperty.Register("LastTabIndex", typeof(int), typeof(TabControlScrollableTabPanel), new PropertyMetadata(0, new PropertyChangedCallback(PropertyChangedCallback)));
		
		static TabControlScrollableTabPanel()
		{
			DefaultStyleKeyProperty.OverrideMetadata(typeof(TabControlScrollableTabPanel), new FrameworkPropertyMetadata(typeof(TabControlScrollableTabPanel)));
		}

		public int StartTabIndex
		{
			get { return (int)this.GetValue(StartTabIndexProperty); }
			set { this.SetValue(StartTabIndexProperty, value); }
		}

		public int LastTabIndex
		{
			get { return (int)this.GetValue(LastTabIndexProperty); }
			set { this.SetValue(LastTabIndexProperty, value); }
		}

		/// <summary>
		/// Only the absolute value of Right is used, as the width the row starts with before any
		/// tab is added.
		/// </summary>
		public Thickness TabOverflow { get; set; }
		/// <summary>
		/// When false, measure computes the fitted window but leaves StartTabIndex and LastTabIndex
		/// unchanged.
		/// </summary>
		internal bool AutoUpdateIndexes { get; set; }

		private double rowHeight;
		/// <summary>
		/// minIndex and maxIndex hold the window found by the last measure; ArrangeOverride reads
		/// maxIndex as the right edge.
		/// </summary>
		private int minIndex;
		private int maxIndex;
		/// <summary>
		/// Set while MeasureOverride writes the indexes, so those writes do not invalidate measure
		/// again.
		/// </summary>
		private bool measuring;
		private double rowWidth;

		private static void PropertyChangedCallback(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs dependencyPropertyChangedEventArgs)
		{
			var panel = (TabControlScrollableTabPanel)dependencyObject;
			if (!panel.measuring)
			{
				panel.InvalidateMeasure();
			}
		}

		protected override Size MeasureOverride(Size availableSize)
		{
			this.rowHeight = 0;
			this.rowWidth = System.Math.Abs(TabOverflow.Right);
			this.minIndex = this.StartTabIndex;
			this.maxIndex = this.LastTabIndex;
			this.measuring = true;

			MeasureHeight(availableSize);

			// StartTabIndex -1 fills leftward from LastTabIndex, LastTabIndex -1 fills rightward
			// from StartTabIndex, and otherwise both directions are filled around StartTabIndex.
			if (this.StartTabIndex == -1)
			{
				MeasureScrollingForward(availableSize);
			}
			else if (this.LastTabIndex == -1)
			{
				MeasureScrollingBackward(availableSize);
			}
			else
			{
				MeasureResizing(availableSize);
			}

			if (AutoUpdateIndexes)
			{
				// If no tab fit, the -1 end falls back to the fixed index. Example: LastTabIndex 5
				// with tabs 5, 4 and 3 fitting gives minIndex 3, so StartTabIndex becomes 3 and
				// LastTabIndex stays 5.
				if (minIndex == -1)
					minIndex = LastTabIndex;
				if (maxIndex == -1)
					maxIndex = StartTabIndex;

				if (StartTabIndex != minIndex)
					StartTabIndex = minIndex;
				if (LastTabIndex != maxIndex)
					LastTabIndex = maxIndex;
			}

			measuring = false;
			// Returns the row width when the width offered is infinite, NaN or larger than the
			// row. Example: 300 available with a row of 250 gives 250; otherwise the available
			// width is used.
			var width = double.IsInfinity(availableSize.Width) || double.IsNaN(availableSize.Width) || rowWidth < availableSize.Width ? rowWidth : availableSize.Width;
			return new Size { Height = rowHeight, Width = width};
		}

		private void MeasureScrollingForward(Size availableSize)
		{
			MeasureFromRightToLeft(availableSize, LastTabIndex);
		}

		private void MeasureScrollingBackward(Size availableSize)
		{
			MeasureFromLeftToRight(availableSize, StartTabIndex);
		}

		private void MeasureResizing(Size availableSize)
		{
			// Fills rightward from StartTabIndex; only if every later tab fits is the space left
			// over filled leftward from StartTabIndex - 1, which can lower minIndex.
			var completedLeftToRight = MeasureFromLeftToRight(availableSize, StartTabIndex);
			if (completedLeftToRight)
			{
				MeasureFromRightToLeft(availableSize, StartTabIndex - 1);
			}		
		}

		private bool MeasureFromRightToLeft(Size availableSize, int initialIndex)
		{
			var result = true;
			// Min clamps the start to the last child, and a start of -1 skips the loop. The loop
			// stops at the first visible tab that does not fit; collapsed tabs are passed over and
			// add no width.
			for (var i = System.Math.Min(initialIndex, this.Children.Count - 1); i >= 0; i--)
			{
				var item = this.Children[i];
				if (item.Visibility != Visibility.Collapsed)
				{
					var itemDesiredSize = item.DesiredSize;

					var shouldIncludeItem = this.rowWidth + itemDesiredSize.Width <= availableSize.Width;
					if (shouldIncludeItem)
					{
						this.rowWidth += itemDesiredSize.Width;
						this.minIndex = i;
					}
					else
					{
						result = false;
						break;
					}
				}
			}
			// True only when no visible tab overflowed.
			return result;
		}

		private bool MeasureFromLeftToRight(Size availableSize, int initialIndex)
		{
			var result = true;
			for (var i = initialIndex; i < this.Children.Count; i++)
			{
				var item = this.Children[i];
				if (item.Visibility != Visibility.Collapsed)
				{
					var itemDesiredSize = item.DesiredSize;

					var shouldIncludeItem = this.rowWidth + itemDesiredSize.Width <= availableSize.Width;
					if (shouldIncludeItem)
					{
						this.rowWidth += itemDesiredSize.Width;
						this.maxIndex = i;
					}
					else
					{
						result = false;
						break;
					}
				}
			}
			return result;
		}

		private void MeasureHeight(Size availableSize)
		{
			foreach (UIElement child in this.Children)
			{
				// Every child, collapsed or not, is measured here so that the DesiredSize read by
				// the fill passes is current.
				child.Measure(availableSize);

				if (child.Visibility != Visibility.Collapsed)
				{
					if (this.rowHeight < child.DesiredSize.Height)
					{
						this.rowHeight = child.DesiredSize.Height;
					}
				}
			}
		}

		protected override Size ArrangeOverride(Size finalSize)
		{
			Size offset = new Size(0, 0);

			var tabIndex = 0;
			foreach (UIElement child in this.Children)
			{
				// Uses maxIndex from the last measure, not LastTabIndex. Tabs outside the window
				// get opacity 0 and an empty rect.
				if (tabIndex < StartTabIndex || tabIndex > maxIndex)
				{
					child.Opacity = 0;
					child.Arrange(new Rect(0, 0, 0, 0));
					tabIndex++;
					continue;
				}
				var childMargin = (Thickness) child.GetValue(MarginProperty);
				var childMaginLeft = childMargin.Left;
				var childMargingRight = childMargin.Right;
				var childMarginTop = childMargin.Top;
				var childMarginBottom = childMargin.Bottom;

				// The width is taken from the child itself, so collapsed children before it do
				// not shift it; a collapsed child gets no width.
				var desiredSize = new Size(child.Visibility != Visibility.Collapsed ? child.DesiredSize.Width : 0, this.rowHeight);
				// Each tab takes the full row height and sits right after the previous one,
				// starting at x = 0.
				child.Arrange(new Rect(offset.Width, offset.Height, desiredSize.Width, desiredSize.Height));

				var marginAdjustedSize = desiredSize;
				marginAdjustedSize.Height = System.Math.Max(0, marginAdjustedSize.Height - childMarginTop - childMarginBottom);
				marginAdjustedSize.Width = System.Math.Max(0, marginAdjustedSize.Width - childMaginLeft - childMargingRight);

				offset.Width += desiredSize.Width;

				child.Opacity = 1; 
				tabIndex++;
			}

			return finalSize;
		}

		internal double[] GetHeadersSize()
		{
			// The array has one slot per child, but widths are packed in order of visible
			// children. Example: four children with the second collapsed give [w0, w2, w3, 0].
			var result = new double[this.Children.Count];
			int i = 0;
			foreach (UIElement child in this.Children)
			{
				if (child.Visibility != Visibility.Collapsed)
				{
					var columnDesiredSize = child.DesiredSize;

					result[i] = columnDesiredSize.Width;
					i++;
				}
			}

			return result;
		}
	}
}
