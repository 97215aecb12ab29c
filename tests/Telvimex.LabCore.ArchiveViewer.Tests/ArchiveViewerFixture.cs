/*
 * Builds archives on disk for the archive viewer tests, and a container to read them.
 * TestEntitySet turns results or raw entries into one entity type's XML content and index values.
 * ArchiveViewerFixture configures a Unity container, creates a temporary root with storage and
 * reports folders, lists storage in a sources file, and writes archives. Each archive is an
 * .archive package with metadata, a .part1 package with one XML file per set, and a SQLite .index
 * file with one table per set. Index columns come from the data processor resolved from the
 * container, so WriteArchive relies on the constructor's module setup. Dispose disposes the
 * container and deletes the root.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Security;
using System.Text;
using System.Xml;
using Microsoft.Practices.Unity;
using Telvimex.LabCore.ArchiveViewer.AuditTrail.Configuration;
using Telvimex.LabCore.ArchiveViewer.Configuration;
using Telvimex.LabCore.ArchiveViewer.Contracts.Configuration;
using Telvimex.LabCore.ArchiveViewer.DataProcessor.Configuration;
using Telvimex.LabCore.ArchiveViewer.UserMessage.Configuration;
using Telvimex.LabCore.Configuration.Sources;
using Telvimex.LabCore.Configuration.Unity;
using Telvimex.LabCore.IO;
using Telvimex.LabCore.IO.Unity;
using Telvimex.LabCore.Security.Unity;
using Telvimex.LabCore.Tracing.Unity;
using Telvimex.LabCore.Unity;
using Telvimex.LabCore.Util;
using Telvimex.MP24.ArchiveViewer.Configuration;

namespace Telvimex.LabCore.ArchiveViewer.Tests
{
    /// <summary>
    /// One purification result as a test writes it into an archive.
    /// </summary>
    public sealed class TestResult
    {
        public TestResult(string sampleId, string state, DateTime created)
        {
            SampleId = sampleId;
            State = state;
            Created = created;
        }

        public string SampleId { get; }
        public string State { get; }
        public DateTime Created { get; }
    }

    /// <summary>
    /// The entities of one type a test writes into an archive: one entity file in the part (root
    /// element holding one element per entity) and one index table whose columns are those the
    /// data processor shows.
    /// </summary>
    public sealed class TestEntitySet
    {
        /// <summary>
        /// processorName is looked up in the data processor registry by IndexColumns to choose the
        /// index table's columns, so it must name a registered processor.
        /// </summary>
        public TestEntitySet(string processorName, string entityType, string rootElement, string elementName)
        {
            ProcessorName = processorName;
            EntityType = entityType;
            RootElement = rootElement;
            ElementName = elementName;
        }

        public string ProcessorName { get; }
        public string EntityType { get; }
        public string RootElement { get; }
        public string ElementName { get; }
        /// <summary>
        /// The name is used both for the entity file inside the part package and for the FileName
        /// column of every index row.
        /// </summary>
        public string FileName => EntityType + ".xml";
        /// <summary>
        /// Item1 is the creation date, written as CreationDate. Item2 is the inner XML of the
        /// entity's element. Item3 maps index column names to values.
        /// </summary>
        public List<Tuple<DateTime, string, IDictionary<string, string>>> Entities { get; } = new List<Tuple<DateTime, string, IDictionary<string, string>>>();

        /// <summary>
        /// Adds an entity: its creation date, the content of its element and its index values.
        /// </summary>
        public TestEntitySet Add(DateTime created, string content, IDictionary<string, string> index)
        {
            Entities.Add(Tuple.Create(created, content, index));
            // Returning the set lets calls be chained.
            return this;
        }

        public static TestEntitySet Purification(IEnumerable<TestResult> results)
        {
            var set = new TestEntitySet("Purification", "PurificationResult", "Results", "Result");
            foreach (var result in results)
            {
                // Sample id and state are XML-escaped because they go into element text and
                // attributes. The index dictionary keeps the raw values, which go into SQLite as
                // parameters. Created fills both RunStart and RunEnd in the sortable "s" form,
                // yyyy-MM-ddTHH:mm:ss.
                set.Add(
                    result.Created,
                    string.Format(
                        CultureInfo.InvariantCulture,
                        "<SampleId>{0}</SampleId><RunStart>{1:s}</RunStart><RunEnd>{1:s}</RunEnd>" +
                        "<GeneralItems><GeneralItem Name=\"Sample state\" Value=\"{2}\" /></GeneralItems>" +
                        "<Consumables><Consumable Type=\"Cartridge\" SerialNumber=\"C-{0}\" LotNumber=\"L-1\" ExpirationDate=\"2030-01-01T00:00:00\" /></Consumables>" +
                        "<Flags><Flag Flag=\"F1\" Description=\"Flag of {0}\" Severity=\"Warning\" /></Flags>",
                        SecurityElement.Escape(result.SampleId), result.Created, SecurityElement.Escape(result.State)),
                    new Dictionary<string, string> { { "Sample ID", result.SampleId }, { "Sample state", result.State } });
            }

            return set;
        }
    }

    /// <summary>
    /// A container set up like the archive viewer's (configuration, tracing, security, file system,
    /// package manager, then the archive viewer, data processor, audit trail, user message and
    /// purification modules), a storage location listed in the archive sources file, and archives
    /// written into it with the LabCore package manager from data the test gives.
    /// </summary>
    public sealed class ArchiveViewerFixture : IDisposable
    {
        /// <summary>
        /// The pattern is used in the archive name and in the metadata dates. For example, a
        /// creation time of 14:30:05 ends the timestamp with "T143005".
        /// </summary>
        public const string TimestampPattern = "yyyyMMddTHHmmss";

        public ArchiveViewerFixture()
        {
            // The GUID keeps each fixture's tree separate; everything the fixture writes lives
            // under this root.
            Root = Path.Combine(Path.GetTempPath(), "archive-viewer-" + Guid.NewGuid().ToString("N"));
            Storage = Path.Combine(Root, "storage");
            Reports = Path.Combine(Root, "reports");
            Directory.CreateDirectory(Storage);
            Directory.CreateDirectory(Reports);
            SourcesFile = Path.Combine(Root, "sources.txt");
            // The sources file lists one storage folder per line, here only the storage folder.
            File.WriteAllText(SourcesFile, Storage + Environment.NewLine);

            // The section is filled by deserialising XML that points at the sources file and the
            // reports folder, as a configuration file would.
            var section = new ArchiveViewerSection();
            var xml = string.Format(CultureInfo.InvariantCulture, "<telvimex.labcore.archiveViewer><archiveSources sourceFile=\"{0}\" /><reports outputPath=\"{1}\" /></telvimex.labcore.archiveViewer>", SourcesFile, Reports);
            using (var reader = XmlReader.Create(new StringReader(xml)))
            {
                section.Deserialize(reader);
            }

            var source = new StaticConfigurationSource();
            source.Add(section);

            // Registration order matters: each Configure call runs against registrations made
            // before it, and the viewer modules come after all platform services.
            Container = new UnityContainer().RegisterDefaultExtensions();
            Container.ConfigureConfiguration(source);
            Container.ConfigureTracing();
            Container.ConfigureSecurityBackEnd();
            Container.ConfigureFileSystemAdapter();
            Container.ConfigurePackageManager();
            // What the bootstrapper registers for the platform.
            Container.RegisterType<IDateTimeSupplier, DateTimeSupplier>();
            new ArchiveViewerModule(Container).Configure();
            new DataProcessorModule(Container).Configure();
            new ArchiveViewerAuditTrailModule(Container).Configure();
            new ArchiveViewerUserMessageModule(Container).Configure();
            new PurificationModule(Container).Configure();
        }

        public IUnityContainer Container { get; }
        public string Root { get; }
        public string Storage { get; }
        public string Reports { get; }
        public string SourcesFile { get; }

        public void Dispose()
        {
            // The container is disposed before the folder is deleted.
            Container.Dispose();
            Directory.Delete(Root, true);
        }

        /// <summary>
        /// Writes archive "name_timestamp" of purification results.
        /// </summary>
        public string WriteArchive(string folder, string name, DateTime created, IEnumerable<TestResult> results, int totalParts = 1, string version = "2.0")
        {
            // The results become one purification set, so the archive holds a single entity type.
            return WriteArchive(folder, name, created, new[] { TestEntitySet.Purification(results) }, totalParts, version);
        }

        /// <summary>
        /// Writes archive "name_timestamp": the .archive package with its metadata, one .part1
        /// package with an entity file per set and the SQLite index with a table per set.
        /// totalParts is what the metadata claims.
        /// </summary>
        public string WriteArchive(string folder, string name, DateTime created, IEnumerable<TestEntitySet> sets, int totalParts = 1, string version = "2.0")
        {
            // The sets are materialised once because they are walked three times: for metadata,
            // entity files and index tables.
            var setList = sets.ToList();
            // All three files share this base name. For example, "Good" created at 14:30:05 gives
            // "Good_" followed by the date and "T143005".
            var archiveName = name + "_" + created.ToString(TimestampPattern, CultureInfo.InvariantCulture);
            Directory.CreateDirectory(folder);

            var metadata = new StringBuilder();
            metadata.Append("<ArchiveMetadata>");
            // Each archive gets a fresh id. The version is written as given, so a test can pass
            // "1.9".
            metadata.AppendFormat("<ArchiveId>{0}</ArchiveId><ArchiveName>{1}</ArchiveName><ArchiveVersion>{2}</ArchiveVersion>", Guid.NewGuid(), archiveName, version);
            // Creation, start and cut-off dates are all set to the same timestamp.
            metadata.AppendFormat("<CreationDate>{0}</CreationDate><StartDate>{0}</StartDate><CutOffDate>{0}</CutOffDate>", created.ToString(TimestampPattern, CultureInfo.InvariantCulture));
            // The index file name is derived from the archive name, matching the .index written
            // below. TotalParts echoes totalParts even though only .part1 is written, so a value
            // above 1 makes metadata and files disagree.
            metadata.AppendFormat("<Culture>en-US</Culture><IndexFileName>{0}.index</IndexFileName><MaximumFileSize>100</MaximumFileSize><TotalParts>{1}</TotalParts>", archiveName, totalParts);
            metadata.Append("<InstrumentInformation><Name>MP24</Name><SerialNumber>SN-1</SerialNumber><Manufacturer>Maker</Manufacturer><Version>1.0</Version></InstrumentInformation>");
            metadata.Append("<EntitiesInformation>");
            foreach (var set in setList)
            {
                // EntityCount is the number of entries in the set. The table name equals the
                // entity type, matching the CREATE TABLE below.
                metadata.AppendFormat("<EntityInformation><EntityType>{0}</EntityType><EntityVersion>1.0</EntityVersion><EntityCount>{1}</EntityCount>", set.EntityType, set.Entities.Count);
                metadata.AppendFormat("<TableName>{0}</TableName><SchemaPath>{0}.xsd</SchemaPath><Indexes>", set.EntityType);
                // Each column from the data processor is declared as a Text index.
                foreach (var column in IndexColumns(set))
                {
                    metadata.AppendFormat("<Index Name=\"{0}\" DataType=\"Text\" />", column);
                }

                metadata.Append("</Indexes></EntityInformation>");
            }

            metadata.Append("</EntitiesInformation></ArchiveMetadata>");

            var archivePath = Path.Combine(folder, archiveName + ".archive");
            // The metadata package holds a single part, ArchiveMetadata.xml.
            WritePackage(archivePath, new Dictionary<string, string> { { "ArchiveMetadata.xml", metadata.ToString() } });

            var files = new Dictionary<string, string>();
            foreach (var set in setList)
            {
                var entities = new StringBuilder();
                entities.AppendFormat("<{0}>", set.RootElement);
                for (var i = 0; i < set.Entities.Count; i++)
                {
                    // LookupId is the entity's 1-based position in the set. The index row below
                    // stores the same number, so a row finds its element.
                    entities.AppendFormat(CultureInfo.InvariantCulture, "<{0} LookupId=\"{1}\">{2}</{0}>", set.ElementName, i + 1, set.Entities[i].Item2);
                }

                entities.AppendFormat("</{0}>", set.RootElement);
                // Two sets with the same entity type would share a file name, and Dictionary.Add
                // would throw.
                files.Add(set.FileName, entities.ToString());
            }

            WritePackage(Path.Combine(folder, archiveName + ".part1"), files);

            // SQLite creates the index file when the connection opens.
            using (var connection = new SQLiteConnection("Data Source=" + Path.Combine(folder, archiveName + ".index")))
            {
                connection.Open();
                foreach (var set in setList)
                {
                    var columns = IndexColumns(set);
                    // The index table holds every column the data processor's overview shows.
                    Execute(connection, "CREATE TABLE \"" + set.EntityType + "\" (FileName TEXT, PartNumber INTEGER, LookUpId TEXT, CreationDate TEXT, " + string.Join(", ", columns.Select(c => "\"" + c + "\" TEXT")) + ")");
                    // One transaction per set commits all its rows together.
                    using (var transaction = connection.BeginTransaction())
                    {
                        for (var i = 0; i < set.Entities.Count; i++)
                        {
                            // Only the dictionary's keys are inserted. Index columns missing from
                            // an entity's dictionary stay NULL in its row.
                            var index = set.Entities[i].Item3;
                            var parameters = new List<SQLiteParameter>
                            {
                                new SQLiteParameter("@file", set.FileName),
                                new SQLiteParameter("@id", (i + 1).ToString(CultureInfo.InvariantCulture)),
                                new SQLiteParameter("@created", set.Entities[i].Item1.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture)),
                            };
                            // Values are numbered @v0, @v1 and so on in the dictionary's order.
                            // The SQL below walks the same dictionary, so names and values line
                            // up.
                            parameters.AddRange(index.Select((pair, n) => new SQLiteParameter("@v" + n, pair.Value)));
                            // PartNumber is 1 for every row, since all entities go into .part1.
                            Execute(
                                connection,
                                "INSERT INTO \"" + set.EntityType + "\" (FileName, PartNumber, LookUpId, CreationDate" + string.Concat(index.Keys.Select(k => ", \"" + k + "\"")) + ") VALUES (@file, 1, @id, @created" + string.Concat(index.Keys.Select((k, n) => ", @v" + n)) + ")",
                                parameters.ToArray());
                        }

                        transaction.Commit();
                    }
                }
            }

            // The .archive path is what loaders and searchers take as the archive's path.
            return archivePath;
        }

        private IList<string> IndexColumns(TestEntitySet set)
        {
            var characteristics = Container.Resolve<IDataProcessorRegistry>().GetDataProcessor(set.ProcessorName).GetCharacteristics();
            // Union merges the shown columns with the filter columns, and Distinct removes
            // duplicate names. For example, "Sample ID" in both lists gives one column.
            return characteristics.ColumnInformation.Union(characteristics.ColumnFilter).Select(c => c.IndexName).Distinct().ToList();
        }

        private void WritePackage(string path, IDictionary<string, string> parts)
        {
            using (var manager = Container.Resolve<IPackageManager>())
            {
                manager.OpenPackage(path, FileAccess.Write);
                foreach (var part in parts)
                {
                    // Each part is written as UTF-8 without a BOM. Disposing the writer closes the
                    // part's stream before the next part is created.
                    using (var writer = new StreamWriter(manager.CreatePackagePart(part.Key, "text/xml"), new UTF8Encoding(false)))
                    {
                        writer.Write(part.Value);
                    }
                }

                // The package is closed explicitly before the manager is disposed.
                manager.ClosePackage();
            }
        }

        private static void Execute(SQLiteConnection connection, string sql, params SQLiteParameter[] parameters)
        {
            using (var command = connection.CreateCommand())
            {
                command.CommandText = sql;
                // The parameter array is empty for CREATE TABLE, so adding it changes nothing
                // there.
                command.Parameters.AddRange(parameters);
                command.ExecuteNonQuery();
            }
        }
    }
}
