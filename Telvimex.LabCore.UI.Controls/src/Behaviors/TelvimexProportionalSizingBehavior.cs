using System;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Interactivity;

namespace Telvimex.LabCore.UI.Controls.Behaviors
{
    /// <summary>
    /// Controls the size of an element relative to another bounding element.
    /// It automatically scales the smallest depending on proportion.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class TelvimexProportionalSizingBehavior : Behavior<FrameworkElement>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="TelvimexProportionalSizingBehavior" /> class.
        /// </summary>
        public TelvimexProportionalSizingBehavior()
        {
            // The defaults give a 1:1 ratio, so the element is kept square until the proportions
            // are set.
            WidthProportion = 1;
            HeightProportion = 1;
        }

        /// <summary>
        /// Gets or sets the width proportion.
        /// </summary>
        /// <value>The width proportion.</value>
        public double WidthProportion { get; set; }

        /// <summary>
        /// Gets or sets the height proportion.
        /// </summary>
        /// <value>The height proportion.</value>
        public double HeightProportion { get; set; }

        /// <summary>
        /// Gets or sets the calculated direction of the dimension
        /// </summary>
        /// <value>The Calculated direction of the dimension.</value>
        /// <remarks>
        /// If Set to Width, you'll need to set the <see cref="HeightProportion"/> and
        /// the bounding element's width.
        /// If set to Height, you'll need to set the <see cref="WidthProportion"/> and
        /// the bounding element's height.
        /// </remarks>
        public CalculatedDirection CalculatedDirection { get; set; }

        /// <summary>
        /// Hooks on to the assiciated object's SizeChanged event and tries to resize <br />
        /// the viewbox to <see cref="WidthProportion"/> * <see cref="HeightProportion"/>
        /// </summary>
        protected override void OnAttached()
        {
            base.AssociatedObject.SizeChanged += SizeChanged;
        }

        /// <summary>
        /// Called when is detached from the target UIElement or MVVM element.
        /// </summary>
        protected override void OnDetaching()
        {
            base.AssociatedObject.SizeChanged -= SizeChanged;
        }

        private void SizeChanged(object sender, EventArgs e)
        {
            // Returns early on zero or negative proportions so the division below never divides by
            // zero or yields a negative size.
            if (WidthProportion <= 0 || HeightProportion <= 0)
            {
                return;
            }

            if (CalculatedDirection == CalculatedDirection.Height)
            {
                // Height follows width. For example, with ActualWidth 301, HeightProportion 3 and
                // WidthProportion 4, the height is floor(903/4) = 225.
                AssociatedObject.Height = Math.Floor((AssociatedObject.ActualWidth * HeightProportion) / WidthProportion);
            }
            else
            {
                // Width follows height. For example, with ActualHeight 100, WidthProportion 16 and
                // HeightProportion 9, the width is floor(1600/9) = 177.
                AssociatedObject.Width = Math.Floor((AssociatedObject.ActualHeight * WidthProportion) / HeightProportion);
            }
        }

        private static bool IsNumber(double value)
        {
            return !double.IsNaN(value) && !double.IsNegativeInfinity(value) && !double.IsPositiveInfinity(value);
        }
    }
}
