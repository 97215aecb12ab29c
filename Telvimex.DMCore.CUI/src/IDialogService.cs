using System;
using System.Windows.Forms;


namespace Telvimex.DMCore.CUI
{
    /// <summary>
    /// Platform agnostic dialog service 
    /// Swappable seam for displaying forms, for example so CUIDialog can be redirected in tests.
    /// </summary>
    public interface IDialogService
    {
        /// <summary>
        /// Shows modally the supplied Form.
        /// </summary>
        /// <param name="form">The Form instance to show.</param>
        /// <returns>The user selected DialogResult.</returns>
        /// <exception cref="ArgumentNullException">Thrown when the <paramref name="form"/> is null.</exception>
        DialogResult ShowDialog(Form form);

        /// <summary>
        /// Shows modally the supplied Form.
        /// </summary>
        /// <param name="form">The Form instance to show.</param>
        /// <param name="showInTaskbar">True to include the form in the Windows taskbar; otherwise false. </param>
        /// <returns>The user selected DialogResult.</returns>
        /// <exception cref="ArgumentNullException">Thrown when the <paramref name="form"/> is null.</exception>
        DialogResult ShowDialog(Form form, bool showInTaskbar);

        /// <summary>
        /// Shows modally the supplied Form.
        /// </summary>
        /// <param name="form">The Form instance to show.</param>
        /// <param name="owner">The dialog owner.</param>
        /// <returns>The used selected DialogResult.</returns>
        /// <exception cref="ArgumentNullException">Thrown when the <paramref name="form"/> is null.</exception>
        DialogResult ShowDialog(Form form, IWin32Window owner);

        /// <summary>
        /// Shows modally the supplied Form.
        /// </summary>
        /// <param name="form">The Form instance to show.</param>
        /// <param name="owner">The dialog owner.</param>
        /// <param name="showInTaskbar">True to include the form in the Windows taskbar; otherwise false. </param>
        /// <returns>The used selected DialogResult.</returns>
        /// <exception cref="ArgumentNullException">Thrown when the <paramref name="form"/> is null.</exception>
        DialogResult ShowDialog(Form form, IWin32Window owner, bool showInTaskbar);

        /// <summary>
        /// Shows the supplied Form.
        /// </summary>
        /// <param name="form">The Form instance to show.</param>
        /// <exception cref="ArgumentNullException">Thrown when the <paramref name="form"/> is null.</exception>
        void Show(Form form);

        /// <summary>
        /// Shows the supplied Form.
        /// </summary>
        /// <param name="form">The Form instance to show.</param>
        /// <param name="owner">A class to handle windows messages.</param>
        /// <exception cref="ArgumentNullException">Thrown when the <paramref name="form"/> is null.</exception>
        void Show(Form form, IWin32Window owner);
    }
}
