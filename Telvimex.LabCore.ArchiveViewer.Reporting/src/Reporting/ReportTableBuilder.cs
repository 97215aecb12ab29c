/*
 * Builds DevExpress report tables from DataTables and looks up bands by name in report templates;
 * the exporter and the provider use both to place a table into the template's overview band.
 */
namespace Telvimex.LabCore.ArchiveViewer.Reporting
{
    using System.Data;
    using System.Drawing;
    using DevExpress.XtraPrinting;
    using DevExpress.XtraReports.UI;

    /// <summary>
    /// Lays a data table out as a report table: a grey header row with the column names, then one
    /// row per data row with alternating shades.
    /// </summary>
    public static class ReportTableBuilder
    {
        /// <summary>
        /// Height of each row in report units; at Dpi 254 it is 5 mm.
        /// </summary>
        private const float RowHeight = 50F;

        public static XRTable Build(DataTable data, float width)
        {
            var table = new XRTable
            {
                Dpi = 254F,
                LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F),
                WidthF = width,
                Font = new Font("Arial", 6F),
            };

            // Rows are added between BeginInit and EndInit, and AdjustSize runs before EndInit.
            table.BeginInit();
            var header = new XRTableRow { Dpi = 254F, HeightF = RowHeight, BackColor = ColorTranslator.FromHtml("#8f9396") };
            foreach (DataColumn column in data.Columns)
            {
                header.Cells.Add(new XRTableCell { Dpi = 254F, Text = column.ColumnName, ForeColor = Color.White, Font = new Font("Arial", 6F, FontStyle.Bold) });
            }

            table.Rows.Add(header);

            // Data rows at index 0, 2, 4 take #f7f8f7 and rows at 1, 3, 5 take #e9eaeb; a table
            // without rows yields only the header row.
            for (var i = 0; i < data.Rows.Count; i++)
            {
                var row = new XRTableRow
                {
                    Dpi = 254F,
                    HeightF = RowHeight,
                    BackColor = i % 2 != 0 ? ColorTranslator.FromHtml("#e9eaeb") : ColorTranslator.FromHtml("#f7f8f7"),
                    Borders = BorderSide.Bottom,
                };
                foreach (var value in data.Rows[i].ItemArray)
                {
                    // Null values become empty cells; other values use their ToString text, one
                    // cell per column in column order.
                    row.Cells.Add(new XRTableCell { Dpi = 254F, Text = value == null ? string.Empty : value.ToString() });
                }

                table.Rows.Add(row);
            }

            table.AdjustSize();
            table.EndInit();
            return table;
        }

        /// <summary>
        /// Finds a band of the report by name, searching sub-bands and the detail reports it contains too.
        /// </summary>
        public static Band FindBand(XtraReportBase report, string name)
        {
            // Depth-first search in band order: a band, then its sub-bands, then the bands of a
            // nested detail report; the first match wins, and null means no band has the name.
            foreach (var band in report.Bands)
            {
                if (band.Name == name)
                {
                    return band;
                }

                foreach (var subBand in band.SubBands)
                {
                    if (subBand.Name == name)
                    {
                        return subBand;
                    }
                }

                var detailReport = band as XtraReportBase;
                var found = detailReport == null ? null : FindBand(detailReport, name);
                if (found != null)
                {
                    return found;
                }
            }

            return null;
        }
    }
}
