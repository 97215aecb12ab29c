using System.Windows;
using System.Windows.Input;

namespace Telvimex.LabCore.UI.Controls.Controls
{
    /// <summary>
    /// TelvimexDropDownAction
    /// </summary>
    public class TelvimexDropDownAction : FrameworkElement
    {
        #region Dependency Properties
        /// <summary>
        /// DependencyProperty <c>Content</c> Identifier
        /// </summary>
        public static readonly DependencyProperty ContentProperty = DependencyProperty.Register("Content", typeof(object), typeof(TelvimexDropDownAction), null);

        /// <summary>
        /// DependencyProperty <c>Caption</c> Identifier
        /// </summary>
        public static readonly DependencyProperty CaptionProperty = DependencyProperty.Register("Caption", typeof(string), typeof(TelvimexDropDownAction), null);

        /// <summary>
        /// DependencyProperty <c>Command</c> Identifier
        /// </summary>
        public static readonly DependencyProperty CommandProperty = DependencyProperty.Register("Command", typeof(ICommand), typeof(TelvimexDropDownAction), null);

        /// <summary>
        /// DependencyProperty <c>CommandParameter</c> Identifier
        /// </summary>
        public static readonly DependencyProperty CommandParameterProperty = DependencyProperty.Register("CommandParameter", typeof(object), typeof(TelvimexDropDownAction), null);
        #endregion

        #region Content
        /// <summary>
        /// Gets or sets the content of the action.
        /// </summary>
        /// <value>
        /// The content of the action.
        /// </value>
        public virtual object Content
        {
            get { return GetValue(ContentProperty); }
            set { SetValue(ContentProperty, value); }
        }
        #endregion

        #region Caption

        /// <summary>
        /// Gets or sets the caption of the action (alternative for Content, do not use both at the same time).
        /// </summary>
        /// <value>
        /// The caption of the action.
        /// </value>
        public virtual string Caption
        {
            get { return (string)GetValue(CaptionProperty); }
            set { SetValue(CaptionProperty, value); }
        }
        #endregion

        #region Command
        /// <summary>
        /// Gets or sets the command.
        /// </summary>
        /// <value>
        /// The command.
        /// </value>
        public virtual ICommand Command
        {
            get { return (ICommand)GetValue(CommandProperty); }
            set { SetValue(CommandProperty, value); }
        }
        #endregion

        #region CommandParameter
        /// <summary>
        /// Gets or sets the command parameter.
        /// </summary>
        /// <value>
        /// The command parameter.
        /// </value>
        public object CommandParameter
        {
            get { return GetValue(CommandParameterProperty); }
            set { SetValue(CommandParameterProperty, value); }
        }
        #endregion

        /// <summary>
        /// Set if the dropDownAction is a nested DropDownAction (use in DropDownTreeButton)
        /// </summary>
        public TelvimexDropDownActionItem ParentItem { get; set; }

        /// <summary>
        /// Gets the caption of the parent.
        /// </summary>
        public ITelvimexCaption ParentCaption { get; internal set; }

        /// <summary>
        /// Returns a <see cref="System.String" /> that represents this instance.
        /// </summary>
        /// <returns>
        /// A <see cref="System.String" /> that represents this instance.
        /// </returns>
        public override string ToString()
        {
            return Caption;
        }

        /// <summary>
        /// Executes the click action.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
        public virtual void ExecuteClickAction(object sender, RoutedEventArgs e)
        {
            var command = Command;

            if (command != null)
            {
                // Without a CommandParameter, the action passes itself so the command can tell
                // which entry was clicked.
                command.Execute(CommandParameter ?? this);
            }

            // ClickAction handlers run after the command, and they run whether or not a command is
            // set.
            OnClickAction(sender, e);
        }


        #region Events
        /// <summary>
        /// Occurs when [click action].
        /// </summary>
        public event RoutedEventHandler ClickAction;

        protected void OnClickAction(object sender, RoutedEventArgs e)
        {
            var handler = ClickAction;
            if(handler != null)
            {
                handler(sender, e);
            }
        }
        #endregion
    }
}
