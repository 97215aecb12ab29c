/*
 * Sets up the generic archive entity provider for audit events. The constructor installs the
 * characteristics and an XML read strategy, and loads the schema from the program's base
 * directory. ExportReport fills one details report with the given events and saves it into
 * exportPath under a name built by the report name creator.
 */
namespace Telvimex.LabCore.ArchiveViewer.AuditTrail
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using Telvimex.LabCore.ArchiveViewer.AuditTrail.Report;
    using Telvimex.LabCore.ArchiveViewer.Contracts.Reporting;
    using Telvimex.LabCore.ArchiveViewer.DataProcessor.EntityProvider;
    using Telvimex.LabCore.ArchiveViewer.Reporting;
    using Telvimex.LabCore.IO;
    using Telvimex.LabCore.Tracing;

    /// <summary>
    /// Reads audit trail events from the archive parts and exports them in one detail report.
    /// </summary>
    public class AuditTrailProvider : ArchiveEntityProvider<ArchiveLogEvent>
    {
        /// <summary>
        /// The schema of the audit trail files, shipped beside the program.
        /// </summary>
        public const string SchemaFileName = "Schemas/AuditTrail.xsd";

        private readonly IArchiveViewerSettingsProvider settingsProvider;
        private readonly IReportNameCreator reportNameCreator;

        public AuditTrailProvider(IPackageManager packageManager, IFileSystemAdapter adapter, ITracer tracer, IArchiveViewerSettingsProvider settingsProvider, IReportNameCreator reportNameCreator)
            : base(packageManager, adapter, tracer)
        {
            // Both dependencies are used only in ExportReport, so a null is caught here, at
            // construction, rather than at export time.
            Guard.ArgumentIsNotNull(settingsProvider, () => settingsProvider);
            Guard.ArgumentIsNotNull(reportNameCreator, () => reportNameCreator);

            this.settingsProvider = settingsProvider;
            this.reportNameCreator = reportNameCreator;
            DataProcessorCharacteristics = new AuditTrailDataProcessorCharacteristics();
            ReadStrategy = new XmlReadEntityStrategy<ArchiveLogEvent>();
            // The path is resolved against the application's base directory, not the current
            // working directory, so the schema is found wherever the process was started from.
            LoadSchema(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, SchemaFileName));
        }

        protected override IReadEntityStrategy<ArchiveLogEvent> ReadStrategy { get; set; }

        public override void ExportReport(IEnumerable<ArchiveLogEvent> entities, string exportPath)
        {
            // Only entities is checked. A null exportPath makes Path.Combine throw
            // ArgumentNullException on the next line.
            Guard.ArgumentIsNotNull(entities, () => entities);

            // The file name depends only on the processor name and ReportKind.Details, not on the
            // events being exported.
            var fileName = Path.Combine(exportPath, this.reportNameCreator.CreateReportName(AuditTrailDataProcessorCharacteristics.DataProcessorName, ReportKind.Details));
            using (var exporter = new ReportExporter(new ReportProvider(this.settingsProvider), this.reportNameCreator))
            {
                var report = new DetailReportTemplateCollection();
                // Fill has to run before ExportDetailReport so the report holds the event rows.
                // Saving comes last, and the builder and exporter are disposed only after the file
                // is written.
                using (var builder = new DetailReportBuilder(report, entities))
                {
                    builder.Fill();
                    exporter.ExportDetailReport(report, DataProcessorCharacteristics.DisplayName, DataProcessorCharacteristics.DetailReportPageOrientation);
                    exporter.SaveReport(report, fileName);
                }
            }
        }
    }
}
