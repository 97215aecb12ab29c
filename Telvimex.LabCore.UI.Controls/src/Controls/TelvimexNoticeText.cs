/*
 * A display-only WPF control that holds a message string and a NoticeTextTemplate choice as
 * dependency properties, with no drawing code of its own. Its look comes from the theme style
 * keyed on its own type, which the static constructor registers. That constructor also keeps the
 * control out of focus and tab navigation.
 */
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using Telvimex.LabCore.UI;

namespace Telvimex.LabCore.UI.Controls.Controls
{
    /// <summary>
    /// Telvimex notice control. WHEN TO USE: Show important messages combined with a corresponding icon,
    /// e.g. a device is not connected;  <see cref="NoticeTextTemplate"></see>
    /// </summary>
    public class TelvimexNoticeText : Control
    {
        /// <summary>
        /// The text (message) to display
        /// </summary>
        public string Text
        {
            get { return (string)GetValue(TextProperty); }
            set { SetValue(TextProperty, value); }
        }

        
        /// <summary>
        /// Text: DependencyProperty
        /// </summary>
        public static readonly DependencyProperty TextProperty = DependencyProperty.Register(
                    "Text", typeof(string), 
                    typeof(TelvimexNoticeText), 
                    new PropertyMetadata(null));



        public NoticeTextTemplate TextTemplate
        {
            get { return (NoticeTextTemplate)GetValue(TextTemplateProperty); }
            set { SetValue(TextTemplateProperty, value); }
        }

        /// <summary>
        /// Defaults to NoticeTextTemplate.None, so a notice that never sets TextTemplate uses the
        /// None case of that enum.
        /// </summary>
        public static readonly DependencyProperty TextTemplateProperty = DependencyProperty.Register(
                    "TextTemplate", typeof (NoticeTextTemplate),
                    typeof (TelvimexNoticeText),
                    new PropertyMetadata(NoticeTextTemplate.None));

        static TelvimexNoticeText()
        {
            // Without this override, WPF would look up the style keyed by Control rather than this
            // type's theme style.
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(TelvimexNoticeText),
                                                                      new FrameworkPropertyMetadata(typeof(TelvimexNoticeText)));
            // Both overrides keep Tab and focus from landing on a notice that cannot be interacted
            // with.
            IsTabStopProperty.OverrideMetadata(typeof(TelvimexNoticeText), new FrameworkPropertyMetadata(false));
            FocusableProperty.OverrideMetadata(typeof(TelvimexNoticeText), new FrameworkPropertyMetadata(false));
        }


    }


}
