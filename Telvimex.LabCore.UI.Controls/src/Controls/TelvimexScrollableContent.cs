namespace Telvimex.LabCore.UI.Controls.Controls
{
    using System.Windows;
    using System.Windows.Controls;
    using Telvimex.LabCore.UI.Controls.Extensions;
    using Telvimex.LabCore.UI.Services.VirtualKeyboard;

    /// <summary>
    /// A scrollable content control which can be scrolled via touch and implements the ITelvimexScrollableContent interface.
    /// </summary>
    public class TelvimexScrollableContent : ContentControl, ITelvimexScrollableContent
    {
        /// <summary>
        /// Identifies the
        /// <see cref="TelvimexScrollableContent.ScrollViewerStyle"/>
        /// dependency property.
        /// </summary>
        public static readonly DependencyProperty ScrollViewerStyleProperty = DependencyProperty
        .Register(nameof(ScrollViewerStyle), typeof(Style), typeof(TelvimexScrollableContent), new PropertyMetadata(ScrollViewerStyleChanged));

        /// <summary>
        /// Identifies the
        /// <see cref="TelvimexScrollableContent.HorizontalScrollBarVisibility"/>
        /// dependency property.
        /// </summary>
        public static readonly DependencyProperty HorizontalScrollBarVisibilityProperty = DependencyProperty
        .Register(nameof(HorizontalScrollBarVisibility), typeof(ScrollBarVisibility), typeof(TelvimexScrollableContent), new PropertyMetadata(ScrollBarVisibility.Disabled));

        /// <summary>
        /// Identifies the
        /// <see cref="TelvimexScrollableContent.VerticalScrollBarVisibility"/>
        /// dependency property.
        /// </summary>
        public static readonly DependencyProperty VerticalScrollBarVisibilityProperty = DependencyProperty
        .Register(nameof(VerticalScrollBarVisibility), typeof(ScrollBarVisibility), typeof(TelvimexScrollableContent), new PropertyMetadata(ScrollBarVisibility.Auto));

        /// <summary>
        /// Identifies the
        /// <see cref="TelvimexScrollableContent.ScrollableContent"/>
        /// dependency property.
        /// </summary>
        public static readonly DependencyProperty ScrollableContentProperty = DependencyProperty.Register(
            nameof(ScrollableContent),
            typeof(object),
            typeof(TelvimexScrollableContent),
            new PropertyMetadata(ScrollableContentChanged));

        /// <summary>
        /// Identifies the
        /// <see cref="TelvimexScrollableContent.ComputedVerticalScrollBarVisibility"/>
        /// dependency property.
        /// </summary>
        public static readonly DependencyProperty ComputedVerticalScrollBarVisibilityProperty = DependencyProperty.Register(
            nameof(ComputedVerticalScrollBarVisibility),
            typeof(Visibility),
            typeof(TelvimexScrollableContent),
            new PropertyMetadata(Visibility.Visible));

        /// <summary>
        /// Identifies the
        /// <see cref="TelvimexScrollableContent.ComputedHorizontalScrollBarVisibility"/>
        /// dependency property.
        /// </summary>
        public static readonly DependencyProperty ComputedHorizontalScrollBarVisibilityProperty = DependencyProperty.Register(
            nameof(ComputedHorizontalScrollBarVisibility),
            typeof(Visibility),
            typeof(TelvimexScrollableContent),
            new PropertyMetadata(Visibility.Visible));

        /// <summary>
        /// Gets or sets Computed visibility of the vertical scrollbar.
        /// </summary>
        /// <value>
        /// The computed vertical scrollbar visibility.
        /// </value>
        public Visibility ComputedVerticalScrollBarVisibility
        {
            get => (Visibility)this.GetValue(ComputedVerticalScrollBarVisibilityProperty);
            set => this.SetValue(ComputedVerticalScrollBarVisibilityProperty, value);
        }

        /// <summary>
        /// Gets or sets Computed visibility of the horizontal scrollbar.
        /// </summary>
        /// <value>
        /// The computed horizontal scrollbar visibility.
        /// </value>
        public Visibility ComputedHorizontalScrollBarVisibility
        {
            get => (Visibility)this.GetValue(ComputedHorizontalScrollBarVisibilityProperty);
            set => this.SetValue(ComputedHorizontalScrollBarVisibilityProperty, value);
        }

        /// <summary>
        /// Gets or sets the horizontal scroll bar visibility.
        /// </summary>
        /// <value>
        /// The horizontal scroll bar visibility.
        /// </value>
        public ScrollBarVisibility HorizontalScrollBarVisibility
        {
            get => (ScrollBarVisibility)this.GetValue(HorizontalScrollBarVisibilityProperty);
            set => this.SetValue(HorizontalScrollBarVisibilityProperty, value);
        }

        /// <summary>
        /// Gets or sets the vertical scroll bar visibility.
        /// </summary>
        /// <value>
        /// The vertical scroll bar visibility.
        /// </value>
        public ScrollBarVisibility VerticalScrollBarVisibility
        {
            get => (ScrollBarVisibility)this.GetValue(VerticalScrollBarVisibilityProperty);
            set => this.SetValue(VerticalScrollBarVisibilityProperty, value);
        }

        /// <summary>
        /// Gets or sets the style for the inner ScrollViewer.
        /// </summary>
        /// <value>
        /// The scroll viewer style.
        /// </value>
        public Style ScrollViewerStyle
        {
            get => (Style)this.GetValue(ScrollViewerStyleProperty);
            set => this.SetValue(ScrollViewerStyleProperty, value);
        }

        /// <summary>
        /// Forwards the style to the inner viewer, which is created in code rather than by a
        /// template and so cannot get the style from one.
        /// </summary>
        private static void ScrollViewerStyleChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var scrollableContent = (TelvimexScrollableContent)d;

            if (scrollableContent != null)
            {
                // A null style lets the inner viewer fall back to its implicit or theme style.
                scrollableContent.scrollViewer.Style = (Style)e.NewValue;
            }
        }

        /// <summary>
        /// This is created once in the constructor and set as Content. It lives as long as the
        /// control and is exposed through ScrollViewer.
        /// </summary>
        private readonly ScrollViewer scrollViewer;

        /// <summary>
        /// Initializes a new instance of the <see cref="TelvimexScrollableContent"/> class.
        /// </summary>
        public TelvimexScrollableContent()
        {
            // Stretch makes the inner viewer fill the control, so the viewport is bounded by the
            // control rather than by the size of the content.
            this.HorizontalContentAlignment = HorizontalAlignment.Stretch;
            this.VerticalContentAlignment = VerticalAlignment.Stretch;
            this.scrollViewer = new ScrollViewer();
            // Content must stay the inner viewer. Callers supply what to scroll through
            // ScrollableContent, and assigning Content directly would take the viewer out of the
            // tree.
            this.Content = this.scrollViewer;
            // The wrapper takes no keyboard focus, so tabbing moves straight into the scrolled
            // content.
            this.IsTabStop = false;
            // The inner viewer's scrollbar settings follow this control's properties, which
            // default to horizontal Disabled and vertical Auto.
            this.scrollViewer.Bind(ScrollViewer.HorizontalScrollBarVisibilityProperty, this, HorizontalScrollBarVisibilityProperty);
            this.scrollViewer.Bind(ScrollViewer.VerticalScrollBarVisibilityProperty, this, VerticalScrollBarVisibilityProperty);
            this.Bind(ComputedHorizontalScrollBarVisibilityProperty, this.scrollViewer, ScrollViewer.ComputedHorizontalScrollBarVisibilityProperty);
            this.Bind(ComputedVerticalScrollBarVisibilityProperty, this.scrollViewer, ScrollViewer.ComputedVerticalScrollBarVisibilityProperty);
        }

        /// <summary>
        /// Gets or sets the scrollable content.
        /// </summary>
        /// <value>
        /// The scrollable content.
        /// </value>
        public object ScrollableContent
        {
            get => this.GetValue(ScrollableContentProperty);
            set => this.SetValue(ScrollableContentProperty, value);
        }

        /// <summary>
        /// Puts the new value inside the inner viewer, and a null value empties it. The Content of
        /// this control is left untouched.
        /// </summary>
        private static void ScrollableContentChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var scrollableContent = (TelvimexScrollableContent)d;
            if (scrollableContent != null)
                scrollableContent.scrollViewer.Content = e.NewValue;
        }

        /// <summary>
        /// Gets the scroll viewer.
        /// </summary>
        public ScrollViewer ScrollViewer => this.scrollViewer;
    }
}
