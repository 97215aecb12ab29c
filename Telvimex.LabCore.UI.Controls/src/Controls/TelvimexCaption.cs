/*
 * Holds the text, info text and level of a section heading as dependency properties for its style
 * to show, with no behaviour beyond that.
 */
using System.Windows;
using System.Windows.Controls;

namespace Telvimex.LabCore.UI.Controls.Controls
{
    /// <summary>A caption (heading) of a section: its text, an info text and its level (<see cref="GroupMode"/>).</summary>
    public class TelvimexCaption : Control, ITelvimexCaption
    {
        public static readonly DependencyProperty CaptionTextProperty =
            DependencyProperty.Register("CaptionText", typeof(string), typeof(TelvimexCaption), new PropertyMetadata(null));

        public static readonly DependencyProperty InfoProperty =
            DependencyProperty.Register("Info", typeof(string), typeof(TelvimexCaption), new PropertyMetadata(null));

        /// <summary>
        /// A heading with no Mode set is treated as Primary.
        /// </summary>
        public static readonly DependencyProperty ModeProperty =
            DependencyProperty.Register("Mode", typeof(GroupMode), typeof(TelvimexCaption), new PropertyMetadata(GroupMode.Primary));

        static TelvimexCaption()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(TelvimexCaption), new FrameworkPropertyMetadata(typeof(TelvimexCaption)));
            // Focusable defaults to false for this type, so keyboard navigation passes over the
            // heading unless an instance sets it back to true.
            FocusableProperty.OverrideMetadata(typeof(TelvimexCaption), new FrameworkPropertyMetadata(false));
        }

        public string CaptionText
        {
            get { return (string)GetValue(CaptionTextProperty); }
            set { SetValue(CaptionTextProperty, value); }
        }

        public string Info
        {
            get { return (string)GetValue(InfoProperty); }
            set { SetValue(InfoProperty, value); }
        }

        public GroupMode Mode
        {
            get { return (GroupMode)GetValue(ModeProperty); }
            set { SetValue(ModeProperty, value); }
        }
    }
}
