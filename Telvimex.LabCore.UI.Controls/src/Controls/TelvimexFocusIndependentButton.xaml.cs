/*
 * A user control that runs a bindable command, passing it the Button element, when the left mouse
 * button is released over its layout root.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Telvimex.LabCore.UI.Controls.Controls
{
	public partial class TelvimexFocusIndependentButton : UserControl
	{
		/// <summary>
		/// Registered with no metadata, so the default is null and no callback runs when the value
		/// changes.
		/// </summary>
		public static readonly DependencyProperty CommandProperty =
			DependencyProperty.Register("Command", typeof(ICommand), typeof(TelvimexFocusIndependentButton), null);

		public TelvimexFocusIndependentButton()
		{
			InitializeComponent();
		}

		public ICommand Command
		{
			get { return (ICommand)GetValue(CommandProperty); }
			set { SetValue(CommandProperty, value); }
		}

		private void LayoutRootMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
		{
			// With no command bound, releasing the mouse button does nothing.
			if (Command != null)
				Command.Execute(Button);
		}
	}
}
