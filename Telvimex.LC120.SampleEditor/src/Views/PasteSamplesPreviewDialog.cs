using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace Telvimex.LC120.SampleEditor.Views
{
    /// <summary>
    /// Shows the samples as they will be after a paste or import (changed values in bold) with
    /// the messages of the parser, and lets the user take or reject them.
    /// </summary>
    public class PasteSamplesPreviewDialog : XtraForm
    {
        private readonly PanelControl tablePanel;

        private readonly ListBoxControl messageList;

        public PasteSamplesPreviewDialog()
        {
            this.tablePanel = new PanelControl { Dock = DockStyle.Fill };
            this.messageList = new ListBoxControl { Dock = DockStyle.Bottom, Height = 90 };

            var ok = new SimpleButton { Text = "Import", DialogResult = DialogResult.OK, Size = new Size(75, 23), Anchor = AnchorStyles.Top | AnchorStyles.Right };
            var cancel = new SimpleButton { Text = "Cancel", DialogResult = DialogResult.Cancel, Size = new Size(75, 23), Anchor = AnchorStyles.Top | AnchorStyles.Right };
            var buttonPanel = new PanelControl { Dock = DockStyle.Bottom, Height = 35 };
            buttonPanel.Controls.Add(ok);
            buttonPanel.Controls.Add(cancel);
            ok.Location = new Point(buttonPanel.Width - 165, 6);
            cancel.Location = new Point(buttonPanel.Width - 83, 6);

            this.Controls.Add(this.tablePanel);
            this.Controls.Add(this.messageList);
            this.Controls.Add(buttonPanel);
            this.AcceptButton = ok;
            this.CancelButton = cancel;
            this.Text = "Sample List Preview";
            this.ShowInTaskbar = false;
            this.MinimizeBox = false;
        }

        /// <summary>
        /// Shows the table of the merged samples.
        /// </summary>
        public void SetTableControl(Control table)
        {
            this.tablePanel.Controls.Clear();
            if (table != null)
            {
                table.Dock = DockStyle.Fill;
                this.tablePanel.Controls.Add(table);
            }
        }

        /// <summary>
        /// Shows the parser's messages; without messages the list is hidden.
        /// </summary>
        public void SetMessages(IEnumerable<string> messages)
        {
            string[] lines = messages == null ? new string[0] : messages.ToArray();
            this.messageList.Items.Clear();
            foreach (string line in lines)
            {
                this.messageList.Items.Add(line);
            }

            this.messageList.Visible = lines.Length > 0;
        }
    }
}
