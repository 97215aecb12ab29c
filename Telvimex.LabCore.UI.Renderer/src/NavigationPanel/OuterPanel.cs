namespace Telvimex.LabCore.UI.Renderer.NavigationPanel
{
    using System.Windows;
    using System.Windows.Controls;

    /// <summary>
    /// The outer panel represents the entire content of an item in the navigation panel. It acts as a direct 
    /// content panel for the navigation items. The outer panel only allows an inner panel as single child which
    /// in consequence is the inner panel. The inner panel contains the header of a navigation item and also its
    /// content.
    /// </summary>
    public class OuterPanel : Panel
    {
        #region Static members

        /// <summary>
        /// The <see cref="DependencyProperty"/> backing the <see cref="InnerGrid"/> property.
        /// </summary>
        public static readonly DependencyProperty InnerGridProperty =
            DependencyProperty.Register(
                "InnerGrid", typeof(InnerPanel), typeof(OuterPanel),
                new PropertyMetadata(null, PropertyChangedCallback));

        /// <summary>
        /// Seeds a newly assigned inner grid with the last measured width. Before the first measure
        /// pass DesiredSize is 0, so the grid starts at width 0 until MeasureOverride runs.
        /// </summary>
        private static void PropertyChangedCallback(
        DependencyObject dependencyObject,
        DependencyPropertyChangedEventArgs dependencyPropertyChangedEventArgs)
        {
            var panel = (OuterPanel)dependencyObject;
            if (panel.InnerGrid != null)
            {
                panel.InnerGrid.ContentWidth = panel.DesiredSize.Width;
            }
        }

        #endregion

        /// <summary>
        /// Gets ot sets the inner grid.
        /// </summary>
        public InnerPanel InnerGrid
        {
            get
            {
                return (InnerPanel)this.GetValue(InnerGridProperty);
            }
            set
            {
                this.SetValue(InnerGridProperty, value);
            }
        }

        /// <summary>
        /// when overridden in a derived class, measures the size in layout required for child elements and determines 
        /// a size for the <see cref="T:System.Windows.FrameworkElement" />-derived class.
        /// </summary>
        /// <returns>
        /// The size that this element determines it needs during layout, based on its calculations of child element 
        /// sizes.
        /// </returns>
        /// <param name="availableSize">The available size that a parent element can give to the child element. A child
        /// element can request a larger space than what is available; the provided size might be accomodated if scrolling
        /// or other resize behavior is possible in that particular container.</param>
        protected override Size MeasureOverride(Size availableSize)
        {
            if (this.InnerGrid != null)
            {
                this.InnerGrid.ContentWidth = availableSize.Width;
                this.InnerGrid.MaxHeight = availableSize.Height;
                // Height cannot be infinite, so an unbounded height becomes NaN, which lets the
                // grid size to its content.
                this.InnerGrid.Height = double.IsInfinity(availableSize.Height) ? double.NaN : availableSize.Height;

                // Every child must be a FrameworkElement; any other UIElement fails the cast in
                // this loop.
                foreach ( FrameworkElement child in this.Children )
                {
                    if(child != null)
                    {
                        // Measure the children to compute the desired size.
                        child.Measure(availableSize);
                        child.Height = double.IsInfinity(availableSize.Height) ? double.NaN : availableSize.Height;
                    }
                }

                // Takes the full available width. With unbounded height it reports the inner
                // grid's desired height, which is only current when the inner grid is one of the
                // measured Children.
                return new Size(availableSize.Width, double.IsInfinity(availableSize.Height)? this.InnerGrid.DesiredSize.Height : availableSize.Height);
            }

            // Without an inner grid the panel takes no space and its children are not measured.
            return new Size(0,0);
        }

        /// <summary>
        /// Implements <see cref="Panel.ArrangeOverride"/>
        /// </summary>
        /// <param name="finalSize"></param>
        /// <returns></returns>
        protected override Size ArrangeOverride(Size finalSize)
        {
            foreach (UIElement child in this.Children)
            {
                if (child != null)
                {
                    // Every child is placed at the origin with the full size, so children overlap.
                    child.Arrange(new Rect(new Point(0, 0), finalSize));
                }
            }

            return finalSize;
        }
    }
}
