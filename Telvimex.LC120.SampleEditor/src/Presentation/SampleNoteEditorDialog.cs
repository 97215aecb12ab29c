using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace Telvimex.LC120.SampleEditor.Presentation
{
    /// <summary>
    /// Edits a note of the selected samples. The text shown is NoteText; when the samples differ
    /// or have no note, the editor is empty and shows NullValuePrompt instead.
    /// </summary>
    public class SampleNoteEditorDialog : XtraForm
    {
        private readonly MemoEdit noteEditor;

        private readonly SimpleButton btnOk;

        private readonly SimpleButton btnCancel;

        public SampleNoteEditorDialog()
        {
            this.noteEditor = new MemoEdit { Dock = DockStyle.Fill };
            this.noteEditor.Properties.MaxLength = 1000;
            this.noteEditor.Properties.NullValuePromptShowForEmptyValue = true;

            this.btnOk = new SimpleButton { Text = "OK", DialogResult = DialogResult.OK, Size = new Size(75, 23), Anchor = AnchorStyles.Top | AnchorStyles.Right };
            this.btnCancel = new SimpleButton { Text = "Cancel", DialogResult = DialogResult.Cancel, Size = new Size(75, 23), Anchor = AnchorStyles.Top | AnchorStyles.Right };
            var buttonPanel = new PanelControl { Dock = DockStyle.Bottom, Height = 35 };
            buttonPanel.Controls.Add(this.btnOk);
            buttonPanel.Controls.Add(this.btnCancel);
            this.btnOk.Location = new Point(buttonPanel.Width - 165, 6);
            this.btnCancel.Location = new Point(buttonPanel.Width - 83, 6);

            this.Controls.Add(this.noteEditor);
            this.Controls.Add(buttonPanel);
            this.AcceptButton = this.btnOk;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(360, 200);
            this.FormBorderStyle = FormBorderStyle.SizableToolWindow;
            this.MinimizeBox = false;
            this.MaximizeBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
        }

        /// <summary>
        /// Gets or sets the note; an empty editor gives null.
        /// </summary>
        public string NoteText
        {
            get { return string.IsNullOrEmpty(this.noteEditor.Text) ? null : this.noteEditor.Text; }
            set { this.noteEditor.Text = value ?? string.Empty; }
        }

        /// <summary>
        /// Gets or sets the text shown while the editor is empty.
        /// </summary>
        public string NullValuePrompt
        {
            get { return this.noteEditor.Properties.NullValuePrompt; }
            set { this.noteEditor.Properties.NullValuePrompt = value; }
        }
    }
}
