namespace Telvimex.DMCore.CUI
{
    using System.Windows.Forms;

    /// <summary>
    /// Swappable seam for displaying forms, for example so CUIDialog can be redirected in tests.
    /// </summary>
    public interface IDialogService
    {
        DialogResult ShowDialog(Form form);
        DialogResult ShowDialog(Form form, bool showInTaskbar);
        DialogResult ShowDialog(Form form, IWin32Window owner);
        DialogResult ShowDialog(Form form, IWin32Window owner, bool showInTaskbar);

        void Show(Form form);
        void Show(Form form, IWin32Window owner);
    }
}
