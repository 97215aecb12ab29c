namespace Telvimex.LabCore.UI.Controls.Controls
{
    using System.Windows;
    using Internal;
    using Telvimex.LabCore.UI.Parameterization.Mapping;

    /// <summary>
    /// Replacement for the default .NET ScrollViewer
    /// which fixes a content resize issue when scrollbars are shown.
    /// </summary>
    public class TelvimexScrollViewer : InternalScrollViewer
    {
        /// <summary>
        /// Identifies the
        /// <see cref="TelvimexScrollViewer.ShowVerticalScrollbarPadding"/>
        /// dependency property.
        /// </summary>
        public static readonly DependencyProperty ShowVerticalScrollbarPaddingProperty =
            DependencyProperty.Register(
                nameof(ShowVerticalScrollbarPadding),
                typeof(ScrollbarPaddingVisibility),
                typeof(TelvimexScrollViewer),
                new PropertyMetadata(ScrollbarPaddingVisibility.OnlyWithScrollbar));

        static TelvimexScrollViewer()
        {
            // Points the default style at this type. The theme must therefore hold a style keyed
            // to TelvimexScrollViewer, or the control gets no template.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(TelvimexScrollViewer), new FrameworkPropertyMetadata(typeof(TelvimexScrollViewer)));
        }

        /// <summary>
        /// Gets or sets a value indicating whether a padding is added to the right if vertical scrollbar is visible.
        /// The padding size is obtains from global VSG parameter mapping.
        /// </summary>
        public ScrollbarPaddingVisibility ShowVerticalScrollbarPadding
        {
            get => (ScrollbarPaddingVisibility)GetValue(ShowVerticalScrollbarPaddingProperty);
            set => SetValue(ShowVerticalScrollbarPaddingProperty, value);
        }

        /// <summary>
        /// Adds the left and right margin to all content.
        /// </summary>
        /// <param name="leftOffset">The left offset.</param>
        /// <param name="rightOffset">The right offset.</param>
        protected override void ApplyLeftRightMargin(double leftOffset, double rightOffset)
        {
            // Always pads whatever the scrollbar state is. OnlyWithScrollbar pads only while the
            // vertical scrollbar is actually visible. Any other value adds nothing.
            var showPadding = this.ShowVerticalScrollbarPadding == ScrollbarPaddingVisibility.Always ||
                              (this.ShowVerticalScrollbarPadding == ScrollbarPaddingVisibility.OnlyWithScrollbar &&
                               this.ComputedVerticalScrollBarVisibility == Visibility.Visible);

            // Runs before the padding is added, so the padding lands on top of whatever margin the
            // base call leaves.
            base.ApplyLeftRightMargin(leftOffset, rightOffset);

            if (showPadding)
            {
                // The mapping is read on every call, so a changed value applies on the next margin
                // pass.
                var scrollBarPadding = VsgParameterMapping.Instance.Shs;
                var currentMargin = this.ContentPresenter.Margin;
                // Only the right edge grows. For example, a right margin of 4 with a padding of 12
                // becomes 16.
                this.ContentPresenter.Margin = new Thickness(currentMargin.Left, currentMargin.Top, currentMargin.Right + scrollBarPadding, currentMargin.Bottom);
            }
        }
    }
}
