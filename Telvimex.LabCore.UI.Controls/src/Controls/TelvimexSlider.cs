namespace Telvimex.LabCore.UI.Controls.Controls
{
    using System.Windows;
    using System.Windows.Controls.Primitives;
    using System.Windows.Input;

    /// <summary>
    /// A Slider which fires a command when the value was manually changed.
    /// </summary>
    public class TelvimexSlider : System.Windows.Controls.Slider
    {
        /// <summary>
        /// Identifies the
        /// <see cref="TelvimexSlider.IsTrackSelectionVisible"/>
        /// dependency property.
        /// </summary>
        public static readonly DependencyProperty IsTrackSelectionVisibleProperty =
            DependencyProperty.Register(
                nameof(IsTrackSelectionVisible),
                typeof(bool),
                typeof(TelvimexSlider),
                new PropertyMetadata(false));

        /// <summary>
        /// Identifies the
        /// <see cref="TelvimexSlider.ValueChangedCommand"/>
        /// dependency property.
        /// </summary>
        public static readonly DependencyProperty ValueChangedCommandProperty = DependencyProperty.Register(
            nameof(ValueChangedCommand),
            typeof(ICommand),
            typeof(TelvimexSlider),
            new PropertyMetadata(null));

        /// <summary>
        /// Identifies the
        /// <see cref="TelvimexSlider.JumpToValueCommand"/>
        /// dependency property.
        /// </summary>
        public static readonly DependencyProperty JumpToValueCommandProperty = DependencyProperty.Register(
            nameof(JumpToValueCommand),
            typeof(ICommand),
            typeof(TelvimexSlider),
            new PropertyMetadata(null));

        /// <summary>
        /// Identifies the
        /// <see cref="TelvimexSlider.ThumbType"/>
        /// dependency property.
        /// </summary>
        public static readonly DependencyProperty ThumbTypeProperty = DependencyProperty.Register(
            nameof(ThumbType),
            typeof(ThumbType),
            typeof(TelvimexSlider),
            new PropertyMetadata(ThumbType.Square));

        static TelvimexSlider()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(TelvimexSlider), new FrameworkPropertyMetadata(typeof(TelvimexSlider)));
        }

        /// <summary>
        /// Gets or sets the thumb type.
        /// </summary>
        /// <value>
        /// The thumb type.
        /// </value>
        public ThumbType ThumbType
        {
            get => (ThumbType)this.GetValue(ThumbTypeProperty);
            set => this.SetValue(ThumbTypeProperty, value);
        }

        /// <summary>
        /// Gets or sets a value indicating whether track selection is visible.
        /// </summary>
        public bool IsTrackSelectionVisible
        {
            get => (bool)this.GetValue(IsTrackSelectionVisibleProperty);
            set => this.SetValue(IsTrackSelectionVisibleProperty, value);
        }

        /// <summary>
        /// Gets or sets the value changed command.
        /// </summary>
        /// <value>
        /// The value changed command.
        /// </value>
        public ICommand ValueChangedCommand
        {
            get => (ICommand)this.GetValue(ValueChangedCommandProperty);
            set => this.SetValue(ValueChangedCommandProperty, value);
        }

        /// <summary>
        /// Gets or sets the command which is executed when the user wants to jump to a new parameter value.
        /// </summary>
        public ICommand JumpToValueCommand
        {
            get => (ICommand)this.GetValue(JumpToValueCommandProperty);
            set => this.SetValue(JumpToValueCommandProperty, value);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TelvimexSlider"/> class.
        /// </summary>
        public TelvimexSlider()
        {
            // Registered with handledEventsToo, so the press is still seen when the slider or one
            // of its parts has already marked it handled.
            this.AddHandler(PreviewMouseLeftButtonDownEvent, new MouseButtonEventHandler(this.OnMouseLeftButtonDown), true);
            // Runs for every Value change, including changes from bindings, code or the keyboard,
            // not only from dragging.
            this.ValueChanged += (sender, args) => this.RaiseValueChangeCommand();
        }

        /// <summary>
        /// Responds to a drag of the thumb and raises the jump to value command.
        /// </summary>
        /// <param name="e">Event data for the event.</param>
        protected override void OnThumbDragDelta(DragDeltaEventArgs e)
        {
            // The base call updates Value first, so the command receives the value the thumb was
            // dragged to.
            base.OnThumbDragDelta(e);
            this.RaiseJumpToValueCommand();
        }

        private void OnMouseLeftButtonDown(object sender, MouseButtonEventArgs mouseButtonEventArgs)
        {
            // Any press on a move-to-point slider raises the command, including a press on the
            // thumb itself. Without move-to-point, a press alone raises nothing.
            if (this.IsMoveToPointEnabled)
            {
                this.RaiseJumpToValueCommand();
            }
        }

        private void RaiseJumpToValueCommand()
        {
            // The parameter is the current Value as a boxed double. When no command is set,
            // nothing happens.
            this.JumpToValueCommand?.Execute(this.Value);
        }

        private void RaiseValueChangeCommand()
        {
            // Same contract as the jump command, but raised for every change of Value.
            this.ValueChangedCommand?.Execute(this.Value);
        }
    }
}
