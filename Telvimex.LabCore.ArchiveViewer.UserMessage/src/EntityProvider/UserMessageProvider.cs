/*
 * Reads archived user messages through the generic archive entity provider and exports them as PDF
 * reports. The constructor sets the characteristics, an XML read strategy and the schema from the
 * program folder. ExportReport copies the messages into a DataTable and hands it to a
 * ReportExporter, which writes one file per 1000 rows.
 */
namespace Telvimex.LabCore.ArchiveViewer.UserMessage.EntityProvider
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Globalization;
    using System.IO;
    using Telvimex.LabCore.ArchiveViewer.Contracts.Reporting;
    using Telvimex.LabCore.ArchiveViewer.DataProcessor.EntityProvider;
    using Telvimex.LabCore.ArchiveViewer.Reporting;
    using Telvimex.LabCore.ArchiveViewer.UserMessage.Resources;
    using Telvimex.LabCore.IO;
    using Telvimex.LabCore.Tracing;

    /// <summary>
    /// Reads user messages from the archive parts and exports them as a detail report table.
    /// </summary>
    public class UserMessageProvider : ArchiveEntityProvider<ArchiveUserMessageLogEvent>
    {
        /// <summary>
        /// The schema of the user message files, shipped beside the program.
        /// </summary>
        public const string SchemaFileName = "Schemas/UserMessage.xsd";

        private readonly IArchiveViewerSettingsProvider settingsProvider;
        private readonly IReportNameCreator reportNameCreator;

        public UserMessageProvider(IPackageManager packageManager, IFileSystemAdapter adapter, ITracer tracer, IArchiveViewerSettingsProvider settingsProvider, IReportNameCreator reportNameCreator)
            : base(packageManager, adapter, tracer)
        {
            Guard.ArgumentIsNotNull(settingsProvider, () => settingsProvider);
            Guard.ArgumentIsNotNull(reportNameCreator, () => reportNameCreator);

            this.settingsProvider = settingsProvider;
            this.reportNameCreator = reportNameCreator;
            DataProcessorCharacteristics = new UserMessageDataProcessorCharacteristics();
            ReadStrategy = new XmlReadEntityStrategy<ArchiveUserMessageLogEvent>();
            // The schema path is resolved against the program's base directory, not the working
            // directory, so it does not depend on where the program is started.
            LoadSchema(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, SchemaFileName));
        }

        protected override IReadEntityStrategy<ArchiveUserMessageLogEvent> ReadStrategy { get; set; }

        public override void ExportReport(IEnumerable<ArchiveUserMessageLogEvent> entities, string exportPath)
        {
            Guard.ArgumentIsNotNull(entities, () => entities);

            // Column captions and row values follow the same order; EventTime is not exported.
            var table = new DataTable { Locale = CultureInfo.InvariantCulture };
            table.Columns.Add(UserMessageTexts.MessageCode);
            table.Columns.Add(UserMessageTexts.Message);
            table.Columns.Add(UserMessageTexts.Severity);
            table.Columns.Add(UserMessageTexts.Status);
            table.Columns.Add(UserMessageTexts.User);
            foreach (var entity in entities)
            {
                table.Rows.Add(entity.MessageCode, entity.Message, entity.Severity, entity.Status, entity.User);
            }

            // Gives a name such as UserMessage_Details_<timestamp>.pdf inside the export folder;
            // with more than 1000 messages the exporter adds _part1, _part2 and so on before the
            // extension.
            var fileName = Path.Combine(exportPath, this.reportNameCreator.CreateReportName(DataProcessorCharacteristics.Name, ReportKind.Details));
            // Disposing the exporter disposes the reports it created; the report provider reads
            // the settings here, so the current laboratory data appears in the header.
            using (var exporter = new ReportExporter(new ReportProvider(this.settingsProvider), this.reportNameCreator))
            {
                exporter.ExportAllEntities(table, fileName, DataProcessorCharacteristics.DisplayName, DataProcessorCharacteristics.DetailReportPageOrientation);
            }
        }
    }
}
