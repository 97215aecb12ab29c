/*
 * Puts the WinForms and DevExpress dialogs behind one service. Simple messages go through
 * XtraMessageBox, and the bool-returning ones give true only for the affirmative button. Detailed
 * boxes are created in a using block, so they are disposed once the modal ShowDialog returns. The
 * wait cursor is application-wide state: the Perform helpers set it for the length of an action
 * and restore the earlier value even when the action throws. ShowStringEditor builds its small
 * modal form at runtime.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Telvimex.LC120.ControlKit.Dialogs;
using Telvimex.LC120.Infrastructure.Interface.Services;

namespace Telvimex.LC120.Infrastructure.Library.Services
{
    /// <summary>
    /// The program's message boxes and the wait cursor, so modules do not show dialogs on their
    /// own. Detailed messages are the ControlKit's detailed message boxes (an error without
    /// details shows the current log), the option warning its warning with a check box.
    /// </summary>
    public class WindowsProviderService : IWindowsProviderService
    {
        /// <summary>
        /// Reading returns the application-wide flag; setting it also changes Cursor.Current, so
        /// the cursor shown right now changes too.
        /// </summary>
        public bool ShowWaitCursor
        {
            get { return Application.UseWaitCursor; }
            set
            {
                Application.UseWaitCursor = value;
                Cursor.Current = value ? Cursors.WaitCursor : Cursors.Default;
            }
        }

        public void PerformWithWaitCursor(Action action)
        {
            this.Perform(action, true);
        }

        public void PerformWithoutWaitCursor(Action action)
        {
            this.Perform(action, false);
        }

        public void ShowDetailedErrorMessage(string text, string caption)
        {
            using (DetailedErrorMessageBox box = new DetailedErrorMessageBox(text, caption))
            {
                box.ShowDialog();
            }
        }

        public void ShowDetailedErrorMessage(string text, string details, string caption)
        {
            // Unlike the two-argument overload, this one passes the caller's details text to the
            // box.
            using (DetailedErrorMessageBox box = new DetailedErrorMessageBox(text, details, caption))
            {
                box.ShowDialog();
            }
        }

        public void ShowDetailedWarningMessage(string text, string details, string caption)
        {
            using (DetailedWarningMessageBox box = new DetailedWarningMessageBox(text, details, caption))
            {
                box.ShowDialog();
            }
        }

        public void ShowErrorMessage(string text, string caption)
        {
            XtraMessageBox.Show(text, caption, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        public bool ShowInforOkCancel(string text, string caption)
        {
            // True only for OK; Cancel or closing the box gives false.
            return XtraMessageBox.Show(text, caption, MessageBoxButtons.OKCancel, MessageBoxIcon.Information) == DialogResult.OK;
        }

        public void ShowInformation(string text, string caption)
        {
            XtraMessageBox.Show(text, caption, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        public bool ShowQuestion(string text, string caption)
        {
            // Yes maps to true, and No or closing the box to false.
            return XtraMessageBox.Show(text, caption, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes;
        }

        public bool ShowDetailedQuestionMessage(string text, string details, string caption)
        {
            using (DetailedQuestionMessageBox box = new DetailedQuestionMessageBox(text, details, caption))
            {
                return box.ShowDialog() == DialogResult.Yes;
            }
        }

        public bool ShowQuestion(string text)
        {
            // Uses the product name as the caption.
            return this.ShowQuestion(text, Application.ProductName);
        }

        /// <summary>
        /// Lets the user edit a text of at most maxLength characters; true (and the new text) on OK.
        /// </summary>
        public bool ShowStringEditor(string caption, int maxLength, ref string content)
        {
            using (XtraForm form = new XtraForm())
            using (TextEdit editor = new TextEdit())
            using (SimpleButton ok = new SimpleButton())
            using (SimpleButton cancel = new SimpleButton())
            {
                form.Text = caption;
                form.FormBorderStyle = FormBorderStyle.FixedDialog;
                form.StartPosition = FormStartPosition.CenterParent;
                form.MinimizeBox = form.MaximizeBox = false;
                // Layout for the 320x72 client area: the editor spans x 8..312, and the buttons
                // end at 231 and 312, so Cancel lines up with the editor's right edge.
                form.ClientSize = new Size(320, 72);
                editor.Properties.MaxLength = maxLength;
                editor.Text = content;
                editor.SetBounds(8, 8, 304, 20);
                ok.Text = "OK";
                ok.DialogResult = DialogResult.OK;
                ok.SetBounds(156, 40, 75, 23);
                cancel.Text = "Cancel";
                cancel.DialogResult = DialogResult.Cancel;
                cancel.SetBounds(237, 40, 75, 23);
                form.Controls.AddRange(new Control[] { editor, ok, cancel });
                // Enter and Escape close the dialog as OK and Cancel.
                form.AcceptButton = ok;
                form.CancelButton = cancel;
                if (form.ShowDialog() == DialogResult.OK)
                {
                    // The ref argument changes only on OK; on Cancel the caller's string stays as
                    // it was.
                    content = editor.Text;
                    return true;
                }
                return false;
            }
        }

        public void ShowWarning(string text, string caption)
        {
            XtraMessageBox.Show(text, caption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        public bool ShowWarningQuestion(string text, string caption)
        {
            return XtraMessageBox.Show(text, caption, MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes;
        }

        public bool ShowRetryWarning(string text, string caption)
        {
            // True only for Retry; Cancel gives false.
            return XtraMessageBox.Show(text, caption, MessageBoxButtons.RetryCancel, MessageBoxIcon.Warning) == DialogResult.Retry;
        }

        /// <summary>
        /// A warning with a check box (optionText); returns whether the box was checked when the
        /// user closed the message.
        /// </summary>
        public bool ShowOptionWarning(string text, string caption, string optionText, bool initialOptionState)
        {
            using (WarningOptionMessageBox box = new WarningOptionMessageBox(text, caption, optionText, initialOptionState))
            {
                // The dialog's result is ignored: the check box state is returned however the box
                // was closed.
                box.ShowDialog();
                return box.OptionSelected;
            }
        }

        private void Perform(Action action, bool waitCursor)
        {
            // Saving the previous state makes nested calls restore the outer setting, e.g.
            // PerformWithoutWaitCursor inside PerformWithWaitCursor turns the cursor off, then
            // back on when it returns.
            bool previous = this.ShowWaitCursor;
            this.ShowWaitCursor = waitCursor;
            try
            {
                action();
            }
            finally
            {
                // Runs even when the action throws, so the cursor never stays in the wait state
                // after an exception.
                this.ShowWaitCursor = previous;
            }
        }
    }
}
