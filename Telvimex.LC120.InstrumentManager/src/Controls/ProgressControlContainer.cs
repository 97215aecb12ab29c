namespace Telvimex.LC120.InstrumentManager.Controls
{
    using System.Collections.Generic;
    using System.Drawing;
    using System.Linq;
    using System.Windows.Forms;

    using DevExpress.XtraEditors;

    /// <summary>
    /// The window listing the progress of the file transfers with the instrument, one progress
    /// control per file, newest at the bottom. Its caption is the title of the control added last.
    /// Closing it disposes the controls, which cancels the transfers still pending.
    /// </summary>
    /// <typeparam name="T">Type of the progress controls.</typeparam>
    public class ProgressControlContainer<T> : XtraForm
        where T : ProgressControlBase
    {
        private readonly FlowLayoutPanel panel;

        private readonly List<T> progressControls = new List<T>();

        /// <summary>
        /// Initializes a new instance of the <see cref="ProgressControlContainer{T}"/> class.
        /// </summary>
        public ProgressControlContainer()
        {
            this.panel = new FlowLayoutPanel
            {
                Dock = DockStyle.Fill,
                FlowDirection = FlowDirection.TopDown,
                WrapContents = false,
                AutoScroll = true
            };
            this.Controls.Add(this.panel);
            this.ClientSize = new Size(460, 260);
            this.MinimizeBox = false;
            this.MaximizeBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.panel.Resize += (sender, e) => this.FitWidths();
        }

        /// <summary>
        /// Adds a progress control at the bottom of the list.
        /// </summary>
        /// <param name="progressControl">The control.</param>
        public void Add(T progressControl)
        {
            this.progressControls.Add(progressControl);
            if (!string.IsNullOrEmpty(progressControl.Title))
            {
                this.Text = progressControl.Title;
            }

            this.panel.Controls.Add(progressControl);
            this.FitWidths();
            this.panel.ScrollControlIntoView(progressControl);
        }

        /// <summary>
        /// Closes the window when no transfer in it failed; otherwise it stays open so the user
        /// can read the errors and close it.
        /// </summary>
        public void TryClose()
        {
            if (!this.progressControls.Any(control => !control.IsDisposed && control.IsError))
            {
                this.Close();
            }
        }

        private void FitWidths()
        {
            int width = this.panel.ClientSize.Width - SystemInformation.VerticalScrollBarWidth - 6;
            foreach (Control control in this.panel.Controls)
            {
                control.Width = width;
            }
        }
    }
}
