/*
 * Reads purification Result entities with an XML read strategy and a schema loaded from beside the
 * program, and exports their detail reports. The base ArchiveEntityProvider gets the package
 * manager, file system adapter and tracer. This class adds the report generator, settings provider
 * and report name creator that ExportReport uses. In ExportReport each result becomes its own
 * report: created, finalized, rendered and saved through one shared ReportExporter.
 */
namespace Telvimex.MP24.ArchiveViewer.Purification
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using Telvimex.LabCore;
    using Telvimex.LabCore.ArchiveViewer.Contracts.Reporting;
    using Telvimex.LabCore.ArchiveViewer.DataProcessor.EntityProvider;
    using Telvimex.LabCore.ArchiveViewer.DataProcessor.Mapper;
    using Telvimex.LabCore.ArchiveViewer.Reporting;
    using Telvimex.LabCore.IO;
    using Telvimex.LabCore.Tracing;

    /// <summary>
    /// Reads purification results from the archive parts and exports their detail reports, one
    /// file per result.
    /// </summary>
    public class ResultProvider : ArchiveEntityProvider<Result>
    {
        /// <summary>
        /// The schema of the result files, shipped beside the program.
        /// </summary>
        public const string SchemaFileName = "Schemas/PurificationResult.xsd";

        private readonly IGenerateReport reportGenerator;
        private readonly IArchiveViewerSettingsProvider settingsProvider;
        private readonly IReportNameCreator reportNameCreator;

        public ResultProvider(
            IPackageManager packageManager,
            IFileSystemAdapter adapter,
            ITracer tracer,
            IGenerateReport reportGenerator,
            IArchiveViewerSettingsProvider settingsProvider,
            IReportNameCreator reportNameCreator)
            : base(packageManager, adapter, tracer)
        {
            Guard.ArgumentIsNotNull(reportGenerator, () => reportGenerator);
            Guard.ArgumentIsNotNull(settingsProvider, () => settingsProvider);
            Guard.ArgumentIsNotNull(reportNameCreator, () => reportNameCreator);

            this.reportGenerator = reportGenerator;
            this.settingsProvider = settingsProvider;
            this.reportNameCreator = reportNameCreator;
            DataProcessorCharacteristics = new DataProcessor();
            ReadStrategy = new XmlReadEntityStrategy<Result>();
            // The schema path starts from the application base directory rather than the working
            // directory, so it does not change with where the program is started from.
            LoadSchema(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, SchemaFileName));
        }

        protected override IReadEntityStrategy<Result> ReadStrategy { get; set; }

        public override void ExportReport(IEnumerable<Result> entities, string exportPath)
        {
            Guard.ArgumentIsNotNull(entities, () => entities);

            // The results are materialized once, so Count and indexing below see a fixed list and
            // the incoming sequence is enumerated only once.
            var results = entities.ToList();
            // The base file name is built once for all results; Path.Combine throws on a null
            // exportPath.
            var fileName = Path.Combine(exportPath, reportNameCreator.CreateReportName(DataProcessor.DataProcessorName, ReportKind.Details));
            // The exporter is disposed after the last result, or as soon as one of them throws.
            using (var exporter = new ReportExporter(new ReportProvider(settingsProvider), reportNameCreator))
            {
                for (var i = 0; i < results.Count; i++)
                {
                    var report = reportGenerator.CreateReport(results[i]);
                    reportGenerator.FinalizeReport(report);
                    exporter.ExportDetailReport(report, DataProcessorCharacteristics.DisplayName, DataProcessorCharacteristics.DetailReportPageOrientation);
                    // A single result is saved under the base name. With two or more results,
                    // result i is saved under CreateFileNameWithPart(i + 1, fileName), so parts
                    // are numbered from 1. An empty list saves nothing.
                    exporter.SaveReport(report, results.Count == 1 ? fileName : reportNameCreator.CreateFileNameWithPart(i + 1, fileName));
                }
            }
        }
    }
}
