/*
 * The default IDialogService. Each ShowDialog overload sets the form's ShowInTaskbar, false unless
 * a value is passed, then shows the form modally, with or without an owner. The Show overloads
 * show the form modelessly and leave ShowInTaskbar as it is.
 */
namespace Telvimex.DMCore.CUI
{
    using System.Windows.Forms;

    internal class DisplayDialogProvider : IDialogService
    {
        public DisplayDialogProvider()
        {
        }

        public DialogResult ShowDialog(Form form)
        {
            return ShowDialog(form, false);
        }

        public DialogResult ShowDialog(Form form, bool showInTaskbar)
        {
            // Set before ShowDialog so it is already in effect when the window appears.
            form.ShowInTaskbar = showInTaskbar;
            return form.ShowDialog();
        }

        public DialogResult ShowDialog(Form form, IWin32Window owner)
        {
            return ShowDialog(form, owner, false);
        }

        public DialogResult ShowDialog(Form form, IWin32Window owner, bool showInTaskbar)
        {
            form.ShowInTaskbar = showInTaskbar;
            return form.ShowDialog(owner);
        }

        public void Show(Form form)
        {
            form.Show();
        }

        public void Show(Form form, IWin32Window owner)
        {
            form.Show(owner);
        }
    }
}
