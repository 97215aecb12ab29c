namespace Telvimex.LabCore.UI.Renderer
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Linq;
    using System.Resources;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Data;
    using System.Windows.Input;
    using System.Windows.Media.Animation;
    using Telvimex.LabCore.UI.Parameterization.Mapping;

    /// <summary>
    /// Class MainPanelControl
    /// </summary>
    [View("MainPanelControl")]
    public partial class MainPanelControl
    {
        /// <summary>
        /// Property to encapsulate the visibility of empty content area.
        /// </summary>
        private static readonly DependencyProperty ContentAreaVisibilityProperty =
            DependencyProperty.Register(
                "ContentAreaVisibility",
                typeof(Visibility),
                typeof(MainPanelControl),
                new PropertyMetadata(Visibility.Collapsed, ContentVisibilityChanged));

        /// <summary>
        /// Property to encapsulate the visibility of the internal content container.
        /// </summary>
        private static readonly DependencyProperty ContentContainerVisibilityProperty =
            DependencyProperty.Register(
                "ContentContainerVisibility",
                typeof(Visibility),
                typeof(MainPanelControl),
                new PropertyMetadata(Visibility.Collapsed, ContentVisibilityChanged));

        /// <summary>
        /// Property key to handle  margin of the positive feedback.
        /// </summary>
        private static readonly DependencyPropertyKey PositiveFeedbackMarginPropertyKey =
            DependencyProperty.RegisterReadOnly(
                "PositiveFeedbackMargin",
                typeof(Thickness),
                typeof(MainPanelControl),
                new FrameworkPropertyMetadata(new Thickness(0, 0, 0, 0), FrameworkPropertyMetadataOptions.AffectsMeasure));

        /// <summary>
        /// Property to handle margin of the positive feedback.
        /// </summary>
        public static readonly DependencyProperty PositiveFeedbackMarginProperty = PositiveFeedbackMarginPropertyKey.DependencyProperty;

        /// <summary>
        /// Identifies the <see cref="ContentTabExpansionChangedCommand" /> dependency property.
        /// </summary>
        public static readonly DependencyProperty ContentTabExpansionChangedCommandProperty = DependencyProperty.Register(
            "ContentTabExpansionChangedCommand",
            typeof(ICommand),
            typeof(MainPanelControl),
            new PropertyMetadata(null));

        /// <summary>
        /// Identifies the <see cref="ToolBarExpanded" /> dependency property.
        /// </summary>
        public static readonly DependencyProperty ToolBarExpandedProperty = DependencyProperty.Register(
            "ToolBarExpanded",
            typeof(bool),
            typeof(MainPanelControl),
            new PropertyMetadata(false, (o, a) => ((MainPanelControl)o).ToolBarExpandedChanged(a)));

        /// <summary>
        /// Identifies the <see cref="BindableActualWidth" /> dependency property.
        /// </summary>
        public static readonly DependencyProperty BindableActualWidthProperty = DependencyProperty.Register(
            "BindableActualWidth",
            typeof(double),
            typeof(MainPanelControl),
            new PropertyMetadata(0.0));

        /// <summary>
        /// The height of the collapsed tab header band.
        /// </summary>
        private readonly double tabHeaderHeightCollapsed;

        /// <summary>
        /// A value indicating whether this control is being initialized.
        /// </summary>
        private readonly bool isInitializing;

        /// <summary>
        /// The collapsed height.
        /// </summary>
        private readonly double collapsedHeight;

        /// <summary>
        /// Adapted storyboard to make it testable
        /// </summary>
        private IStoryboard sbAnimateToolBar;

        /// <summary>
        /// The double animation.
        /// </summary>
        private DoubleAnimation toolbarAnimation;

        /// <summary>
        /// Initializes a new instance of the <see cref="MainPanelControl" /> class.
        /// </summary>
        public MainPanelControl()
        {
            // While this flag is set, ToolBarExpanded changes raised by the bindings below do not
            // start the animation.
            this.isInitializing = true;
            this.InitializeComponent();

            // The storyboard and animation must be fetched before any toolbar positioning, which
            // relies on both.
            this.InitializeFieldsForResources();

            this.SetBinding(ContentTabExpansionChangedCommandProperty, new Binding("ContentTabExpansionChangedCommand"));
            this.SetBinding(ToolBarExpandedProperty, new Binding("ToolBarExpanded"));

            // In standard interaction mode there is no collapsed tab header band; otherwise it is
            // three Svs units plus one Y unit high.
            this.tabHeaderHeightCollapsed = InteractionModeMapping.Instance.InteractionMode == UI.Configuration.InteractionModeKind.Standard
                ? 0
                : (3 * VsgParameterMapping.Instance.Svs) + VsgParameterMapping.Instance.Y;
            this.collapsedHeight = VsgParameterMapping.Instance.Ga;
            this.SizeChanged += this.MainPanelControlSizeChanged;
            this.isInitializing = false;
            // The first position is applied without animation so the toolbar starts at its final
            // height.
            this.UpdateToolbarPosition(this.ToolBarExpanded, false);

            // These bindings are set last because their change callbacks reposition the toolbar,
            // which needs the fields assigned above.
            this.SetBinding(ContentAreaVisibilityProperty, new Binding("Content.Visibility") { Source = ContentContainer });
            this.SetBinding(ContentContainerVisibilityProperty, new Binding("Visibility") { Source = ContentContainer });
        }

        /// <summary>
        /// Mains the panel control size changed.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="SizeChangedEventArgs" /> instance containing the event data.</param>
        private void MainPanelControlSizeChanged(object sender, SizeChangedEventArgs e)
        {
            // While the animation runs it owns the Height, so a resize only sets the height
            // directly once the storyboard has stopped.
            if (this.sbAnimateToolBar.GetCurrentState() == ClockState.Stopped)
            {
                this.ToolBarAreaControl.Height = this.CalculateToolbarHeight(this.ToolBarExpanded);
            }

            this.BindableActualWidth = e.NewSize.Width;
        }

        /// <summary>
        /// Contents the visibility changed.
        /// </summary>
        /// <param name="d">The <see cref="DependencyObject" /> instance containing the event data.</param>
        /// <param name="a">a</param>
        private static void ContentVisibilityChanged(DependencyObject d, DependencyPropertyChangedEventArgs a)
        {
            var main = (MainPanelControl)d;
            // Both content visibility properties affect the expanded height, so any change
            // re-applies the current position at once.
            main.JumpToPosition();
        }

        /// <summary>
        /// Updates the toolbar position.
        /// </summary>
        /// <param name="value">if set to <c>true</c> the toolbar area is displayed expanded, otherwise it is collapsed.</param>
        /// <param name="animate">if set to <c>true</c> then animate change between normal and deactivated mode.</param>
        private void UpdateToolbarPosition(bool value, bool animate)
        {
            // Stopping first cancels any running animation before its target value is replaced.
            this.sbAnimateToolBar.Stop();
            this.sbAnimateToolBar.Completed -= this.SbCompleted;
            this.toolbarAnimation.To = this.CalculateToolbarHeight(value);
            if (animate)
            {
                // The handler removes itself in SbCompleted, so each Begin adds one subscription
                // that is used once.
                this.sbAnimateToolBar.Completed += this.SbCompleted;
                this.sbAnimateToolBar.Begin();
                // The feedback margin moves at the start of the animation rather than waiting for
                // it to finish.
                this.CalculateFeedbackPosition(value);
            }
            else
            {
                // Seeking to zero on a stopped storyboard applies no height; JumpToPosition then
                // sets the final height directly.
                this.sbAnimateToolBar.SeekAlignedToLastTick(TimeSpan.FromTicks(0));
                this.JumpToPosition();
            }
        }

        /// <summary>
        /// Initializes the fields for resources.
        /// </summary>
        private void InitializeFieldsForResources()
        {
            var sb = (Storyboard)this.Resources["sbAnimateToolBar"];
            sbAnimateToolBar = new StoryboardAdapter(sb, this);
            // Single throws if the XAML resource does not contain exactly one animation with that
            // name.
            this.toolbarAnimation = sb.Children.OfType<DoubleAnimation>().Single(a => a.Name == "toolbarAnimation");
        }

        /// <summary>
        /// Calculates the position of the update available area fore the given expanded value.
        /// </summary>
        /// <param name="value">a value indicating whether the toolbar plus status bar is expanded.</param>
        private void CalculateFeedbackPosition(bool value)
        {
            double top = 0;
            if (InteractionModeMapping.Instance.IsCompactTouchScreen)
            {
                // On compact touch screens the feedback stays at the same offset whether or not
                // the toolbar is expanded.
                top = VsgParameterMapping.Instance.Ga + VsgParameterMapping.Instance.Svs;
            }
            else
            {
                // When collapsed, the feedback moves below the tab header band as well, adding 2
                // Svs and 1 Y to the expanded offset of Ga + Svs.
                top = value ? VsgParameterMapping.Instance.Ga + VsgParameterMapping.Instance.Svs : VsgParameterMapping.Instance.Ga + (3 * VsgParameterMapping.Instance.Svs) + (1 * VsgParameterMapping.Instance.Y);
            }

            double right = VsgParameterMapping.Instance.Shs;
            this.PositiveFeedbackMargin = new Thickness(0, top, right, 0);
        }

        /// <summary>
        /// Calculates the height of the toolbar.
        /// </summary>
        /// <param name="value">if set to <c>true</c> the toolbar area is displayed expanded, otherwise it is collapsed.</param>
        /// <returns>The height of the Toolbar.</returns>
        private double CalculateToolbarHeight(bool value)
        {
            if (!value)
            {
                return this.collapsedHeight;
            }

            return this.GetExpandedHeight();
        }

        /// <summary>
        /// Gets the height of the expanded toolbar.
        /// </summary>
        /// <returns>The height of the toolbar.</returns>
        private double GetExpandedHeight()
        {
            var contentSpareSpace = (Visibility)this.GetValue(ContentAreaVisibilityProperty);
            var contentTabSpareSpace = this.ContentContainer.Visibility;

            // When both the content and its container are visible, the collapsed tab header band
            // stays visible below the toolbar; Math.Max keeps the height from going negative.
            return contentSpareSpace == Visibility.Visible && contentTabSpareSpace == Visibility.Visible ?
                Math.Max(0, this.ActualHeight - this.tabHeaderHeightCollapsed) :
                Math.Max(0, this.ActualHeight);
        }

        /// <summary>
        /// Sb completed.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs" /> instance containing the event data.</param>
        private void SbCompleted(object sender, System.EventArgs e)
        {
            this.sbAnimateToolBar.Completed -= this.SbCompleted;
            this.sbAnimateToolBar.Stop();
            // Setting the final height directly keeps it correct if the control was resized during
            // the animation.
            var jumped = this.JumpToPosition();

            var command = this.ContentTabExpansionChangedCommand;
            // The command receives the final expanded state, read after the animation has
            // finished.
            if (command != null && command.CanExecute(jumped))
            {
                command.Execute(jumped);
            }
        }

        /// <summary>
        /// Jumps to the expanded or collapsed position.
        /// </summary>
        /// <returns><c>true</c> if the toolbar area is expanded, otherwise <c>false</c>.</returns>
        private bool JumpToPosition()
        {
            var value = this.ToolBarExpanded;
            this.ToolBarAreaControl.Height = this.CalculateToolbarHeight(value);
            this.CalculateFeedbackPosition(value);
            return value;
        }

        /// <summary>
        /// Gets or sets the content tab expansion changed command.
        /// </summary>
        /// <value>The content tab expansion changed command.</value>
        public ICommand ContentTabExpansionChangedCommand
        {
            get { return (ICommand)this.GetValue(ContentTabExpansionChangedCommandProperty); }
            set { this.SetValue(ContentTabExpansionChangedCommandProperty, value); }
        }

        /// <summary>
        /// A function expression for the case where an animating starts or is changed.
        /// </summary>
        /// <param name="args">The args.</param>
        private void ToolBarExpandedChanged(DependencyPropertyChangedEventArgs args)
        {
            if (!this.isInitializing)
            {
                this.UpdateToolbarPosition((bool)args.NewValue, true);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the toolbar area is displayed expanded or collapsed.
        /// </summary>
        public bool ToolBarExpanded
        {
            get { return (bool)this.GetValue(ToolBarExpandedProperty); }
            set { this.SetValue(ToolBarExpandedProperty, value); }
        }

        /// <summary>
        /// Gets or sets the actual width bindable to the display.
        /// </summary>
        /// <value>The actual width bindable to the display.</value>
        public double BindableActualWidth
        {
            get { return (double)this.GetValue(BindableActualWidthProperty); }
            set { this.SetValue(BindableActualWidthProperty, value); }
        }

        /// <summary>
        /// Gets the margin of the positive feedback.
        /// </summary>
        public Thickness PositiveFeedbackMargin
        {
            get { return (Thickness)this.GetValue(PositiveFeedbackMarginProperty); }
            protected set { this.SetValue(PositiveFeedbackMarginPropertyKey, value); }
        }

        /// <summary>
        /// Gets the height of the expanded application global areas at the top.
        /// </summary>
        internal double GlobalAreaHeight
        {
            get { return this.collapsedHeight; }
        }
    }
}
