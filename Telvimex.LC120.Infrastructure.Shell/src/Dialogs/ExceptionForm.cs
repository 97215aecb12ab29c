/*
 * Shows an unhandled-error dialog with a message, a prologue picked by whether continuing is
 * allowed, and a read-only details box the check button shows or hides. Load records the collapsed
 * size so hiding details can restore it. Quit and continue only close the form; the caller reads
 * the result from each button's designer DialogResult, Abort or Ignore.
 */
using System;
using System.Drawing;
using DevExpress.XtraEditors;
using Telvimex.LC120.Core;

namespace Telvimex.LC120.Infrastructure.Shell.Dialogs
{
    public partial class ExceptionForm : XtraForm
    {
        public ExceptionForm(string exceptionMessage, string details, bool allowContinue)
        {
            InitializeComponent();
            exceptionLabelControl.Text = exceptionMessage;
            detailsMemoEdit.Text = details;
            // With continue hidden, quit is the only button left, matching the fatal prologue
            // below.
            continueSimpleButton.Visible = allowContinue;

            if (allowContinue)
            {
                exceptionPrologueLabelControl.Text = UserMessages.UnhandledExceptionPrologue;
            }
            else
            {
                exceptionPrologueLabelControl.Text = UserMessages.UnhandledFatalExceptionPrologue;
            }
        }

        private void ContinueSimpleButton_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void DetailsCheckButton_CheckedChanged(object sender, EventArgs e)
        {
            detailsMemoEdit.Visible = detailsCheckButton.Checked;
            if (detailsCheckButton.Checked)
            {
                FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
                // A 400x250 form grows to 400x550; collapsing returns to baseSize rather than
                // subtracting 300.
                Size = new Size(Size.Width, Size.Height+300);
                if (detailsMemoEdit.Text != null)
                {
                    // Putting the caret at the end and scrolling shows the last lines of the
                    // details first.
                    detailsMemoEdit.SelectionStart = detailsMemoEdit.Text.Length;
                    detailsMemoEdit.SelectionLength = 0;
                    detailsMemoEdit.ScrollToCaret();
                }
            }
            else
            {
                FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
                Size = baseSize;
            }
        }

        private void ExceptionForm_Load(object sender, EventArgs e)
        {
            // Taken once at load, before the user can expand the details, so it holds the
            // collapsed size.
            baseSize = Size;
        }

        private void QuitSimpleButton_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
