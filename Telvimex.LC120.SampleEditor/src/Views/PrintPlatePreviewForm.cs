/*
 * Renders the given report to a PNG image when the form loads and shows it in a picture box that
 * scales it to fit. Printing goes through the report's own print dialog, so the image is only for
 * viewing. The form keeps the report it was given and owns the bitmap it creates, which it
 * releases when disposed.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraReports.UI;

namespace Telvimex.LC120.SampleEditor.Views
{
    /// <summary>
    /// Shows a report as its pages will be printed and prints it.
    /// </summary>
    public class PrintPlatePreviewForm : XtraForm
    {
        private readonly XtraReport report;

        private readonly PictureBox preview;

        public PrintPlatePreviewForm(XtraReport report)
        {
            if (report == null)
            {
                throw new ArgumentNullException("report", "Argument can not be null.");
            }

            this.report = report;
            // Zoom fits the whole image into the box and keeps its aspect ratio; the gray
            // background fills the space around the page.
            this.preview = new PictureBox { Dock = DockStyle.Fill, SizeMode = PictureBoxSizeMode.Zoom, BackColor = Color.Gray };

            var print = new SimpleButton { Text = "Print...", Size = new Size(75, 23), Location = new Point(6, 6) };
            print.Click += this.PrintClick;
            // Close sets DialogResult.Cancel and is also the CancelButton, so a click or Escape
            // ends a ShowDialog call. Print has no DialogResult, so the form stays open after
            // printing.
            var close = new SimpleButton { Text = "Close", DialogResult = DialogResult.Cancel, Size = new Size(75, 23), Location = new Point(87, 6) };
            var buttonPanel = new PanelControl { Dock = DockStyle.Top, Height = 35 };
            buttonPanel.Controls.Add(print);
            buttonPanel.Controls.Add(close);

            // WinForms docks controls in reverse z-order, so the button panel added later claims
            // the top strip first and the preview fills what is left.
            this.Controls.Add(this.preview);
            this.Controls.Add(buttonPanel);
            this.CancelButton = close;
            this.Text = "Print Plate";
            this.ClientSize = new Size(900, 650);
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
        }

        /// <summary>
        /// Gets the picture of the report's pages.
        /// </summary>
        public Image PreviewImage
        {
            get { return this.preview.Image; }
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // The pages are built here, when the form is first shown, not in the constructor; the
            // export below works from them.
            this.report.CreateDocument();
            using (var stream = new MemoryStream())
            {
                this.report.ExportToImage(stream, ImageFormat.Png);
                // The stream position is at the end after the export, so it is moved back to the
                // start before the Bitmap reads it.
                stream.Position = 0;
                this.preview.Image = new Bitmap(stream);
            }
        }

        /// <summary>
        /// PictureBox does not dispose its Image, so the bitmap made in OnLoad is disposed here.
        /// Clearing the reference afterwards keeps the box from painting a disposed bitmap. The
        /// report is not disposed, because it stays the caller's.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && this.preview.Image != null)
            {
                this.preview.Image.Dispose();
                this.preview.Image = null;
            }

            base.Dispose(disposing);
        }

        private void PrintClick(object sender, EventArgs e)
        {
            // Shows the system print dialog and prints the report only if the user confirms.
            this.report.PrintDialog();
        }
    }
}
