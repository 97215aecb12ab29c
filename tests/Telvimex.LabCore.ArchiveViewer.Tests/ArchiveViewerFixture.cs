using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using Microsoft.Practices.Unity;
using Telvimex.LabCore.ArchiveViewer.Configuration;
using Telvimex.LabCore.ArchiveViewer.Contracts.Configuration;
using Telvimex.LabCore.ArchiveViewer.DataProcessor.Configuration;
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
    /// A container set up like the archive viewer's (configuration, tracing, security, file system,
    /// package manager, then the archive viewer, data processor and purification modules), a
    /// storage location listed in the archive sources file, and archives written into it with the
    /// LabCore package manager from data the test gives.
    /// </summary>
    public sealed class ArchiveViewerFixture : IDisposable
    {
        public const string TimestampPattern = "yyyyMMddTHHmmss";

        public ArchiveViewerFixture()
        {
            Root = Path.Combine(Path.GetTempPath(), "archive-viewer-" + Guid.NewGuid().ToString("N"));
            Storage = Path.Combine(Root, "storage");
            Reports = Path.Combine(Root, "reports");
            Directory.CreateDirectory(Storage);
            Directory.CreateDirectory(Reports);
            SourcesFile = Path.Combine(Root, "sources.txt");
            File.WriteAllText(SourcesFile, Storage + Environment.NewLine);

            var section = new ArchiveViewerSection();
            var xml = string.Format(CultureInfo.InvariantCulture, "<telvimex.labcore.archiveViewer><archiveSources sourceFile=\"{0}\" /><reports outputPath=\"{1}\" /></telvimex.labcore.archiveViewer>", SourcesFile, Reports);
            using (var reader = XmlReader.Create(new StringReader(xml)))
            {
                section.Deserialize(reader);
            }

            var source = new StaticConfigurationSource();
            source.Add(section);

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
            new PurificationModule(Container).Configure();
        }

        public IUnityContainer Container { get; }
        public string Root { get; }
        public string Storage { get; }
        public string Reports { get; }
        public string SourcesFile { get; }

        public void Dispose()
        {
            Container.Dispose();
            Directory.Delete(Root, true);
        }

        /// <summary>
        /// Writes archive "name_timestamp": the .archive package with its metadata, one .part1
        /// package with the results and the SQLite index. totalParts is what the metadata claims.
        /// </summary>
        public string WriteArchive(string folder, string name, DateTime created, IEnumerable<TestResult> results, int totalParts = 1, string version = "2.0")
        {
            var list = results.ToList();
            var archiveName = name + "_" + created.ToString(TimestampPattern, CultureInfo.InvariantCulture);
            Directory.CreateDirectory(folder);

            var metadata = new StringBuilder();
            metadata.Append("<ArchiveMetadata>");
            metadata.AppendFormat("<ArchiveId>{0}</ArchiveId><ArchiveName>{1}</ArchiveName><ArchiveVersion>{2}</ArchiveVersion>", Guid.NewGuid(), archiveName, version);
            metadata.AppendFormat("<CreationDate>{0}</CreationDate><StartDate>{0}</StartDate><CutOffDate>{0}</CutOffDate>", created.ToString(TimestampPattern, CultureInfo.InvariantCulture));
            metadata.AppendFormat("<Culture>en-US</Culture><IndexFileName>{0}.index</IndexFileName><MaximumFileSize>100</MaximumFileSize><TotalParts>{1}</TotalParts>", archiveName, totalParts);
            metadata.Append("<InstrumentInformation><Name>MP24</Name><SerialNumber>SN-1</SerialNumber><Manufacturer>Maker</Manufacturer><Version>1.0</Version></InstrumentInformation>");
            metadata.AppendFormat("<EntitiesInformation><EntityInformation><EntityType>PurificationResult</EntityType><EntityVersion>1.0</EntityVersion><EntityCount>{0}</EntityCount>", list.Count);
            metadata.Append("<TableName>PurificationResult</TableName><SchemaPath>PurificationResult.xsd</SchemaPath>");
            metadata.Append("<Indexes><Index Name=\"Sample ID\" DataType=\"Text\" /><Index Name=\"Sample state\" DataType=\"Text\" /></Indexes>");
            metadata.Append("</EntityInformation></EntitiesInformation></ArchiveMetadata>");

            var archivePath = Path.Combine(folder, archiveName + ".archive");
            WritePackage(archivePath, "ArchiveMetadata.xml", metadata.ToString());

            var entities = new StringBuilder("<Results>");
            for (var i = 0; i < list.Count; i++)
            {
                entities.AppendFormat(
                    CultureInfo.InvariantCulture,
                    "<Result LookupId=\"{0}\"><SampleId>{1}</SampleId><RunStart>{2:s}</RunStart><RunEnd>{2:s}</RunEnd>" +
                    "<GeneralItems><GeneralItem Name=\"Sample state\" Value=\"{3}\" /></GeneralItems>" +
                    "<Consumables><Consumable Type=\"Cartridge\" SerialNumber=\"C-{0}\" LotNumber=\"L-1\" ExpirationDate=\"2030-01-01T00:00:00\" /></Consumables>" +
                    "<Flags><Flag Flag=\"F1\" Description=\"Flag of {1}\" Severity=\"Warning\" /></Flags></Result>",
                    i + 1, list[i].SampleId, list[i].Created, list[i].State);
            }

            entities.Append("</Results>");
            WritePackage(Path.Combine(folder, archiveName + ".part1"), "Results.xml", entities.ToString());

            using (var connection = new SQLiteConnection("Data Source=" + Path.Combine(folder, archiveName + ".index")))
            {
                connection.Open();
                // The index table holds every column the purification overview shows.
                var columns = new MP24.ArchiveViewer.Purification.DataProcessor().ColumnInformation.Select(c => "\"" + c.IndexName + "\" TEXT");
                Execute(connection, "CREATE TABLE PurificationResult (FileName TEXT, PartNumber INTEGER, LookUpId TEXT, CreationDate TEXT, " + string.Join(", ", columns) + ")");
                for (var i = 0; i < list.Count; i++)
                {
                    Execute(
                        connection,
                        "INSERT INTO PurificationResult (FileName, PartNumber, LookUpId, CreationDate, \"Sample ID\", \"Sample state\") VALUES (@file, 1, @id, @created, @sample, @state)",
                        new SQLiteParameter("@file", "Results.xml"),
                        new SQLiteParameter("@id", (i + 1).ToString(CultureInfo.InvariantCulture)),
                        new SQLiteParameter("@created", list[i].Created.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture)),
                        new SQLiteParameter("@sample", list[i].SampleId),
                        new SQLiteParameter("@state", list[i].State));
                }
            }

            return archivePath;
        }

        private void WritePackage(string path, string partName, string content)
        {
            using (var manager = Container.Resolve<IPackageManager>())
            {
                manager.OpenPackage(path, FileAccess.Write);
                using (var writer = new StreamWriter(manager.CreatePackagePart(partName, "text/xml"), new UTF8Encoding(false)))
                {
                    writer.Write(content);
                }

                manager.ClosePackage();
            }
        }

        private static void Execute(SQLiteConnection connection, string sql, params SQLiteParameter[] parameters)
        {
            using (var command = connection.CreateCommand())
            {
                command.CommandText = sql;
                command.Parameters.AddRange(parameters);
                command.ExecuteNonQuery();
            }
        }
    }
}
