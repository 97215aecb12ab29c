using System;
using System.Windows;
using System.Windows.Controls;

namespace Telvimex.LabCore.UI.Controls.Controls.Internal
{
    /// <summary>
    /// A scroll viewer that keeps its content's size stable when the scrollbars come and go: the
    /// content presenter gets left and right margins (<see cref="ApplyLeftRightMargin"/>) instead of
    /// being squeezed by the vertical scrollbar.
    /// </summary>
    public class InternalScrollViewer : ScrollViewer
    {
        public static readonly DependencyProperty LeftMarginProperty =
            DependencyProperty.Register("LeftMargin", typeof(double), typeof(InternalScrollViewer), new PropertyMetadata(0d, OnMarginChanged));

        public static readonly DependencyProperty RightMarginProperty =
            DependencyProperty.Register("RightMargin", typeof(double), typeof(InternalScrollViewer), new PropertyMetadata(0d, OnMarginChanged));

        public InternalScrollViewer()
        {
            ScrollChanged += (s, e) =>
            {
                if (Math.Abs(e.ViewportWidthChange) > 0 || Math.Abs(e.ExtentHeightChange) > 0)
                {
                    UpdateMargin();
                }
            };
        }

        public double LeftMargin
        {
            get { return (double)GetValue(LeftMarginProperty); }
            set { SetValue(LeftMarginProperty, value); }
        }

        public double RightMargin
        {
            get { return (double)GetValue(RightMarginProperty); }
            set { SetValue(RightMarginProperty, value); }
        }

        /// <summary>The presenter of the content, from the template part "PART_ScrollContentPresenter".</summary>
        protected FrameworkElement ContentPresenter { get; private set; }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            ContentPresenter = GetTemplateChild("PART_ScrollContentPresenter") as FrameworkElement ?? new ContentPresenter();
            UpdateMargin();
        }

        /// <summary>Sets the content's left and right margin.</summary>
        protected virtual void ApplyLeftRightMargin(double leftOffset, double rightOffset)
        {
            var margin = ContentPresenter.Margin;
            ContentPresenter.Margin = new Thickness(leftOffset, margin.Top, rightOffset, margin.Bottom);
        }

        private static void OnMarginChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((InternalScrollViewer)d).UpdateMargin();
        }

        private void UpdateMargin()
        {
            if (ContentPresenter != null)
            {
                ApplyLeftRightMargin(LeftMargin, RightMargin);
            }
        }
    }
}
