/*
 * Shows an overlay over its content while work runs or the UI is blocked, and delays the overlay
 * for busy work so that short operations do not show it. IsBusy, IsBlocked and
 * IsBlockedWithIndicator each have a change callback that recomputes IsContentVisible as the
 * logical OR of the three flags. When IsBusy turns true, that recomputation waits on a
 * DispatcherTimer set to DisplayAfter. When busy or plain blocked state ends, keyboard focus goes
 * back to the last focused root element reported by the focus listener service.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using Telvimex.LabCore.UI.Controls.Tools;

namespace Telvimex.LabCore.UI.Renderer.BusyIndicator
{
    public class BusyIndicatorView : ContentControl
    {
        public static readonly DependencyProperty BusyContentProperty;
        public static readonly DependencyProperty BusyContentTemplateProperty;
        public static readonly DependencyProperty DisplayAfterProperty;
        public static readonly DependencyProperty IsBusyProperty;
        public static readonly DependencyProperty OverlayStyleProperty;
        /// <summary>
        /// Delays the visibility update after IsBusy turns true; OnIsBusyChanged arms it, and it
        /// stops on its first tick, when busy ends, or on Unloaded.
        /// </summary>
        private readonly DispatcherTimer displayAfterTimer;
        public static readonly DependencyProperty IsBlockedProperty;
        public static readonly DependencyProperty IsBlockedWithIndicatorProperty;

        static BusyIndicatorView()
        {
            BusyContentProperty = DependencyProperty.Register(
                "BusyContent",
                typeof(object),
                typeof(BusyIndicatorView),
                new PropertyMetadata(null));

            BusyContentTemplateProperty = DependencyProperty.Register(
                "BusyContentTemplate",
                typeof(DataTemplate),
                typeof(BusyIndicatorView),
                new PropertyMetadata(null));

            // Defaults to 0.1 seconds, so a busy period shorter than 100 ms never makes the
            // content visible through IsBusy; TimeSpan.Zero shows it at once.
            DisplayAfterProperty = DependencyProperty.Register(
                "DisplayAfter",
                typeof(TimeSpan),
                typeof(BusyIndicatorView),
                new PropertyMetadata(TimeSpan.FromSeconds(0.1)));

            IsBusyProperty = DependencyProperty.Register(
                "IsBusy",
                typeof(bool),
                typeof(BusyIndicatorView),
                new PropertyMetadata(false, OnIsBusyChanged));

            OverlayStyleProperty = DependencyProperty.Register(
                "OverlayStyle",
                typeof(Style),
                typeof(BusyIndicatorView),
                new PropertyMetadata(null));

            IsBlockedProperty = DependencyProperty.Register(
                "IsBlocked",
                typeof(bool),
                typeof(BusyIndicatorView),
                new PropertyMetadata(false, OnIsBlockedChanged));

            IsBlockedWithIndicatorProperty = DependencyProperty.Register(
                "IsBlockedWithIndicator",
                typeof(bool),
                typeof(BusyIndicatorView),
                new PropertyMetadata(false, OnIsBlockedWithIndicatorChanged));

            // Points the default style lookup at the implicit style keyed by this type.
            DefaultStyleKeyProperty.OverrideMetadata(
                typeof(BusyIndicatorView),
                new FrameworkPropertyMetadata(typeof(BusyIndicatorView)));
        }

        public BusyIndicatorView()
        {
            DefaultStyleKey = typeof(BusyIndicatorView);
            displayAfterTimer = new DispatcherTimer();
            // Tick handling is attached on Loaded and detached on Unloaded, and Unloaded also
            // stops the timer so a pending delay does not outlive the control's time in the tree.
            Loaded += (sender, e) => displayAfterTimer.Tick += DisplayAfterTimerElapsed;
            Unloaded += (sender, e) =>
                        {
                            displayAfterTimer.Tick -= DisplayAfterTimerElapsed;
                            displayAfterTimer.Stop();
                        };

        }

        public object BusyContent
        {
            get { return GetValue(BusyContentProperty); }
            set { SetValue(BusyContentProperty, value); }
        }

        public DataTemplate BusyContentTemplate
        {
            get { return (DataTemplate)GetValue(BusyContentTemplateProperty); }
            set { SetValue(BusyContentTemplateProperty, value); }
        }

        public TimeSpan DisplayAfter
        {
            get { return (TimeSpan)GetValue(DisplayAfterProperty); }
            set { SetValue(DisplayAfterProperty, value); }
        }

        public bool IsBusy
        {
            get { return (bool)GetValue(IsBusyProperty); }
            set { SetValue(IsBusyProperty, value); }
        }

        public Style OverlayStyle
        {
            get { return (Style)GetValue(OverlayStyleProperty); }
            set { SetValue(OverlayStyleProperty, value); }
        }

        /// <summary>
        /// Set only by UpdateContentVisibility; it is a plain property, not a dependency property.
        /// </summary>
        protected bool IsContentVisible { get; set; }

        public bool IsBlocked
        {
            get { return (bool)GetValue(IsBlockedProperty); }
            set { SetValue(IsBlockedProperty, value); }
        }

        public bool IsBlockedWithIndicator
        {
            get { return (bool)GetValue(IsBlockedWithIndicatorProperty); }
            set { SetValue(IsBlockedWithIndicatorProperty, value); }
        }

        protected virtual void OnIsBusyChanged(DependencyPropertyChangedEventArgs e)
        {
            // Becoming busy with a zero delay recomputes visibility at once; otherwise the timer
            // restarts with the current DisplayAfter. Example: DisplayAfter 0.1 s, IsBusy set true
            // and then false after 50 ms; the Stop in the else branch cancels the pending tick, so
            // IsBusy never makes the content visible.
            if (IsBusy)
            {
                if (DisplayAfter.Equals(TimeSpan.Zero))
                {
                    UpdateContentVisibility();
                }
                else
                {
                    displayAfterTimer.Interval = DisplayAfter;
                    displayAfterTimer.Start();
                }
            }
            else
            {
                // Stopping first keeps a pending tick from making the content visible again after
                // busy ends. The recomputation can still leave the content visible if IsBlocked or
                // IsBlockedWithIndicator is set.
                displayAfterTimer.Stop();
                UpdateContentVisibility();
                TryRestoreFocus();
            }
        }

        private void UpdateContentVisibility()
        {
            // Clearing one flag hides the content only when the other two are also false.
            IsContentVisible = IsBusy || IsBlocked || IsBlockedWithIndicator;
        }

        private void OnIsBlockedChanged()
        {
            UpdateContentVisibility();
            // Focus returns only when plain blocking ends; clearing IsBlockedWithIndicator does
            // not restore it.
            if (!IsBlocked)
            {
                TryRestoreFocus();
            }
        }

        private void OnIsBlockedWithIndicatorChanged()
        {
            UpdateContentVisibility();
        }

        private static void TryRestoreFocus()
        {
            // Resolves the focus listener on each call and skips refocusing when its last root
            // element is null or not visible.
            Control e = ServiceLocator.Current.Resolve<IFocusListener>().LastFocusedRootElement;
            if (e != null && e.IsVisible)
            {
                UITools.Focus(e);
            }
        }

        /// <summary>
        /// The static callbacks registered in the metadata cast the owner and forward to its
        /// instance handler.
        /// </summary>
        private static void OnIsBusyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((BusyIndicatorView)d).OnIsBusyChanged(e);
        }

        private static void OnIsBlockedChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((BusyIndicatorView)d).OnIsBlockedChanged();
        }

        private static void OnIsBlockedWithIndicatorChanged(
            DependencyObject d,
            DependencyPropertyChangedEventArgs e)
        {
            ((BusyIndicatorView)d).OnIsBlockedWithIndicatorChanged();
        }

        /// <summary>
        /// Stopping here makes each delay fire once; the recomputation reads the current flags
        /// rather than assuming the control is still busy.
        /// </summary>
        private void DisplayAfterTimerElapsed(object sender, EventArgs e)
        {
            displayAfterTimer.Stop();
            UpdateContentVisibility();
        }
    }
}
