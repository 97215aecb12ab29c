/*
 * Builds the raw data report page by stacking labels, pictures and tables into a single header
 * band. Each setter stores its part and calls LayoutReport, which clears the band and rebuilds
 * every control from the stored parts. The setters can therefore come in any order or be repeated,
 * and the page always shows the latest values. A running vertical offset is passed by ref through
 * AddLabel, AddImage and AddTable: each places its control at the offset and then moves the offset
 * below it. The two tables appear only after SetDataSource has supplied a context.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;
using Telvimex.LC120.Infrastructure.Common.Controls.Reports;

namespace Telvimex.LC120.RawData.Controls
{
    /// <summary>
    /// Report page of the raw data: the plate, the fluorescence, amplification and melting curves
    /// as images, the integration times and the sample table of the experiment.
    /// </summary>
    public class RawDataReport : ReportBase
    {
        #region Constants
        /// <summary>
        /// Height of each table row; a label is this plus 5, so 30.
        /// </summary>
        private const int rowHeight = 25;
        /// <summary>
        /// Width shared by labels and tables, so their left and right edges line up.
        /// </summary>
        private const int tableWidth = 1100;
        /// <summary>
        /// Gap left below pictures and tables.
        /// </summary>
        private const int verticalOffsetBetweenComponents = 24;
        /// <summary>
        /// Gap left below labels, so a heading sits close to the part it titles.
        /// </summary>
        private const int smallerVerticalOffsetBetweenComponents = 12;
        #endregion

        /// <summary>
        /// All content goes into this one band; LayoutReport refills it on every change.
        /// </summary>
        private readonly ReportHeaderBand reportHeader = new ReportHeaderBand();
        private Image plateViewImage;
        private Image fluorescenceImage;
        private Image amplificationImage;
        private IEnumerable<KeyValuePair<string, Bitmap>> meltingCurvesImages;
        private RawDataReportContext context;

        public RawDataReport()
        {
            DisplayName = "Raw Data";
            Bands.Add(reportHeader);
        }

        /// <summary>
        /// Sets the integration times and the rows of the sample table.
        /// </summary>
        public void SetDataSource(RawDataReportContext reportContext)
        {
            context = reportContext;
            LayoutReport();
        }

        public void SetPlateViewImage(Image image)
        {
            plateViewImage = image;
            LayoutReport();
        }

        public void SetFluorescenceImage(Image image)
        {
            fluorescenceImage = image;
            LayoutReport();
        }

        public void SetAmplificationImage(Image image)
        {
            amplificationImage = image;
            LayoutReport();
        }

        /// <summary>
        /// One image per melting step, under the step's name; null when the run has no melting.
        /// </summary>
        public void SetMeltingCurvesImage(IEnumerable<KeyValuePair<string, Bitmap>> images)
        {
            meltingCurvesImages = images;
            LayoutReport();
        }

        /// <summary>
        /// Lays the parts set so far out one below the other; parts not set are left out.
        /// </summary>
        private void LayoutReport()
        {
            // Without clearing, each setter call would add a second copy of every control.
            reportHeader.Controls.Clear();
            // Example: the 30-high headline sits at 0 and moves the offset to 42. A 400-high plate
            // image then gets its title at 42 (offset becomes 84) and its picture at 84 (offset
            // becomes 508).
            int verticalOffset = 0;
            AddLabel("Raw Data", "headLine1", ref verticalOffset);
            AddImage("Plate View", plateViewImage, ref verticalOffset);
            AddImage("Fluorescence Curves", fluorescenceImage, ref verticalOffset);
            AddImage("Amplification Curves", amplificationImage, ref verticalOffset);
            // No melting images means no melting section at all.
            if (meltingCurvesImages != null)
            {
                foreach (KeyValuePair<string, Bitmap> melting in meltingCurvesImages)
                {
                    AddImage("Melting Curves - " + melting.Key, melting.Value, ref verticalOffset);
                }
            }

            if (context != null)
            {
                AddLabel("Integration Time", "headLine2", ref verticalOffset);
                var integrationRows = new List<string[]>();
                foreach (ProgramDyeIntegrationTime time in context.IntegrationTimeDataSource)
                {
                    // Invariant culture keeps the number format the same whatever the user's
                    // locale is.
                    integrationRows.Add(new[] { time.ProgramName, time.DyeName, time.IntegrationTime.ToString(CultureInfo.InvariantCulture) });
                }
                AddTable(new[] { "Program", "Dye", "Integration Time" }, integrationRows, ref verticalOffset);

                AddLabel("Sample Table", "headLine2", ref verticalOffset);
                var sampleRows = new List<string[]>();
                foreach (RawDataSource row in context.RawDataSource)
                {
                    // Concentration is written in scientific notation, e.g. 12345 becomes
                    // "1.235E+4". A row without a value gets an empty cell.
                    sampleRows.Add(new[]
                                       {
                                           row.Position, row.SampleName, row.SampleType, row.Dye, row.GeneName,
                                           row.Concentration.HasValue ? row.Concentration.Value.ToString("0.000E+0", CultureInfo.InvariantCulture) : string.Empty,
                                           row.Replicate, row.ConditionName
                                       });
                }
                AddTable(new[] { "Position", "Sample Name", "Sample Type", "Dye", "Gene", "Concentration", "Replicate", "Condition" }, sampleRows, ref verticalOffset);
            }
        }

        private void AddLabel(string text, string style, ref int verticalOffset)
        {
            var label = new XRLabel();
            label.Text = text;
            label.Styles.Style = StyleSheet[style];
            // Labels get the full table width; the style picked from StyleSheet sets their look.
            label.Size = new Size(tableWidth, rowHeight + 5);
            label.Location = new Point(0, verticalOffset);
            reportHeader.Controls.Add(label);
            verticalOffset += label.Height + smallerVerticalOffsetBetweenComponents;
        }

        private void AddImage(string title, Image image, ref int verticalOffset)
        {
            // When the image is missing, its title is left out as well.
            if (image == null)
            {
                return;
            }

            AddLabel(title, "headLine2", ref verticalOffset);
            var pictureBox = new XRPictureBox();
            pictureBox.Image = image;
            pictureBox.Sizing = ImageSizeMode.ZoomImage;
            // The picture box takes the image's own pixel size, and the offset moves by the image
            // height.
            pictureBox.Size = image.Size;
            pictureBox.Location = new Point(0, verticalOffset);
            reportHeader.Controls.Add(pictureBox);
            verticalOffset += image.Height + verticalOffsetBetweenComponents;
        }

        private void AddTable(string[] headers, IList<string[]> rows, ref int verticalOffset)
        {
            var table = new XRTable();
            var headerRow = new XRTableRow();
            // The header row comes first and uses its own style, apart from the alternating data
            // rows.
            headerRow.Styles.Style = StyleSheet["tableRowHeader"];
            headerRow.Height = rowHeight;
            foreach (string header in headers)
            {
                headerRow.Cells.Add(new XRTableCell { Text = header });
            }
            table.Rows.Add(headerRow);

            for (int i = 0; i < rows.Count; i++)
            {
                var row = new XRTableRow();
                row.Height = rowHeight;
                // The first data row gets the odd style, as in the other reports.
                row.Styles.Style = StyleSheet[(i + 1) % 2 == 0 ? "tableRowEven" : "tableRowOdd"];
                foreach (string value in rows[i])
                {
                    // A null value becomes an empty cell, so every row keeps one cell per value.
                    row.Cells.Add(new XRTableCell { Text = value ?? string.Empty });
                }
                table.Rows.Add(row);
            }

            // The height covers the header plus one row per data row; for example, 3 rows give 25
            // × 4 = 100.
            table.Size = new Size(tableWidth, rowHeight * (rows.Count + 1));
            table.Location = new Point(0, verticalOffset);
            reportHeader.Controls.Add(table);
            // The next part starts 24 below the table's bottom edge.
            verticalOffset += table.Height + verticalOffsetBetweenComponents;
        }
    }
}
