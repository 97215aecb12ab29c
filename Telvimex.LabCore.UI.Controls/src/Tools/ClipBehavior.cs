/*
 * Clips the attached element to a rectangle the size of its rendered area minus Margin, with
 * corners rounded by RadiusX and RadiusY. The clip is rebuilt on attach, on Loaded and on every
 * SizeChanged, so it follows the element's current ActualWidth and ActualHeight.
 */
using System;
using System.Windows;
using System.Windows.Interactivity;
using System.Windows.Media;

namespace Telvimex.LabCore.UI.Controls.Tools
{
    /// <summary>
    /// 	Clips a frameworkElement to its actual size.
    /// </summary>
    public class ClipBehavior : Behavior<FrameworkElement>
    {
        #region properties

        public ClipBehavior()
        {
            Margin = new Thickness();
        }

        /// <summary>
        /// Margin, RadiusX and RadiusY are plain properties, so a change after attaching takes
        /// effect only at the next Loaded or SizeChanged.
        /// </summary>
        public Thickness Margin { get; set; }

        public double RadiusX { get; set; }

        public double RadiusY { get; set; }

        #endregion

        protected override void OnAttached()
        {
            base.OnAttached();

            // Before the first layout pass ActualWidth and ActualHeight are zero, so this clip is
            // empty until Loaded or SizeChanged rebuilds it.
            ClipToBounds(AssociatedObject);
            AssociatedObject.Loaded += DoLoaded;
            AssociatedObject.SizeChanged += DoSizeChanged;
        }

        protected override void OnDetaching()
        {
            base.OnDetaching();

            // Detaching stops the updates but leaves the last clip on the element.
            AssociatedObject.Loaded -= DoLoaded;
            AssociatedObject.SizeChanged -= DoSizeChanged;
        }

        private void ClipToBounds(FrameworkElement frameworkElementToClip)
        {
            FrameworkElement frameworkElement = frameworkElementToClip;
            var rect = new RectangleGeometry();
            // Both opposing margins are subtracted from the size: width 100 with Left 5
            // and Right 5 gives a rectangle from x 5 with width 90. Sizes never go below zero.
            rect.Rect = new Rect(0 + Margin.Left, 0 + Margin.Top,
                Math.Max(0, frameworkElementToClip.ActualWidth - Margin.Left - Margin.Right),
                Math.Max(0, frameworkElementToClip.ActualHeight - Margin.Top - Margin.Bottom));
            rect.RadiusX = RadiusX;
            rect.RadiusY = RadiusY;
            frameworkElement.Clip = rect;
        }

        private void DoSizeChanged(object sender, SizeChangedEventArgs e)
        {
            ClipToBounds(sender as FrameworkElement);
        }

        private void DoLoaded(object sender, RoutedEventArgs e)
        {
            ClipToBounds(sender as FrameworkElement);
        }
    }
}
