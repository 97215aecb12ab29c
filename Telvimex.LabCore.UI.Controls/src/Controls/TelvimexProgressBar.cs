namespace Telvimex.LabCore.UI.Controls.Controls
{
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media;
    using System.Windows.Media.Animation;

    /// <summary>
    /// Represents a progress bar.
    /// </summary>
    [TemplatePart(Name = "PART_ProgressTranslateTransform", Type = typeof(TranslateTransform))]
    public class TelvimexProgressBar : ProgressBar
    {
        /// <summary>
        /// Identifies the
        /// <see cref="TelvimexProgressBar.ProgressText"/>
        /// dependency property.
        /// </summary>
        public static readonly DependencyProperty ProgressTextProperty;

        /// <summary>
        /// Track widths per second used to scale the sweep duration. The bar travels two track
        /// widths per cycle, so its on-screen speed is two thirds of this value.
        /// </summary>
        private const int Velocity = 400;

        static TelvimexProgressBar()
        {
            ProgressTextProperty =
                DependencyProperty.Register(
                    "ProgressText",
                    typeof(string),
                    typeof(TelvimexProgressBar));

            DefaultStyleKeyProperty.OverrideMetadata(
                typeof(TelvimexProgressBar),
                new FrameworkPropertyMetadata(typeof(TelvimexProgressBar)));

            // Overriding the metadata hooks every IsIndeterminate change, so the sweep starts and
            // stops with it.
            IsIndeterminateProperty.OverrideMetadata(
                typeof(TelvimexProgressBar),
                new FrameworkPropertyMetadata(OnIsIndeterminateChanged));
        }

        private static void OnIsIndeterminateChanged(
            DependencyObject d,
            DependencyPropertyChangedEventArgs e)
        {
            var telvimexProgressBar = (TelvimexProgressBar)d;
            
            if ((bool)e.NewValue)
            {
                telvimexProgressBar.StartProgressAnimation();
            }
            else
            {
                telvimexProgressBar.StopProgressAnimation();
            }
        }

        /// <summary>
        /// One animation instance is reused. Each start rewrites its timing and hands it to the
        /// transform again.
        /// </summary>
        private readonly DoubleAnimation animation = new DoubleAnimation();
        private Border trackBorder;
        private TranslateTransform progressTranslateTransform;

        /// <summary>
        /// Initializes a new instance of the <see cref="TelvimexProgressBar"/> class.
        /// </summary>
        public TelvimexProgressBar()
        {
            // The sweep range depends on the track width, so a resize has to restart it.
            this.SizeChanged += this.OnSizeChanged;
        }

        /// <summary>
        /// Gets or sets the text which describes the current progress.
        /// </summary>
        public string ProgressText
        {
            get => (string)this.GetValue(ProgressTextProperty);
            set => this.SetValue(ProgressTextProperty, value);
        }

        /// <summary>
        /// When overridden in a derived class, is invoked whenever application code or internal processes (such as a rebuilding layout pass) call <see cref="M:System.Windows.Controls.Control.ApplyTemplate">ApplyTemplate()</see>.
        /// In simplest terms, this means the method is called just before a UI element displays in an application.
        /// </summary>
        public override void OnApplyTemplate()
        {
            // These are cleared before the base call. If the new template lacks a part, the
            // element from the old template is then not animated.
            this.trackBorder = null;
            this.progressTranslateTransform = null;
            base.OnApplyTemplate();

            this.trackBorder = this.GetTemplateChild("PART_Track") as Border;
            this.progressTranslateTransform = this.GetTemplateChild("PART_ProgressTranslateTransform") as TranslateTransform;
        }

        private void OnSizeChanged(object sender, SizeChangedEventArgs sizeChangedEventArgs)
        {
            if (this.IsIndeterminate)
            {
                this.StartProgressAnimation();
            }
        }

        private void StartProgressAnimation()
        {
            // Nothing happens until both template parts exist. A bar that is already indeterminate
            // starts on its next size change.
            if (this.trackBorder != null && this.progressTranslateTransform != null)
            {
                double trackWidth = this.trackBorder.ActualWidth;
                // Example: a 400-wide track gives 3 seconds to move from -400 to 400.
                double animationDurationInSeconds = (3 * trackWidth) / Velocity;

                this.animation.Duration = new Duration(TimeSpan.FromSeconds(animationDurationInSeconds));
                this.animation.From = -trackWidth;
                this.animation.To = trackWidth;
                this.animation.RepeatBehavior = RepeatBehavior.Forever;
                // Beginning a new animation on X replaces any sweep already running.
                this.progressTranslateTransform.BeginAnimation(TranslateTransform.XProperty, this.animation);
            }
        }

        private void StopProgressAnimation()
        {
            // Removing the animation returns X to its base value. Before the template is applied
            // this does nothing.
            this.progressTranslateTransform?.BeginAnimation(TranslateTransform.XProperty, null);
        }
    }
}
