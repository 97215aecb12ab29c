/*
 * Supplies the overview report template, fills its header parameters from the archive viewer
 * settings and exports reports as PDF. Settings are read once when the provider is built and
 * reused for every report. Besides serving ReportExporter, it writes archive lists itself: it
 * builds a string-column DataTable from the archive packages. It lays that table out with
 * ReportTableBuilder in a landscape overview template titled with the archives caption, and saves
 * it under a time-stamped name in the export folder.
 */
namespace Telvimex.LabCore.ArchiveViewer.Reporting
{
    using System.Collections.Generic;
    using System.Data;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using DevExpress.XtraReports.UI;
    using Microsoft.Practices.Unity;
    using Contracts;
    using Contracts.Reporting;
    using Reports;
    using Resources;
    using Telvimex.LabCore.Util;

    /// <summary>
    /// Builds the archive viewer reports from their templates, puts the laboratory data of the
    /// settings into their headers and writes them to PDF files.
    /// </summary>
    public class ReportProvider : IReportProvider, IArchiveReportProvider
    {
        private const string ArchivesReportName = "Archives";

        private readonly ArchiveViewerSettings settings;

        /// <summary>
        /// Unity picks this constructor; the settings are fetched through the static GetSettings
        /// because an instance member cannot be called before the chained constructor runs.
        /// </summary>
        [InjectionConstructor]
        public ReportProvider(IArchiveViewerSettingsProvider settingsProvider)
            : this(GetSettings(settingsProvider))
        {
        }

        public ReportProvider(ArchiveViewerSettings settings)
        {
            // Missing settings fall back to default settings, so later reads of this.settings need
            // no null check.
            this.settings = settings ?? new ArchiveViewerSettings();
        }

        public XtraReport GetOverviewReport()
        {
            // A new template instance on each call, so callers can fill and dispose each one
            // independently.
            return new OverviewReportTemplateCollection();
        }

        public XtraReport ApplyReportConfiguration(XtraReport reportTemplate, string dataProcessorName, ReportPageOrientation reportPageOrientation)
        {
            Guard.ArgumentIsNotNull(reportTemplate, () => reportTemplate);

            // Only Landscape turns the page sideways; any other orientation leaves it portrait.
            reportTemplate.Landscape = reportPageOrientation == ReportPageOrientation.Landscape;
            SetParameter(reportTemplate, "Title", dataProcessorName);
            SetParameter(reportTemplate, "LabName", this.settings.LabName);
            SetParameter(reportTemplate, "Address1", this.settings.Address1);
            SetParameter(reportTemplate, "Address2", this.settings.Address2);
            SetParameter(reportTemplate, "Address3", this.settings.Address3);
            SetParameter(reportTemplate, "Address4", this.settings.Address4);
            SetParameter(reportTemplate, "Contact", this.settings.Contact);
            SetParameter(reportTemplate, "CompanyLogo", this.settings.CompanyLogo);
            // An empty version is not written, leaving the template's own parameter value in
            // place.
            if (!string.IsNullOrEmpty(this.settings.SystemIdAndVersion))
            {
                SetParameter(reportTemplate, "SystemIdAndVersion", this.settings.SystemIdAndVersion);
            }

            // Culture name of the current thread, such as en-US, handed to the template.
            SetParameter(reportTemplate, "CultureInfo", CultureInfo.CurrentCulture.Name);
            return reportTemplate;
        }

        public void ExportReport(XtraReport report, string path)
        {
            Guard.ArgumentIsNotNull(report, () => report);
            Guard.ArgumentIsNotNullOrEmpty(path, () => path);

            report.ExportToPdf(path);
        }

        /// <summary>
        /// Writes one report listing the given archives into the export folder.
        /// </summary>
        public void ExportArchiveOverviewReport(string exportPath, IEnumerable<ArchivePackage> packages)
        {
            var data = NewArchiveTable();
            foreach (var package in packages)
            {
                // Values are matched to the eight columns of NewArchiveTable by position, so their
                // order must follow that column order; the Entities cell is the sum of the entity
                // counts, so counts 3 and 5 give 8.
                data.Rows.Add(
                    package.Metadata.ArchiveName,
                    FormatDate(package.Metadata.CreationDate),
                    package.Metadata.InstrumentInformation.Name,
                    package.Metadata.InstrumentInformation.SerialNumber,
                    package.Metadata.TotalParts,
                    package.Metadata.EntitiesInformation.Sum(e => e.EntityCount),
                    package.ArchiveValidationResult,
                    package.ArchiveVerificationResult);
            }

            this.ExportTable(exportPath, ReportKind.Overview, data);
        }

