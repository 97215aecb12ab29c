/*
 * Writes three result archives: two under the fixture's storage location, one of them nested two
 * folders deep, and one outside it. The file searcher looks for archives matching a text filter,
 * and the Purification processor's ContainsEntities keeps the found packages that hold matching
 * entities. GetEntityIndexes then lists matching rows from the same packages.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using Microsoft.Practices.Unity;
using Telvimex.LabCore.ArchiveViewer.Contracts;
using Telvimex.LabCore.ArchiveViewer.Contracts.Filter;
using Telvimex.LabCore.ArchiveViewer.DataProcessor.Configuration;
using Telvimex.LabCore.ArchiveViewer.Loading;
using Xunit;

namespace Telvimex.LabCore.ArchiveViewer.Tests
{
    /// <summary>
    /// The quick search finds the archives of the storage locations (newest first) and the
    /// data processors pick those holding entities that match the text and the dates, as the
    /// loader does before it lists them.
    /// </summary>
    public sealed class QuickSearchTests : IDisposable
    {
        private readonly ArchiveViewerFixture fixture = new ArchiveViewerFixture();

        public void Dispose()
        {
            fixture.Dispose();
        }

        [Fact]
        public void StorageLocationsAreSearchedByTextAndDates()
        {
            var january = fixture.WriteArchive(fixture.Storage, "January", new DateTime(2024, 1, 31), new[] { new TestResult("S-1", "Done", new DateTime(2024, 1, 10)), new TestResult("S-2", "Done", new DateTime(2024, 1, 20)) });
            var march = fixture.WriteArchive(Path.Combine(fixture.Storage, "instrument", "2024"), "March", new DateTime(2024, 3, 31), new[] { new TestResult("S-2", "Failed", new DateTime(2024, 3, 5)) });
            // This archive also holds S-2 but lies outside the storage location, so the search
            // must not find it.
            fixture.WriteArchive(Path.Combine(fixture.Root, "elsewhere"), "Other", new DateTime(2024, 2, 1), new[] { new TestResult("S-2", "Done", new DateTime(2024, 2, 1)) });
            var searcher = fixture.Container.Resolve<IArchiveFileSearcher>();
            var processor = fixture.Container.Resolve<IDataProcessorRegistry>().GetDataProcessor("Purification");

            // The quick search looks for the text in the "Sample ID" column.
            var byText = new ArchiveViewerFilter(new SearchFilter { Columns = new[] { "Sample ID" }, SearchText = "S-2" });
            var found = searcher.FindArchiveFiles(new SearchInformation(byText)).ToList();

            // The storage location is only the fixture's Storage folder, not the fixture's Root.
            Assert.Equal(new[] { fixture.Storage }, searcher.GetStorageLocations().ToArray());
            // The newer archive comes first, and the path rebuilt from LocationFolder, the archive
            // name and ".archive" equals the path WriteArchive returned.
            Assert.Equal(new[] { march, january }, found.Select(p => Path.Combine(p.LocationFolder, p.Metadata.ArchiveName + ".archive")).ToArray());
            Assert.All(found, p => Assert.True(processor.ContainsEntities(p, byText)));

            var byTextAndDates = new ArchiveViewerFilter(new SearchFilter { Columns = new[] { "Sample ID" }, SearchText = "S-2", DateFrom = new DateTime(2024, 3, 1), DateTo = new DateTime(2024, 3, 5) });
            // The date range leaves only the archive whose S-2 falls in that range, and names are
            // compared up to the first underscore.
            Assert.Equal(new[] { "March" }, found.Where(p => processor.ContainsEntities(p, byTextAndDates)).Select(p => p.Metadata.ArchiveName.Split('_')[0]).ToArray());

            var byOtherText = new ArchiveViewerFilter(new SearchFilter { Columns = new[] { "Sample ID" }, SearchText = "S-1" });
            // Rows are listed from the packages already found, and only the January archive holds
            // S-1.
            var rows = processor.GetEntityIndexes(found, byOtherText);
            Assert.Equal(1, rows.NumberOfEntities);
            Assert.Equal("January", ((string)rows.Entities.Rows[0]["Archive"]).Split('_')[0]);
        }
    }
}
