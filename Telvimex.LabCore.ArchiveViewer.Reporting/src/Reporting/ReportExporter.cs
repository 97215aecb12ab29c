/*
 * Turns a DataTable of entities into overview reports and writes them as PDF files through the
 * injected report provider. Each report starts from the provider's overview template. It is then
 * configured with title and page orientation, filled with a table from ReportTableBuilder and,
 * when filter criteria are given, with one label per criterion. Whole exports over
 * MaximumRowsPerReport rows are cut into several files, which the name creator gives a part
 * number. Every report made here, and every detail report passed in, is kept in a list and
 * disposed with the exporter, so none may be used after that.
 */
namespace Telvimex.LabCore.ArchiveViewer.Reporting
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Data;
    using System.Linq;
    using DevExpress.XtraReports.UI;
    using Contracts.Reporting;
    using Resources;

    /// <summary>
    /// Writes overview reports of data processor entities: the entities as a table and, for a
    /// checked selection, the filter criteria it was taken with. Large exports are split into
    /// files of at most <see cref="MaximumRowsPerReport"/> rows named with their part number.
    /// </summary>
    public class ReportExporter : IReportExporter, IDisposable
    {
        /// <summary>
        /// Rows written to one report file.
        /// </summary>
        public const int MaximumRowsPerReport = 1000;

        /// <summary>
        /// Names of bands in the overview template; FindBand looks them up at any depth, so they
        /// must match the template's band names.
        /// </summary>
        private const string TableBandName = "DetailTableOverview";
        private const string FilterCriteriaBandName = "DetailReportFilterCriteria";
        private const string FilterCriteriaSubBandName = "DetailFilterCriteria";
        private const string CommentsParameter = "Comments";

        private readonly IReportProvider reportProvider;
        private readonly IReportNameCreator reportNameCreator;
        /// <summary>
        /// Reports this exporter owns; Dispose disposes every one of them.
        /// </summary>
        private readonly List<XtraReport> reports = new List<XtraReport>();

        public ReportExporter(IReportProvider reportProvider, IReportNameCreator reportNameCreator)
        {
            Guard.ArgumentIsNotNull(reportProvider, () => reportProvider);
            Guard.ArgumentIsNotNull(reportNameCreator, () => reportNameCreator);

            this.reportProvider = reportProvider;
            this.reportNameCreator = reportNameCreator;
        }

        public void ExportEntities(DataTable entities, string exportPath, string dataProcessorName, Collection<string> filterCriteriaUsed, ReportPageOrientation reportPageOrientation)
        {
            Guard.ArgumentIsNotNull(entities, () => entities);

            // A null criteria collection is treated as empty, which hides the filter criteria
            // band.
            var report = this.CreateOverviewReport(entities, dataProcessorName, reportPageOrientation, filterCriteriaUsed ?? new Collection<string>());
            this.SaveReport(report, exportPath);
        }

        public void ExportAllEntities(DataTable entities, string exportPath, string dataProcessorName, ReportPageOrientation reportPageOrientation)
        {
            Guard.ArgumentIsNotNull(entities, () => entities);

            // Integer ceiling of rows / 1000: 2500 rows give (2500 + 999) / 1000 = 3 parts,
            // exactly 1000 rows give 1, and an empty table gives 0.
            var parts = (entities.Rows.Count + MaximumRowsPerReport - 1) / MaximumRowsPerReport;
            if (parts <= 1)
            {
                // Zero or one part is written under the given path unchanged, without a part
                // suffix.
                this.SaveReport(this.CreateOverviewReport(entities, dataProcessorName, reportPageOrientation, new Collection<string>()), exportPath);
                return;
            }

            for (var part = 1; part <= parts; part++)
            {
                // Clone copies the columns but no rows, so ImportRow can add rows of the same
                // schema; part 3 of 2500 rows takes rows 2000 to 2499.
                var partTable = entities.Clone();
                foreach (var row in entities.Rows.Cast<DataRow>().Skip((part - 1) * MaximumRowsPerReport).Take(MaximumRowsPerReport))
                {
                    partTable.ImportRow(row);
                }

                var report = this.CreateOverviewReport(partTable, dataProcessorName, reportPageOrientation, new Collection<string>());
                this.SaveReport(report, this.reportNameCreator.CreateFileNameWithPart(part, exportPath));
            }
        }

        public XtraReport ExportDetailReport(XtraReport detailReport, string dataProcessorName, ReportPageOrientation reportPageOrientation)
        {
            Guard.ArgumentIsNotNull(detailReport, () => detailReport);

            // The exporter takes ownership of the detail report and disposes it together with its
            // own reports.
            this.reports.Add(detailReport);
            return this.reportProvider.ApplyReportConfiguration(detailReport, dataProcessorName, reportPageOrientation);
        }

        public void SaveReport(XtraReport report, string exportPath)
        {
            this.reportProvider.ExportReport(report, exportPath);
        }

        private XtraReport CreateOverviewReport(DataTable entities, string dataProcessorName, ReportPageOrientation reportPageOrientation, Collection<string> filterCriteriaUsed)
        {
            var report = this.reportProvider.ApplyReportConfiguration(this.reportProvider.GetOverviewReport(), dataProcessorName, reportPageOrientation);
            this.reports.Add(report);

            // Printable width between the margins; the table and each criterion label are made
            // this wide.
            var width = report.PageWidth - report.Margins.Left - report.Margins.Right;
            ReportTableBuilder.FindBand(report, TableBandName).Controls.Add(ReportTableBuilder.Build(entities, width));

            var filterBand = ReportTableBuilder.FindBand(report, FilterCriteriaBandName);
            if (filterCriteriaUsed.Any())
            {
                report.Parameters[CommentsParameter].Value = ReportMessages.CommentsText;
                var criteriaBand = ReportTableBuilder.FindBand(report, FilterCriteriaSubBandName);
                // At Dpi 254 one unit is a tenth of a millimetre, so each label is 4.5 mm high and
                // labels are stacked at y = 0, 45, 90 and so on.
                var y = 0F;
                foreach (var criteria in filterCriteriaUsed)
                {
                    criteriaBand.Controls.Add(new XRLabel
                    {
                        Dpi = 254F,
                        Text = criteria,
                        LocationFloat = new DevExpress.Utils.PointFloat(0F, y),
                        SizeF = new System.Drawing.SizeF(width, 45F),
                    });
                    y += 45F;
                }
            }
            else if (filterBand != null)
            {
                filterBand.Visible = false;
            }

            return report;
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Clearing after disposing makes a second Dispose call do nothing more.
                this.reports.ForEach(r => r.Dispose());
                this.reports.Clear();
            }
        }

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