        /// <summary>
        /// Writes one report with the metadata of each given archive into the export folder.
        /// </summary>
        public void ExportArchiveDetailReport(string exportPath, IEnumerable<ArchivePackage> packages)
        {
            // One row per entity entry of each archive, repeating the archive's name, folder and
            // dates; a package without entity information adds no row.
            var data = new DataTable { Locale = CultureInfo.InvariantCulture };
            data.Columns.Add(ArchiveReportTexts.ArchiveName);
            data.Columns.Add(ArchiveReportTexts.Location);
            data.Columns.Add(ArchiveReportTexts.StartDate);
            data.Columns.Add(ArchiveReportTexts.CutoffDate);
            data.Columns.Add(ArchiveReportTexts.Entities);
            foreach (var package in packages)
            {
                foreach (var entity in package.Metadata.EntitiesInformation)
                {
                    // The last cell joins type and count, such as Type: 12, with the count
                    // formatted in the current culture.
                    data.Rows.Add(
                        package.Metadata.ArchiveName,
                        package.LocationFolder,
                        FormatDate(package.Metadata.StartDate),
                        FormatDate(package.Metadata.CutoffDate),
                        entity.EntityType + ": " + entity.EntityCount.ToString(CultureInfo.CurrentCulture));
                }
            }

            this.ExportTable(exportPath, ReportKind.Details, data);
        }

        private void ExportTable(string exportPath, ReportKind kind, DataTable data)
        {
            Guard.ArgumentIsNotNullOrEmpty(exportPath, () => exportPath);

            // The file lands in the export folder as Archives_Overview_<timestamp>.pdf or
            // Archives_Details_<timestamp>.pdf, stamped with the current time.
            var fileName = Path.Combine(exportPath, new ReportNameCreator(new DateTimeSupplier()).CreateReportName(ArchivesReportName, kind));
            // The using block disposes the report once the PDF is written; these archive reports
            // are always landscape.
            using (var report = this.ApplyReportConfiguration(this.GetOverviewReport(), ArchiveReportTexts.ArchivesTitle, ReportPageOrientation.Landscape))
            {
                var band = ReportTableBuilder.FindBand(report, "DetailTableOverview");
                band.Controls.Add(ReportTableBuilder.Build(data, report.PageWidth - report.Margins.Left - report.Margins.Right));
                this.ExportReport(report, fileName);
            }
        }

        private static DataTable NewArchiveTable()
        {
            // Columns are added by name only, so each holds strings and the added values are
            // stored as their text.
            var data = new DataTable { Locale = CultureInfo.InvariantCulture };
            data.Columns.Add(ArchiveReportTexts.ArchiveName);
            data.Columns.Add(ArchiveReportTexts.CreationDate);
            data.Columns.Add(ArchiveReportTexts.Instrument);
            data.Columns.Add(ArchiveReportTexts.SerialNumber);
            data.Columns.Add(ArchiveReportTexts.Parts);
            data.Columns.Add(ArchiveReportTexts.Entities);
            data.Columns.Add(ArchiveReportTexts.Validation);
            data.Columns.Add(ArchiveReportTexts.Signature);
            return data;
        }

        /// <summary>
        /// General date and long time pattern of the current culture, so the text differs between
        /// cultures.
        /// </summary>
        private static string FormatDate(System.DateTime date)
        {
            return date.ToString("G", CultureInfo.CurrentCulture);
        }

        private static void SetParameter(XtraReport report, string name, object value)
        {
            // Parameters the template does not define are skipped, and a null value is written as
            // an empty string.
            var parameter = report.Parameters[name];
            if (parameter != null)
            {
                parameter.Value = value ?? string.Empty;
            }
        }

        private static ArchiveViewerSettings GetSettings(IArchiveViewerSettingsProvider settingsProvider)
        {
            Guard.ArgumentIsNotNull(settingsProvider, () => settingsProvider);
            return settingsProvider.GetSettings();
        }
    }
}
