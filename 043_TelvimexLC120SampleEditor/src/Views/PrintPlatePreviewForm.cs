using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraReports.UI;

namespace Telvimex.LC120.SampleEditor.Views
{
    /// <summary>
    /// Previews a report and prints it.
    /// </summary>
    public class PrintPlatePreviewForm : XtraForm
    {
        private readonly XtraReport report;

        private readonly PrintPreviewControl preview;

        private PrintDocument document;

        public PrintPlatePreviewForm(XtraReport report)
        {
            if (report == null)
            {
                throw new ArgumentNullException("report", "Argument can not be null.");
            }

            this.report = report;
            this.preview = new PrintPreviewControl { Dock = DockStyle.Fill, AutoZoom = true };

            var print = new SimpleButton { Text = "Print...", Size = new Size(75, 23), Location = new Point(6, 6) };
            print.Click += this.PrintClick;
            var close = new SimpleButton { Text = "Close", DialogResult = DialogResult.Cancel, Size = new Size(75, 23), Location = new Point(87, 6) };
            var buttonPanel = new PanelControl { Dock = DockStyle.Top, Height = 35 };
            buttonPanel.Controls.Add(print);
            buttonPanel.Controls.Add(close);

            this.Controls.Add(this.preview);
            this.Controls.Add(buttonPanel);
            this.CancelButton = close;
            this.Text = "Print Plate";
            this.ClientSize = new Size(900, 650);
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            this.report.CreateDocument();
            this.document = this.report.PrintingSystem.CreatePrintDocument();
            this.preview.Document = this.document;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.document != null)
            {
                this.document.Dispose();
                this.document = null;
            }

            base.Dispose(disposing);
        }

        private void PrintClick(object sender, EventArgs e)
        {
            this.report.PrintDialog();
        }
    }
}
