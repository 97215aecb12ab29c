/*
 * Writes audit-trail and user-message entity sets into an archive, loads it, and checks the
 * "AuditTrail" and "UserMessage" data processors that the registry returns. Each test writes an
 * archive with the fixture and passes its path through the file searcher to the loader. It then
 * queries a processor for overview rows, or exports PDF reports into the fixture's report folder
 * and reads them back as plain text. The Event and Index helpers build an event's XML body and its
 * index values from the same arguments. Column turns an index name into the display name that keys
 * the overview rows.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Microsoft.Practices.Unity;
using Telvimex.LabCore.ArchiveViewer.Contracts;
using Telvimex.LabCore.ArchiveViewer.Contracts.DataProcessor;
using Telvimex.LabCore.ArchiveViewer.Contracts.Filter;
using Telvimex.LabCore.ArchiveViewer.Contracts.Reporting;
using Telvimex.LabCore.ArchiveViewer.DataProcessor.Configuration;
using Telvimex.LabCore.Filter;
using Xunit;

namespace Telvimex.LabCore.ArchiveViewer.Tests
{
    /// <summary>
    /// The audit trail and the user messages an instrument archived beside its results,
    /// each in its overview, filtered, and the audit trail's detail report.
    /// </summary>
    public sealed class LogEventTests : IDisposable
    {
        /// <summary>
        /// xUnit creates a new class instance for each fact, so each test gets its own fixture
        /// (container, storage and report folders), and Dispose releases it.
        /// </summary>
        private readonly ArchiveViewerFixture fixture = new ArchiveViewerFixture();

        public void Dispose()
        {
            fixture.Dispose();
        }

        [Fact]
        public void AuditTrailAndUserMessagesAreListedFilteredAndReported()
        {
            // Both events have the same event time in their body, because Event always writes one
            // fixed time, but they are added under times one hour apart. The later event, E-200,
            // carries a participant object with a Volume property change, which only the detail
            // report shows.
            var audit = new TestEntitySet("AuditTrail", "AuditTrail", "ArchiveLogEvents", "ArchiveLogEvent")
                .Add(new DateTime(2024, 5, 2, 8, 0, 0), Event("E-100", "User logged on", "alice", "Success", string.Empty), Index("E-100", "User logged on", "alice", "Success"))
                .Add(new DateTime(2024, 5, 2, 9, 0, 0), Event("E-200", "Protocol changed", "bob", "Failure", "<ParticipantObjects><ParticipantObject><Index>1</Index><ParticipantObjectId>Protocol-7</ParticipantObjectId><ParticipantObjectType>SystemObject</ParticipantObjectType><ParticipantObjectIdType>ReportName</ParticipantObjectIdType><PropertyChanges><PropertyChange><Key>Volume</Key><ChangeType>Modified</ChangeType><OldValue>200</OldValue><NewValue>400</NewValue></PropertyChange></PropertyChanges></ParticipantObject></ParticipantObjects>"), Index("E-200", "Protocol changed", "bob", "Failure"));
            // The user message's XML body and index values are written inline, because the Event
            // and Index helpers only build audit events.
            var messages = new TestEntitySet("UserMessage", "UserMessage", "ArchiveUserMessageLogEvents", "ArchiveUserMessageLogEvent")
                .Add(new DateTime(2024, 5, 2, 10, 0, 0), "<EventTime>2024-05-02T10:00:00</EventTime><MessageCode>M-1</MessageCode><Message>Door open</Message><Severity>Warning</Severity><Status>Open</Status><User>alice</User>", new Dictionary<string, string> { { "MessageCode", "M-1" }, { "Message", "Door open" }, { "Severity", "Warning" }, { "Status", "Open" }, { "User", "alice" } });
            // A purification set with one result goes into the same archive, so the two log sets
            // are read from beside ordinary results.
            var path = fixture.WriteArchive(fixture.Storage, "Log", new DateTime(2024, 5, 31), new[] { audit, messages, TestEntitySet.Purification(new[] { new TestResult("S-1", "Done", new DateTime(2024, 5, 2)) }) });
            var loader = fixture.Container.Resolve<IArchiveLoader>();
            // Loading has to come first: GetLoadedArchives, used by every query below, returns
            // what UpdateArchives registered from the searched packages.
            loader.UpdateArchives(fixture.Container.Resolve<IArchiveFileSearcher>().GetArchivePackagesFromPaths(new[] { path }));
            var registry = fixture.Container.Resolve<IDataProcessorRegistry>();
            var auditTrail = registry.GetDataProcessor("AuditTrail");
            var userMessages = registry.GetDataProcessor("UserMessage");

            // An empty FilterCriteria matches every event, and rows come back newest first, so
            // E-200 (added under the later time) comes before E-100.
            var events = auditTrail.GetEntityIndexes(loader.GetLoadedArchives(), new ArchiveViewerFilter(new FilterCriteria()));
            // Rows are keyed by display name, so Column looks up the display name that belongs to
            // the EventCode index.
            Assert.Equal(new[] { "E-200", "E-100" }, events.Entities.Rows.Cast<DataRow>().Select(r => (string)r[Column(auditTrail, "EventCode")]).ToArray());

            // The filter field is given the IssuedBy column's display name, so the filter compares
            // the same column the rows use.
            var issuedBy = new FieldMetadata(new FieldDescription(typeof(object), typeof(string), "IssuedBy", Column(auditTrail, "IssuedBy")));
            var byBob = auditTrail.GetEntityIndexes(loader.GetLoadedArchives(), new ArchiveViewerFilter(new FilterCriteria(new BinaryOperation(issuedBy, "bob", new EqualOperator()))));
            // Single fails unless exactly one event was issued by that user.
            Assert.Equal("Protocol changed", byBob.Entities.Rows.Cast<DataRow>().Single()[Column(auditTrail, "Message")]);

            // Single also checks that the archive holds exactly one user message.
            var message = userMessages.GetEntityIndexes(loader.GetLoadedArchives(), new ArchiveViewerFilter(new FilterCriteria())).Entities.Rows.Cast<DataRow>().Single();
            // The message's Status is indexed too, but only these four columns are compared.
            Assert.Equal(new[] { "M-1", "Door open", "Warning", "alice" }, new[] { "MessageCode", "Message", "Severity", "User" }.Select(c => message[Column(userMessages, c)]).ToArray());

            // The audit trail overview with the detail report of its events (read back from the part).
            auditTrail.ExportAllEntities(loader.GetLoadedArchives(), fixture.Reports, true, ReportPageOrientation.Landscape);
            // The wildcard matches whatever the export appends to the report name, and Single
            // expects exactly one audit-trail overview.
            Assert.StartsWith("%PDF", File.ReadAllText(Directory.GetFiles(fixture.Reports, "AuditTrail_Overview_*.pdf").Single()));
            var details = File.ReadAllText(Directory.GetFiles(fixture.Reports, "AuditTrail_Details_*.pdf").Single());
            // The report is read as plain text, so this check relies on E-200's
            // ParticipantObjectId being written literally into the detail PDF.
            Assert.Contains("Protocol-7", details);

            // ExportEntities writes only the rows it is given; with false it writes no detail
            // report, and the empty criteria's text lines are passed in as the report's filter
            // lines.
            userMessages.ExportEntities(userMessages.GetEntityIndexes(loader.GetLoadedArchives(), new ArchiveViewerFilter(new FilterCriteria())).Entities, fixture.Reports, false, new FilterCriteria().GetFilterOperationsTextList());
            // The audit-trail files are still in the folder, but the UserMessage prefix tells them
            // apart.
            Assert.Single(Directory.GetFiles(fixture.Reports, "UserMessage_Overview_*.pdf"));
        }

        /// <summary>
        /// A property change with no old value (one that was added) keeps its new value under the
        /// New value header of the detail report, where the other changes' new values are.
        /// </summary>
        [Fact]
        public void DetailReportKeepsNewValuesInTheirColumn()
        {
            // E-300 has two changes: Volume is modified and has both an old and a new value, while
            // Speed is added and has no OldValue element at all.
            var audit = new TestEntitySet("AuditTrail", "AuditTrail", "ArchiveLogEvents", "ArchiveLogEvent")
                .Add(new DateTime(2024, 5, 2, 9, 0, 0), Event("E-300", "Protocol changed", "bob", "Success", "<ParticipantObjects><ParticipantObject><Index>1</Index><ParticipantObjectId>Protocol-8</ParticipantObjectId><ParticipantObjectType>SystemObject</ParticipantObjectType><ParticipantObjectIdType>ReportName</ParticipantObjectIdType><PropertyChanges><PropertyChange><Key>Volume</Key><ChangeType>Modified</ChangeType><OldValue>200</OldValue><NewValue>400</NewValue></PropertyChange><PropertyChange><Key>Speed</Key><ChangeType>Added</ChangeType><NewValue>500</NewValue></PropertyChange></PropertyChanges></ParticipantObject></ParticipantObjects>"), Index("E-300", "Protocol changed", "bob", "Success"));
            var loader = fixture.Container.Resolve<IArchiveLoader>();
            loader.UpdateArchives(fixture.Container.Resolve<IArchiveFileSearcher>().GetArchivePackagesFromPaths(new[] { fixture.WriteArchive(fixture.Storage, "Log", new DateTime(2024, 5, 31), new[] { audit }) }));

            fixture.Container.Resolve<IDataProcessorRegistry>().GetDataProcessor("AuditTrail").ExportAllEntities(loader.GetLoadedArchives(), fixture.Reports, true, ReportPageOrientation.Landscape);

            var details = File.ReadAllText(Directory.GetFiles(fixture.Reports, "AuditTrail_Details_*.pdf").Single());
            // The regex finds a PDF text matrix "1 0 0 1 x y Tm" followed directly by "(text" and
            // captures x, the horizontal position where that string starts. When nothing matches,
            // the group's value is empty, which is why the next line checks for it.
            Func<string, string> left = text => Regex.Match(details, @"1 0 0 1 (\S+) \S+ Tm \(" + text).Groups[1].Value;
            Assert.NotEmpty(left("400"));
            // An equal x places 500 (the added value) under the same header as 400 (the modified
            // value).
            Assert.Equal(left("400"), left("500"));
        }

        /// <summary>
        /// Single throws if no column, or more than one, has this index name.
        /// </summary>
        private static string Column(IArchiveDataProcessor processor, string indexName)
        {
            return processor.GetCharacteristics().ColumnInformation.Single(c => c.IndexName == indexName).DisplayName;
        }

        /// <summary>
        /// The elements are concatenated with no root element, the participant XML (empty for none)
        /// goes last, and every other field is fixed. Arguments are inserted unescaped, so they
        /// must not contain XML special characters.
        /// </summary>
        private static string Event(string code, string message, string issuedBy, string outcome, string participants)
        {
            return "<EventTime>2024-05-02T08:00:00</EventTime><EventCode>" + code + "</EventCode><AuditEventCode>A</AuditEventCode><Message>" + message + "</Message><IssuedBy>" + issuedBy +
                   "</IssuedBy><ControlUnitId>CU-1</ControlUnitId><Source>Shell</Source><SensitiveData>false</SensitiveData><Location>Lab</Location><TechnicalDetails /><AuditOutcomeIndicator>" + outcome + "</AuditOutcomeIndicator>" + participants;
        }

        /// <summary>
        /// Source is fixed to "Shell" so that it matches the Source element Event writes into the
        /// body.
        /// </summary>
        private static IDictionary<string, string> Index(string code, string message, string issuedBy, string outcome)
        {
            return new Dictionary<string, string> { { "EventCode", code }, { "Message", message }, { "IssuedBy", issuedBy }, { "Source", "Shell" }, { "AuditOutcomeIndicator", outcome } };
        }
    }
}
