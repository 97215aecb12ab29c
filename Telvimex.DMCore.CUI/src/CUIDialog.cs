/*
 * Sends every form display call through one replaceable IDialogService, which is a
 * DisplayDialogProvider until DialogService is assigned, so each Show and ShowDialog overload here
 * passes its arguments straight to whichever provider is current.
 */
namespace Telvimex.DMCore.CUI
{
    using System.Windows.Forms;

    /// <summary>
    /// Provide methods to display a dialog with CUIConfig settings
    /// </summary>
    public static class CUIDialog
    {
        /// <summary>
        /// Static, so it is shared by every caller; a new value set through DialogService applies
        /// to every later call.
        /// </summary>
        private static IDialogService displayDialogProvider = new DisplayDialogProvider();

        public static IDialogService DialogService
        {
            get { return displayDialogProvider; }
            // The value is stored as given, with no check.
            set { displayDialogProvider = value; }
        }

        public static DialogResult ShowDialog(Form form)
        {
            return displayDialogProvider.ShowDialog(form);
        }

        public static DialogResult ShowDialog(Form form, bool showInTaskbar)
        {
            return displayDialogProvider.ShowDialog(form, showInTaskbar);
        }

        public static DialogResult ShowDialog(Form form, IWin32Window owner)
        {
            return displayDialogProvider.ShowDialog(form, owner);
        }

        public static DialogResult ShowDialog(Form form, IWin32Window owner, bool showInTaskbar)
        {
            return displayDialogProvider.ShowDialog(form, owner, showInTaskbar);
        }

        public static void Show(Form form)
        {
            displayDialogProvider.Show(form);
        }

        public static void Show(Form form, IWin32Window owner)
        {
            displayDialogProvider.Show(form, owner);
        } 
    }
}
