using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace Telvimex.LC120.SampleEditor.Views
{
    /// <summary>
    /// Asks what to do with sample layout changes of an experiment that has been analysed: keep
    /// them (the analyses are calculated again), keep them in a new experiment, or discard them.
    /// Closing the dialog any other way cancels leaving the editor.
    /// </summary>
    public class SampleLayoutChangedDialog : XtraForm
    {
        public SampleLayoutChangedDialog()
        {
            var message = new LabelControl
            {
                Text = "The sample layout has changed. The analyses of this experiment are based on the previous layout.\r\nKeep the changes and calculate the analyses again, keep them in a new experiment, or discard them?",
                AutoSizeMode = LabelAutoSizeMode.Vertical,
                Location = new Point(12, 12),
                Width = 456
            };
            this.Controls.Add(message);

            int left = 12;
            this.AddChoice("Recalculate", SampleLayoutChanged.Recalculate, ref left);
            this.AddChoice("Save as new...", SampleLayoutChanged.RecalculateAndSaveAsNew, ref left);
            this.AddChoice("Discard changes", SampleLayoutChanged.Discard, ref left);
            var cancel = new SimpleButton { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(left, 90), Size = new Size(105, 25) };
            this.Controls.Add(cancel);

            this.SampleLayoutChanged = SampleLayoutChanged.Cancel;
            this.CancelButton = cancel;
            this.Text = "Sample Layout Changed";
            this.ClientSize = new Size(480, 127);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MinimizeBox = false;
            this.MaximizeBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
        }

        /// <summary>
        /// Gets the user's choice.
        /// </summary>
        public SampleLayoutChanged SampleLayoutChanged { get; private set; }

        private void AddChoice(string caption, SampleLayoutChanged choice, ref int left)
        {
            var button = new SimpleButton { Text = caption, Location = new Point(left, 90), Size = new Size(105, 25) };
            button.Click += (sender, e) =>
            {
                this.SampleLayoutChanged = choice;
                this.DialogResult = DialogResult.OK;
            };
            this.Controls.Add(button);
            left += 117;
        }
    }
}
