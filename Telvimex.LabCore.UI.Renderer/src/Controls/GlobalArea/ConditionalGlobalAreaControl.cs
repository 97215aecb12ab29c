/*
 * Shows its first child only while the resizing phase of the nearest GlobalAreaPanel ancestor
 * allows it, and otherwise gives that child no size. On the first measure it finds that ancestor
 * and binds CurrentPhase to the ancestor's ResizingPhaseProperty. A phase change then triggers a
 * new measure pass on the ancestor, which re-measures this control against the same visibility
 * test. Unloading drops the ancestor reference, so the next measure finds and binds it again.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Telvimex.LabCore.UI.Renderer.Utils;
using Telvimex.LabCore.UI.Controls;

namespace Telvimex.LabCore.UI.Renderer.Controls.GlobalArea
{
	public class ConditionalGlobalAreaControl : System.Windows.Controls.Panel
	{

		/// <summary>
		/// Starts at 0 and is fed by the binding set in BindToGlobalAreaPanel; each change calls
		/// CurrentPhaseChanged.
		/// </summary>
		public static readonly DependencyProperty CurrentPhaseProperty = DependencyProperty.Register("CurrentPhase", typeof(Int32), typeof(ConditionalGlobalAreaControl),
			new PropertyMetadata(0, new PropertyChangedCallback(CurrentPhaseChanged)));


		private GlobalAreaPanel panel;

		public ConditionalGlobalAreaControl()
		{
			this.Unloaded += delegate(Object sender, RoutedEventArgs e)
			{
				// Clearing the reference makes the next measure search the tree again.
				this.panel = null;	
			};
		}

		private Int32 CurrentPhase
		{
			get { return (Int32) this.GetValue(CurrentPhaseProperty); }
		}

		public Int32 MaximumAllowedResizingPhase { get; set; }

		public Boolean IsNegated { get; set; }

		private static void CurrentPhaseChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
		{
			// Passes this control to VisualTreeUtil so the GlobalAreaPanel ancestor's measure is
			// invalidated.
			VisualTreeUtil.InvalidateAncestorMeasure<GlobalAreaPanel>((FrameworkElement) obj);
		}

		protected override Size MeasureOverride(Size availableSize)
		{
			this.BindToGlobalAreaPanel();
			// The <= binds tighter than ^, so IsNegated flips the comparison: with maximum 2 and
			// phase 3 the child is hidden, but with IsNegated it is shown; a hidden child is not
			// measured and the size is empty.
			if (Children.Count > 0 && (CurrentPhase <= MaximumAllowedResizingPhase ^ IsNegated))
			{
				this.Children[0].Measure(availableSize);
				return this.Children[0].DesiredSize;
			}

			return new Size();
		}

		private void BindToGlobalAreaPanel()
		{
			if (this.panel == null)
			{
				// Runs on every measure until an ancestor is found; without one the phase stays at
				// its default of 0.
				this.panel = (GlobalAreaPanel)TelvimexVisualTreeWalker.FindParent(this, f => f is GlobalAreaPanel);
				if (this.panel != null)
				{
					this.SetBinding(CurrentPhaseProperty, new Binding
					{
						Source = this.panel,
						Path = new PropertyPath(GlobalAreaPanel.ResizingPhaseProperty)
					});
				}
			}
		}

		protected override Size ArrangeOverride(Size finalSize)
		{
			if (Children.Count > 0)
			{
				Boolean shown = CurrentPhase <= MaximumAllowedResizingPhase ^ IsNegated;
				// A hidden child is arranged into an empty rect rather than collapsed.
				Children[0].Arrange(shown ? new Rect(0, 0, finalSize.Width, finalSize.Height) : new Rect());
			}
			return finalSize;
		}
	}
}
