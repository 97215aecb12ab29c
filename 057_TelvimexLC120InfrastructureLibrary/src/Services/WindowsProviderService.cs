using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Telvimex.LC120.Infrastructure.Interface.Services;

namespace Telvimex.LC120.Infrastructure.Library.Services
{
    /// <summary>
    /// The program's message boxes and the wait cursor, so modules do not show dialogs on their
    /// own. Detailed messages show the details below the text.
    /// </summary>
    public class WindowsProviderService : IWindowsProviderService
    {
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
            XtraMessageBox.Show(text, caption, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        public void ShowDetailedErrorMessage(string text, string details, string caption)
        {
            XtraMessageBox.Show(WithDetails(text, details), caption, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        public void ShowDetailedWarningMessage(string text, string details, string caption)
        {
            XtraMessageBox.Show(WithDetails(text, details), caption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        public void ShowErrorMessage(string text, string caption)
        {
            XtraMessageBox.Show(text, caption, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        public bool ShowInforOkCancel(string text, string caption)
        {
            return XtraMessageBox.Show(text, caption, MessageBoxButtons.OKCancel, MessageBoxIcon.Information) == DialogResult.OK;
        }

        public void ShowInformation(string text, string caption)
        {
            XtraMessageBox.Show(text, caption, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        public bool ShowQuestion(string text, string caption)
        {
            return XtraMessageBox.Show(text, caption, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes;
        }

        public bool ShowDetailedQuestionMessage(string text, string details, string caption)
        {
            return this.ShowQuestion(WithDetails(text, details), caption);
        }

        public bool ShowQuestion(string text)
        {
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
                form.AcceptButton = ok;
                form.CancelButton = cancel;
                if (form.ShowDialog() == DialogResult.OK)
                {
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
            return XtraMessageBox.Show(text, caption, MessageBoxButtons.RetryCancel, MessageBoxIcon.Warning) == DialogResult.Retry;
        }

        /// <summary>
        /// A warning with a check box (optionText); returns whether the box was checked when the
        /// user closed the message.
        /// </summary>
        public bool ShowOptionWarning(string text, string caption, string optionText, bool initialOptionState)
        {
            using (XtraForm form = new XtraForm())
            using (LabelControl label = new LabelControl())
            using (CheckEdit option = new CheckEdit())
            using (SimpleButton ok = new SimpleButton())
            {
                form.Text = caption;
                form.FormBorderStyle = FormBorderStyle.FixedDialog;
                form.StartPosition = FormStartPosition.CenterParent;
                form.MinimizeBox = form.MaximizeBox = false;
                form.ClientSize = new Size(400, 140);
                label.Text = text;
                label.AutoSizeMode = LabelAutoSizeMode.Vertical;
                label.SetBounds(12, 12, 376, 70);
                option.Text = optionText;
                option.Checked = initialOptionState;
                option.SetBounds(12, 84, 376, 20);
                ok.Text = "OK";
                ok.DialogResult = DialogResult.OK;
                ok.SetBounds(313, 110, 75, 23);
                form.Controls.AddRange(new Control[] { label, option, ok });
                form.AcceptButton = ok;
                form.ShowDialog();
                return option.Checked;
            }
        }

        private static string WithDetails(string text, string details)
        {
            return string.IsNullOrEmpty(details) ? text : text + Environment.NewLine + Environment.NewLine + details;
        }

        private void Perform(Action action, bool waitCursor)
        {
            bool previous = this.ShowWaitCursor;
            this.ShowWaitCursor = waitCursor;
            try
            {
                action();
            }
            finally
            {
                this.ShowWaitCursor = previous;
            }
        }
    }
}
