using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.Globalization;
using System.Linq;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;
using Telvimex.LC120.Core;
using Telvimex.LC120.SampleEditor.Model;

namespace Telvimex.LC120.SampleEditor.Controls
{
    /// <summary>
    /// Represents a report that shows only a plate with rows and columns
    /// </summary>
    public class PlateOnlyReport : XtraReport
    {
        /// <summary>
        /// White smoke
        /// </summary>
        private static readonly Color borderColor = Color.WhiteSmoke;
        /// <summary>
        /// 7.5pt, Tahoma
        /// </summary>
        private static readonly Font contentFont = new Font("Tahoma", 7.5f);
        /// <summary>
        /// Height of the column header
        /// </summary>
        private const float ColumnHeaderHeight = 40.0f;
        /// <summary>
        /// 256 Telvimex Blue
        /// </summary>
        private static readonly Color headersBackColor = Color.FromArgb(255, 67, 123, 181);
        /// <summary>
        /// Width of the row header
        /// </summary>
        private const float RowHeaderWidth = 40.0f;
        /// <summary>
        /// 256 White
        /// </summary>
        private static readonly Color textColor = Color.White;
        /// <summary>
        /// Formatting for centered text with rows or columns
        /// </summary>
        private StringFormat centeredStringFromat;
        /// <summary>
        /// Number of rows and columns in the plate
        /// </summary>
        private Size plateSize;

        /// <summary>
        /// Required designer variable
        /// </summary>
        private IContainer components;

        private TopMarginBand topMarginBand1;
        private DetailBand Detail;
        private BottomMarginBand bottomMarginBand1;
        private ReportHeaderBand ReportHeader;

        /// <summary>
        /// Initializes a new instance of the <see cref="PlateOnlyReport"/> class
        /// </summary>
        /// <param name="plateSize">How many rows and columns</param>
        /// <param name="samples">Collection of samples</param>
        public PlateOnlyReport(Size plateSize, IEnumerable<ISample> samples)
        {
            if (samples == null)
            {
                throw new ArgumentNullException("samples");
            }

            this.InitializeComponent();

            this.plateSize = plateSize;
            // Sorting by Number before grouping decides both the order of rows (by their
            // lowest-numbered sample) and the left-to-right order of samples within each row,
            // because GroupBy keeps first-seen key order and element order. A cell's column is its
            // position in this order, not any column index on the sample.
            var groupByRows = samples.OrderBy(s => s.Number).GroupBy(s => s.RowIndex);
            var plateRows = from r in groupByRows select new PlateRow { RowIdentifier = PlateRowLetters.RowIndexToLetters(r.Key), Samples = r.ToArray() };
            // Each PlateRow prints one Detail band, so a row index with no samples prints no row
            // at all.
            this.DataSource = plateRows.ToArray();

            this.CreateHeaderTable();
            this.CreateDetailsTable();
            this.centeredStringFromat = new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center };
        }

        /// <summary>
        /// Clean up any resources being used
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates the table with the content of the plate, along with row and column numbers
        /// </summary>
        private void CreateDetailsTable()
        {
            XRTable xrHeaderTable = new XRTable();
            // Splits what remains below the 40-unit header evenly across the plate rows. For
            // example, with 100-unit top and bottom margins and 8 rows: (827 - 200 - 40 - 1) / 8 =
            // 73.25. A zero row count does not throw here because the division is in float.
            xrHeaderTable.HeightF = (this.PageHeight - (this.Margins.Top + this.Margins.Bottom) - ColumnHeaderHeight - 1) / this.plateSize.Height;
            xrHeaderTable.WidthF = this.PageWidth - (this.Margins.Left + this.Margins.Right);
            xrHeaderTable.TextAlignment = TextAlignment.MiddleCenter;
            xrHeaderTable.ForeColor = textColor;
            xrHeaderTable.BorderColor = borderColor;
            XRTableRow tableRow = new XRTableRow();
            tableRow.WidthF = xrHeaderTable.WidthF;
            xrHeaderTable.Rows.Add(tableRow);
            // Adds one leading cell for the row letters, then one cell per plate column.
            for (int i = 0; i < this.plateSize.Width + 1; i++)
            {
                XRTableCell xrCol = new XRTableCell();
                xrCol.Borders = BorderSide.All;
                tableRow.Cells.Add(xrCol);
                // Both handlers run on every cell. Draw uses the cell's position to tell the
                // letter cell from the sample cells.
                xrCol.BeforePrint += this.DetailsCell_BeforePrint;
                xrCol.Draw += this.DetailsCell_Draw;
            }

            for (int i = 0; i < tableRow.Cells.Count; i++)
            {
                XRTableCell cell = tableRow.Cells[i];
                if (i == 0)
                {
                    cell.WidthF = RowHeaderWidth;
                }
                else
                {
                    // Shares the width left after the letter column equally among the plate
                    // columns. For example, 969 wide and 12 columns gives (969 - 40) / 12 ≈ 77.4.
                    cell.WidthF = (xrHeaderTable.Width - RowHeaderWidth) / this.plateSize.Width;
                }
            }

            this.Detail.Controls.Add(xrHeaderTable);
        }

