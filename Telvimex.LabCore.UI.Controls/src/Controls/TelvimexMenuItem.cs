namespace Telvimex.LabCore.UI.Controls.Controls
{
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;

    /// <summary>
    /// Derived MenuItem control 
    /// </summary>
    public class TelvimexMenuItem : MenuItem
    {
        /// <summary>
        /// Identifies the command executed on click
        /// </summary>
        public static readonly DependencyProperty ClickCommandProperty =
            DependencyProperty.Register(
                "ClickCommand", typeof(ICommand), typeof(TelvimexMenuItem), null);

        /// <summary>
        /// Initializes static members of the <see cref="TelvimexMenuItem"/> class.
        /// </summary>
        static TelvimexMenuItem()
        {
            // Uses its own default style key, so a theme style must target TelvimexMenuItem.
            // Otherwise the item has no template.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(TelvimexMenuItem),
                new FrameworkPropertyMetadata(typeof(TelvimexMenuItem)));
        }

        /// <summary>
        /// Gets or sets the ClickCommand.
        /// </summary>
        public ICommand ClickCommand
        {
            get { return (ICommand)this.GetValue(ClickCommandProperty); }
            set { this.SetValue(ClickCommandProperty, value); }
        }

        /// <summary>
        /// Executes the custom action when click event is raised
        /// </summary>
        protected override void OnClick()
        {
            if (this.ClickCommand != null)
            {
                // Passes the menu item itself as the parameter, ignoring CommandParameter.
                // CanExecute is not checked here.
                this.ClickCommand.Execute(this);
            }

            // The actual event
            base.OnClick();
        }
    }
}
