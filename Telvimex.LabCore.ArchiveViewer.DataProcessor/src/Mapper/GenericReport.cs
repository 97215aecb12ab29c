namespace Telvimex.LabCore.ArchiveViewer.DataProcessor.Mapper
{
    using System.Data;
    using System.Linq;
    using System.Drawing;
    using DevExpress.XtraReports.UI;
    using Telvimex.LabCore.ArchiveViewer.Reporting;

    /// <summary>
    /// Detail report of one mapped entity: its title, then each non-empty table of the report data
    /// set one below the other.
    /// </summary>
    public class GenericReport : BaseReportTemplateCollection
    {
        private const float Gap = 40F;

        /// <summary>
        /// Gets the data the report shows.
        /// </summary>
        public GenericReportDataSet Data { get; private set; }

        /// <summary>
        /// Lays the given data out in the detail band.
        /// </summary>
        public void SetDataSource(GenericReportDataSet data)
        {
            Guard.ArgumentIsNotNull(data, () => data);

            this.Data = data;
            var band = this.Bands.OfType<DetailBand>().First();
            var width = this.PageWidth - this.Margins.Left - this.Margins.Right;
            var y = 0F;
            foreach (GenericReportDataSet.MiscRow misc in data.Misc.Rows)
            {
                band.Controls.Add(new XRLabel
                {
                    Dpi = 254F,
                    Text = misc.Title,
                    Font = new Font("Arial", 9F, FontStyle.Bold),
                    LocationFloat = new DevExpress.Utils.PointFloat(0F, y),
                    SizeF = new SizeF(width, 60F),
                });
                y += 60F + Gap;
            }

            foreach (DataTable table in data.Tables)
            {
                if (table == data.Misc || table.Rows.Count == 0)
                {
                    continue;
                }

                band.Controls.Add(new XRLabel
                {
                    Dpi = 254F,
                    Text = table.TableName,
                    Font = new Font("Arial", 7F, FontStyle.Bold),
                    LocationFloat = new DevExpress.Utils.PointFloat(0F, y),
                    SizeF = new SizeF(width, 50F),
                });
                y += 50F;
                var xrTable = ReportTableBuilder.Build(table, width);
                xrTable.LocationFloat = new DevExpress.Utils.PointFloat(0F, y);
                band.Controls.Add(xrTable);
                y += xrTable.HeightF + Gap;
            }

            band.HeightF = y;
        }
    }

    /// <summary>
    /// Maps an entity to its detail report.
    /// </summary>
    public interface IGenerateReport
    {
        GenericReport CreateReport(Result entity);

        void FinalizeReport(GenericReport report);
    }
}
