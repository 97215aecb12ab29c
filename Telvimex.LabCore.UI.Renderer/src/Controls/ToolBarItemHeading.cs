using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Telvimex.LabCore.UI.Renderer.Controls
{
/// <summary>
/// Caters for expand/collapse of tool bar item
/// and user defined mouse click handling.
/// </summary>
public class ToolBarItemHeading : ContentControl
{
    #region Public Static Members

        /// <summary>
        /// DependencyProperty for the Command
        /// </summary>
        public static readonly DependencyProperty CommandProperty =
            DependencyProperty.Register("Command", typeof(ICommand), typeof(ToolBarItemHeading), new PropertyMetadata(null, null));

        /// <summary>Defines the IsOpenProperty backing the IsOpen property.</summary>
        public static readonly DependencyProperty IsOpenProperty =
            DependencyProperty.Register("IsOpen", typeof(bool), typeof(ToolBarItemHeading), new PropertyMetadata(false));


        /// <summary>
        /// DependencyProperty for the Text
        /// </summary>
        public static readonly DependencyProperty TextProperty =
            DependencyProperty.Register("Text", typeof(string), typeof(ToolBarItemHeading), new PropertyMetadata(string.Empty));

        /// <summary>
        /// DependencyProperty for the Icon
        /// </summary>
        public static readonly DependencyProperty IconProperty =
            DependencyProperty.Register("Icon", typeof(Style), typeof(ToolBarItemHeading), new PropertyMetadata(null));

        /// <summary>
        /// DependencyProperty for the IconHotspotId
        /// </summary>
        public static readonly DependencyProperty IconHotspotIdProperty =
            DependencyProperty.Register("IconHotspotId", typeof(string), typeof(ToolBarItemHeading), new PropertyMetadata(null));

        /// <summary>
        /// DependencyProperty for the IconAutomationId
        /// </summary>
        public static readonly DependencyProperty IconAutomationIdProperty =
            DependencyProperty.Register("IconAutomationId", typeof(string), typeof(ToolBarItemHeading), new PropertyMetadata(null));

        /// <summary>
        /// DependencyProperty for the ShowExpander
        /// </summary>
        public static readonly DependencyProperty ShowExpanderProperty =
            DependencyProperty.Register("ShowExpander", typeof(bool), typeof(ToolBarItemHeading), new PropertyMetadata(true, null));


        /// <summary>
        /// DependencyProperty for the ExpandCollapseIndicatorVisibility
        /// </summary>
        public static readonly DependencyProperty ExpandCollapseIndicatorVisibilityProperty =
            DependencyProperty.Register("ExpandCollapseIndicatorVisibility", typeof(Visibility), typeof(ToolBarItemHeading), new PropertyMetadata(Visibility.Visible));

        /// <summary>
        /// DependencyProperty for the ShowAsButton
        /// </summary>
        public static readonly DependencyProperty ShowAsButtonProperty =
            DependencyProperty.Register("ShowAsButton", typeof(bool), typeof(ToolBarItemHeading), new PropertyMetadata(false));

    #endregion

        /// <summary>
        /// Initializes the <see cref="ToolBarItemHeading"/> class.
        /// </summary>
        static ToolBarItemHeading()
        {
            // Points the default style lookup at this type instead of ContentControl, so the
            // control's look, including Text, Icon and the expander, must come from a style keyed
            // on ToolBarItemHeading.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(ToolBarItemHeading), new FrameworkPropertyMetadata(typeof(ToolBarItemHeading)));
        }

        #region Public Properties

        /// <summary>
        /// Style of the Icon
        /// </summary>
        public Style Icon
        {
            get
            {
                return (Style)GetValue(IconProperty);
            }

            set
            {
                SetValue(IconProperty, value);
            }
        }

        /// <summary>
        /// The SiteMap HotSpotId for the Icon
        /// </summary>
        public string IconHotspotId
        {
            get
            {
                return (string)GetValue(IconHotspotIdProperty);
            }

            set
            {
                SetValue(IconHotspotIdProperty, value);
            }
        }

        /// <summary>
        /// The automationId set for the Icon
        /// </summary>
        public string IconAutomationId
        {
            get
            {
                return (string)GetValue(IconAutomationIdProperty);
            }

            set
            {
                SetValue(IconAutomationIdProperty, value);
            }
        }

        /// <summary>
        /// Command that is executed when the icon is clicked.
        /// </summary>
        public ICommand Command
        {
            get
            {
                // Defaults to null; then a left click only does the base handling.
                return (ICommand)GetValue(CommandProperty);
            }

            set
            {
                SetValue(CommandProperty, value);
            }
        }

        /// <summary>Gets or sets a value that indicates whether the drop-down is currently open.</summary>
        /// <returns>
        ///   <see langword="true" /> if the drop-down is currently open; otherwise, <see langword="false" />.</returns>
        public bool IsOpen
        {
            get
            {
                // This class never changes IsOpen itself; a click runs Command and leaves IsOpen
                // as it was.
                return (bool)GetValue(IsOpenProperty);
            }

            set
            {
                SetValue(IsOpenProperty, value);
            }
        }

        /// <summary>
        /// The text to be displayed for the Tool Bar Item Heading.
        /// </summary>
        public string Text
        {
            get
            {
                // Defaults to an empty string, not null, unless null is set explicitly.
                return (string)GetValue(TextProperty);
            }

            set
            {
                SetValue(TextProperty, value);
            }
        }


        /// <summary>
        /// Whether to show the Expander for the Tool Bar Item Heading.
        /// </summary>
        public bool ShowExpander
        {
            get
            {
                // Defaults to true. It is separate from ExpandCollapseIndicatorVisibility, which
                // defaults to Visible; nothing here keeps the two in step.
                return (bool)GetValue(ShowExpanderProperty);
            }

            set
            {
                SetValue(ShowExpanderProperty, value);
            }

        }

        /// <summary>
        /// Whether to show the Expand/Collapse Indicator for the Tool Bar Item Heading.
        /// </summary>
        public Visibility ExpandCollapseIndicatorVisibility
        {
            get
            {
                return (Visibility)GetValue(ExpandCollapseIndicatorVisibilityProperty);
            }

            set
            {


                // Bindings, styles and XAML set the dependency property directly and skip this
                // wrapper, so logic added here would not run for them.
                SetValue(ExpandCollapseIndicatorVisibilityProperty, value);
            }

        }


        /// <summary>
        /// Whether the Tool Bar should be rendered as a Button.
        /// </summary>
        public bool ShowAsButton
        {
            get
            {
                return (bool)GetValue(ShowAsButtonProperty);
            }

            set
            {
                SetValue(ShowAsButtonProperty, value);
            }
        }

        #endregion

        /// <summary>
        /// The command runs on the button press, not on release, and before the base class sees the
        /// event. CanExecute is not consulted here, so a set command runs on every left press.
        /// </summary>
        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            if (Command != null)
            {
                // The parameter is always null; a command that needs a parameter gets null from
                // this control.
                Command.Execute(null);
            }

            // Called after the command so the press still reaches the base handling; this method
            // does not mark the event handled, so it keeps routing to parents.
            base.OnMouseLeftButtonDown(e);
        }
    }
}
