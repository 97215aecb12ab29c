/*
 * Two template buttons that move a tab window described by StartTabIndex, LastTabIndex and
 * TabCount. Each change to one of these properties recomputes which buttons are enabled. Backward
 * is enabled while StartTabIndex is above zero, and forward while LastTabIndex is below TabCount -
 * 1. A click writes the next index into one property and sets the other to -1. The control itself
 * is neither focusable nor a tab stop.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace Telvimex.LabCore.UI.Renderer.Controls
{
    public class TabControlBackwardForwardButtons : Control
    {
        public static readonly DependencyProperty StartTabIndexProperty =
            DependencyProperty.Register("StartTabIndex", typeof (int), typeof (TabControlBackwardForwardButtons), new PropertyMetadata(0, UpdateEnabledState));

        public static readonly DependencyProperty LastTabIndexProperty =
            DependencyProperty.Register("LastTabIndex", typeof (int), typeof (TabControlBackwardForwardButtons), new PropertyMetadata(0, UpdateEnabledState));

        public static readonly DependencyProperty TabCountProperty =
            DependencyProperty.Register("TabCount", typeof (int), typeof (TabControlBackwardForwardButtons), new PropertyMetadata(0, UpdateEnabledState));

        public int StartTabIndex
        {
            get { return (int) GetValue(StartTabIndexProperty); }
            set { SetValue(StartTabIndexProperty, value); }
        }

        public int LastTabIndex
        {
            get { return (int) GetValue(LastTabIndexProperty); }
            set { SetValue(LastTabIndexProperty, value); }
        }

        public int TabCount
        {
            get { return (int) GetValue(TabCountProperty); }
            set { SetValue(TabCountProperty, value); }
        }

        static TabControlBackwardForwardButtons()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof (TabControlBackwardForwardButtons), new FrameworkPropertyMetadata(typeof (TabControlBackwardForwardButtons)));
            FocusableProperty.OverrideMetadata(typeof (TabControlBackwardForwardButtons), new FrameworkPropertyMetadata(false));
            IsTabStopProperty.OverrideMetadata(typeof (TabControlBackwardForwardButtons), new FrameworkPropertyMetadata(false));
        }

        /// <summary>
        /// This one callback serves all three properties. Before the template is applied the
        /// buttons are null, so it does nothing until OnApplyTemplate calls it again.
        /// </summary>
        private static void UpdateEnabledState(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var control = (TabControlBackwardForwardButtons) d;
            control.UpdateEnabledState();
        }

        private void UpdateEnabledState()
        {
            if (backwardButton != null)
            {
                // Example: TabCount 5 with LastTabIndex 4 disables forward, since 4 is not below
                // 4; LastTabIndex 3 enables it.
                backwardButton.IsEnabled = StartTabIndex > 0;
            }
            if (forwardButton != null)
            {
                forwardButton.IsEnabled = LastTabIndex < TabCount - 1;
            }
        }

        private Button backwardButton;
        private Button forwardButton;

        /// <summary>
        /// Handlers on buttons from an earlier template are removed before the new parts are
        /// fetched, so a click is never handled twice. The enabled state is then brought in line
        /// with the current values.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            if (backwardButton != null)
            {
                backwardButton.Click -= BackwardButtonClick;
            }
            if (forwardButton != null)
            {
                forwardButton.Click -= ForwardButtonClick;
            }

            backwardButton = GetTemplateChild("PART_BackwardButton") as Button;
            forwardButton = GetTemplateChild("PART_ForwardButton") as Button;

            if (backwardButton != null)
            {
                backwardButton.Click += BackwardButtonClick;
            }
            if (forwardButton != null)
            {
                forwardButton.Click += ForwardButtonClick;
            }
            UpdateEnabledState();
        }

        /// <summary>
        /// Raises LastTabIndex by one, capped at TabCount. Setting StartTabIndex to -1 keeps the
        /// backward button disabled under the above-zero rule until StartTabIndex is set again.
        /// </summary>
        private void ForwardButtonClick(object sender, RoutedEventArgs e)
        {
            StartTabIndex = -1;
            LastTabIndex = Math.Min(LastTabIndex + 1, TabCount);
        }

        /// <summary>
        /// Lowers StartTabIndex by one but not below 0, and sets LastTabIndex to -1. With any
        /// positive TabCount, that enables the forward button.
        /// </summary>
        private void BackwardButtonClick(object sender, RoutedEventArgs e)
        {
            StartTabIndex = Math.Max(StartTabIndex - 1, 0);
            LastTabIndex = -1;
        }
    }
}