        /// <summary>
        /// Creates the report header with numbers for the rows and columns
        /// </summary>
        private void CreateHeaderTable()
        {
            XRTable xrHeaderTable = new XRTable();
            xrHeaderTable.HeightF = ColumnHeaderHeight;
            // This table is one unit narrower than the detail table, so the header columns come
            // out slightly narrower than the detail columns below them.
            xrHeaderTable.WidthF = this.PageWidth - (this.Margins.Left + this.Margins.Right) - 1;
            xrHeaderTable.TextAlignment = TextAlignment.MiddleCenter;
            xrHeaderTable.ForeColor = textColor;
            xrHeaderTable.BorderColor = borderColor;
            XRTableRow headersTableRow = new XRTableRow();
            headersTableRow.WidthF = xrHeaderTable.WidthF;
            xrHeaderTable.Rows.Add(headersTableRow);

            xrHeaderTable.BackColor = headersBackColor;
            for (int i = 0; i < this.plateSize.Width + 1; i++)
            {
                XRTableCell headerCol = new XRTableCell();
                headerCol.Borders = BorderSide.All;
                headersTableRow.Cells.Add(headerCol);
            }

            for (int i = 0; i < headersTableRow.Cells.Count; i++)
            {
                XRTableCell cell = headersTableRow.Cells[i];
                if (i == 0)
                {
                    cell.WidthF = RowHeaderWidth;
                    // Corner cell above the column of row letters.
                    cell.Text = "*";
                }
                else
                {
                    cell.WidthF = (xrHeaderTable.Width - RowHeaderWidth) / this.plateSize.Width;
                    // Column numbers start at 1 because index 0 is the corner cell.
                    cell.Text = i.ToString(CultureInfo.CurrentCulture);
                }
            }

            this.ReportHeader.Controls.Add(xrHeaderTable);
        }

        /// <summary>
        /// Before the cell must print it's content represents the row index
        /// </summary>
        /// <param name="sender">Table cell</param>
        /// <param name="e">Event arguments</param>
        private void DetailsCell_BeforePrint(object sender, PrintEventArgs e)
        {
            XRTableCell cell = (XRTableCell)sender;
            // Stores the current PlateRow so that Draw can read it back from e.Brick.Value.
            cell.Tag = this.GetCurrentRow();
        }

        /// <summary>
        /// Draws the content for the cell
        /// </summary>
        /// <param name="sender">Table cell with row and column index</param>
        /// <param name="e">Event arguments</param>
        private void DetailsCell_Draw(object sender, DrawEventArgs e)
        {
            XRTableCell cell = (XRTableCell)sender;
            XRTableRow row = (XRTableRow)cell.Parent;
            // Relies on the Tag set in DetailsCell_BeforePrint for this cell.
            PlateRow dataSource = (PlateRow)e.Brick.Value;

            int colIx = row.Cells.IndexOf(cell);
            if (colIx == 0)
            {
                e.Brick.BackColor = headersBackColor;
                e.Brick.Text = dataSource.RowIdentifier;
                // Paints the label directly as well as setting brick text and color, so the
                // letters appear in the blue header style.
                e.UniGraphics.FillRectangle(new SolidBrush(headersBackColor), e.Bounds);
                e.UniGraphics.DrawString(dataSource.RowIdentifier, this.Font, new SolidBrush(textColor), e.Bounds, this.centeredStringFromat);
            }
            else
            {
                // Each row must hold at least plateSize.Width samples, or this index is out of
                // range.
                ISample sample = dataSource.Samples[colIx - 1];
                sample.PrintItem(e.UniGraphics, e.Bounds, contentFont);
            }
        }

        /// <summary>
        /// Required method for designer support
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(PlateOnlyReport));
            this.topMarginBand1 = new TopMarginBand();
            this.Detail = new DetailBand();
            this.bottomMarginBand1 = new BottomMarginBand();
            this.ReportHeader = new ReportHeaderBand();
            ((ISupportInitialize)this).BeginInit();

            // topMarginBand1
            resources.ApplyResources(this.topMarginBand1, "topMarginBand1");
            this.topMarginBand1.Name = "topMarginBand1";
            this.topMarginBand1.StylePriority.UseBackColor = false;

            // Detail
            resources.ApplyResources(this.Detail, "Detail");
            this.Detail.Name = "Detail";
            this.Detail.StylePriority.UseBackColor = false;

            // bottomMarginBand1
            resources.ApplyResources(this.bottomMarginBand1, "bottomMarginBand1");
            this.bottomMarginBand1.Name = "bottomMarginBand1";
            this.bottomMarginBand1.StylePriority.UseBackColor = false;

            // ReportHeader
            resources.ApplyResources(this.ReportHeader, "ReportHeader");
            this.ReportHeader.Name = "ReportHeader";
            this.ReportHeader.StylePriority.UseBackColor = false;

            // PlateOnlyReport
            this.Bands.AddRange(new Band[] { this.topMarginBand1, this.Detail, this.bottomMarginBand1, this.ReportHeader });
            this.Landscape = true;
            resources.ApplyResources(this, "$this");
            this.PageHeight = 827;
            this.PageWidth = 1169;
            this.PaperKind = PaperKind.A4;
            this.RequestParameters = false;
            this.Version = "10.1";
            ((ISupportInitialize)this).EndInit();
        }

        /// <summary>
        /// Holds information how a plate row represents and contains the information to display it
        /// </summary>
        private class PlateRow
        {
            /// <summary>
            /// Gets or sets the row identifier, i.e. A, AA etc.
            /// </summary>
            public string RowIdentifier { get; set; }

            /// <summary>
            /// Gets or sets the samples in the row
            /// </summary>
            public ISample[] Samples { get; set; }
        }
    }
}
