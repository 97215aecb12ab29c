using System;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interactivity;

namespace Telvimex.LabCore.UI.Controls.Behaviors
{
    /// <summary>
    /// Makes sure that a text is correctly set vertically on its parent.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class TelvimexVerticalTextBehavior : Behavior<TextBlock>
    {
        private Thickness? nonShiftedMargin;

        /// <summary>
        /// Hooks on to the assiciated object's LayoutUpdated event and tries to adjust <br />
        /// the position of the textblock so that the text is centered vertically.
        /// </summary>
        protected override void OnAttached()
        {
            base.AssociatedObject.LayoutUpdated += LayoutUpdated;
        }

        /// <summary>
        /// Unhooks the event handler when the textblock is being detached.
        /// </summary>
        protected override void OnDetaching()
        {
            base.AssociatedObject.LayoutUpdated -= LayoutUpdated;
        }

        /// <summary>
        /// Gets or sets the max height.
        /// </summary>
        /// <value>The max height.</value>
        public double MaxHeight { get; set; }


        private void LayoutUpdated(object sender, EventArgs e)
        {
            FrameworkElement parent = AssociatedObject.Parent as FrameworkElement;
            // The margin is captured only once, so repeated layout passes recompute from the
            // original values instead of adding offsets on top of each other.
            if (nonShiftedMargin == null)
            {
                nonShiftedMargin = AssociatedObject.Margin;
            }
            if (parent != null)
            {
                // This offset centres the text within the parent. For example, with a parent of
                // 100, text of 30 and MaxHeight 50, the offset is round(70/2) = 35. With MaxHeight
                // left at 0, the text height counts as 0.
                double extraOffsetTop = Math.Round((parent.ActualHeight - Math.Min(AssociatedObject.ActualHeight, MaxHeight)) / 2);

                // The left and right margins are kept, and the bottom margin is forced to 0.
                AssociatedObject.Margin = new Thickness(nonShiftedMargin.Value.Left, extraOffsetTop, nonShiftedMargin.Value.Right, 0);
            }
            else
            {
                // Without a parent, the original margin is restored.
                AssociatedObject.Margin = nonShiftedMargin.Value;
            }
        }
    }
}
