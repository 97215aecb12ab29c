/*
 * Drives the "Purification" data processor over result archives that the fixture writes and the
 * loader registers. The first test follows the overview across two archives through a field
 * filter, a drill-down from an overview row to the full Result entity, and PDF export. The second
 * generates twelve thousand results to show that the overview returns a single page of rows while
 * counting every match. The third needs no archives and checks how the filter row view model takes
 * a typed value and keeps a saved operator.
 */
using System;
using System.Collections.ObjectModel;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using Microsoft.Practices.Unity;
using Telvimex.LabCore.ArchiveViewer.Contracts;
using Telvimex.LabCore.ArchiveViewer.Contracts.DataProcessor;
using Telvimex.LabCore.ArchiveViewer.Contracts.Filter;
using Telvimex.LabCore.ArchiveViewer.Contracts.Reporting;
using Telvimex.LabCore.ArchiveViewer.DataProcessor.Configuration;
using Telvimex.LabCore.ArchiveViewer.DataProcessor.EntityProvider;
using Telvimex.LabCore.ArchiveViewer.DataProcessor.Mapper;
using Telvimex.LabCore.Filter;
using Telvimex.LabCore.UI.Controls.ViewModels;
using Xunit;

namespace Telvimex.LabCore.ArchiveViewer.Tests
{
    /// <summary>
    /// A data processor's overview of the loaded archives, filtered, with drill-down to an
    /// entity's details, and the overview and detail reports exported to files.
    /// </summary>
    public sealed class OverviewTests : IDisposable
    {
        private readonly ArchiveViewerFixture fixture = new ArchiveViewerFixture();

        public void Dispose()
        {
            fixture.Dispose();
        }

        [Fact]
        public void OverviewIsFilteredDrilledDownAndExported()
        {
            // The second archive goes into subfolder "b", so three results end up spread over two
            // archives in different folders.
            var paths = new[]
            {
                fixture.WriteArchive(fixture.Storage, "First", new DateTime(2024, 1, 31), new[] { new TestResult("S-1", "Done", new DateTime(2024, 1, 10)), new TestResult("S-2", "Failed", new DateTime(2024, 1, 20)) }),
                fixture.WriteArchive(Path.Combine(fixture.Storage, "b"), "Second", new DateTime(2024, 3, 31), new[] { new TestResult("S-3", "Done", new DateTime(2024, 3, 5)) }),
            };
            var loader = fixture.Container.Resolve<IArchiveLoader>();
            loader.UpdateArchives(fixture.Container.Resolve<IArchiveFileSearcher>().GetArchivePackagesFromPaths(paths));
            var processor = fixture.Container.Resolve<IDataProcessorRegistry>().GetDataProcessor("Purification");

            var all = processor.GetEntityIndexes(loader.GetLoadedArchives(), new ArchiveViewerFilter(new FilterCriteria()));
            // NumberOfEntities counts across both loaded archives.
            Assert.Equal(3, all.NumberOfEntities);
            // Rows are ordered newest first across archives, so S-3, the only result in the later
            // archive, comes first.
            Assert.Equal(new[] { "S-3", "S-2", "S-1" }, all.Entities.Rows.Cast<DataRow>().Select(r => (string)r["Sample-ID"]).ToArray());

            // The field uses "Sample state" as both its name and its display column, and compares
            // against the state each TestResult was given.
            var state = new FieldMetadata(new FieldDescription(typeof(object), typeof(string), "Sample state", "Sample state"));
            var failed = new FilterCriteria(new BinaryOperation(state, "Failed", new EqualOperator()));
            var filtered = processor.GetEntityIndexes(loader.GetLoadedArchives(), new ArchiveViewerFilter(failed));
            // Single checks that S-2 is the only failed result.
            var row = filtered.Entities.Rows.Cast<DataRow>().Single();
            Assert.Equal("S-2", row["Sample-ID"]);

            // Drill-down: the row's index leads to the entity in the archive part.
            var package = loader.GetLoadedArchives().Single(p => p.Metadata.ArchiveName == (string)row["Archive"]);
            // The index is rebuilt from the row's Filename, Part Number and Lookup ID columns, and
            // Part Number is parsed with the invariant culture so the machine's culture cannot
            // change it.
            var index = new ArchiveIndex(package, row["Filename"].ToString(), int.Parse(row["Part Number"].ToString(), CultureInfo.InvariantCulture), row["Lookup ID"].ToString(), DateTime.Now);
            var result = fixture.Container.Resolve<IArchiveEntityProvider<Result>>().GetEntity(index);
            Assert.Equal("S-2", result.SampleId);
            // The entity's single general item holds the state that the overview showed and the
            // filter matched.
            Assert.Equal("Failed", result.GeneralItems.Single().Value);

            // Only the filtered rows are exported, without detail reports, and the filter's text
            // lines become the report's filter line.
            processor.ExportEntities(filtered.Entities, fixture.Reports, false, failed.GetFilterOperationsTextList());
            var overview = Directory.GetFiles(fixture.Reports, "Purification_Overview_*.pdf").Single();
            Assert.StartsWith("%PDF", File.ReadAllText(overview));
            // The filter line names the field.
            Assert.Contains("Filtered by: Sample state ", File.ReadAllText(overview));
            // The file is deleted so that the following export's overview can be checked with
            // Single.
            File.Delete(overview);

            // ExportAllEntities takes every loaded entity whatever the earlier filter was, and
            // passing true adds detail reports.
            processor.ExportAllEntities(loader.GetLoadedArchives(), fixture.Reports, true, ReportPageOrientation.Landscape);
            Assert.Single(Directory.GetFiles(fixture.Reports, "Purification_Overview_*.pdf"));
            var details = Directory.GetFiles(fixture.Reports, "Purification_Details_*_part*.pdf");
            // Each detail report has a "_part" suffix, and there is one report for each of the
            // three results.
            Assert.Equal(3, details.Length);
            // One detail report per result, with its consumables and flags.
            Assert.Single(details, f => File.ReadAllText(f).Contains("C-S-2") && File.ReadAllText(f).Contains("Flag of S-2"));
        }

        /// <summary>
        /// The overview shows one page of the matches (each archive's index read up to the page
        /// size, the merged rows cut back to it) and counts all of them.
        /// </summary>
        [Fact]
        public void OverviewShowsOnePageAndCountsAllMatches()
        {
            // Results are one minute apart and every third one fails, so this archive holds 2000
            // failed results out of 6000.
            var first = Enumerable.Range(1, 6000).Select(i => new TestResult("A-" + i, i % 3 == 0 ? "Failed" : "Done", new DateTime(2024, 1, 1).AddMinutes(i)));
            // The second archive's 6000 results are all "Done" and dated after the first
            // archive's, so they are the newest.
            var second = Enumerable.Range(1, 6000).Select(i => new TestResult("B-" + i, "Done", new DateTime(2024, 2, 1).AddMinutes(i)));
            var loader = fixture.Container.Resolve<IArchiveLoader>();
            loader.UpdateArchives(fixture.Container.Resolve<IArchiveFileSearcher>().GetArchivePackagesFromPaths(new[]
            {
                fixture.WriteArchive(fixture.Storage, "First", new DateTime(2024, 1, 31), first),
                fixture.WriteArchive(Path.Combine(fixture.Storage, "b"), "Second", new DateTime(2024, 2, 29), second),
            }));
            var processor = fixture.Container.Resolve<IDataProcessorRegistry>().GetDataProcessor("Purification");
            // The page size is taken from the default constant rather than written out as a
            // number.
            Assert.Equal(DataProcessorCharacteristics.DefaultPageSize, processor.GetCharacteristics().ViewPageSize);

            var all = processor.GetEntityIndexes(loader.GetLoadedArchives(), new ArchiveViewerFilter(new FilterCriteria()));
            // The count covers all 12000 results, although only one page of rows is returned.
            Assert.Equal(12000, all.NumberOfEntities);
            Assert.Equal(DataProcessorCharacteristics.DefaultPageSize, all.Entities.Rows.Count);
            // The page holds the newest entities of all that match.
            Assert.Equal("B-6000", all.Entities.Rows[0]["Sample-ID"]);

            var state = new FieldMetadata(new FieldDescription(typeof(object), typeof(string), "Sample state", "Sample state"));
            var failed = processor.GetEntityIndexes(loader.GetLoadedArchives(), new ArchiveViewerFilter(new FilterCriteria(new BinaryOperation(state, "Failed", new EqualOperator()))));
            Assert.Equal(2000, failed.NumberOfEntities);
            // All 2000 failed matches come back as rows, so this holds only while the page size is
            // at least 2000.
            Assert.Equal(2000, failed.Entities.Rows.Count);
        }

        /// <summary>
        /// A filter row: text typed after a default was picked is the value, and a long field is
        /// compared like an int field (its saved operator is kept).
        /// </summary>
        [Fact]
        public void FilterRowTakesWhatTheUserEnters()
        {
            // Only the state field offers a picklist of default values; it has a single default,
            // "Done".
            var state = new FieldMetadata(new FieldDescription(typeof(object), typeof(string), "Sample state", "Sample state")) { DefaultValues = new DefaultValueCollection { new DefaultValue("Done", "Done") } };
            var count = new FieldMetadata(new FieldDescription(typeof(object), typeof(long), "Count", "Count"));
            var fields = new ObservableCollection<FieldMetadata> { state, count };

            var row = new TelvimexFilterItemViewModel(fields, state, new EqualOperator(), null, true);
            row.SelectedDisplayText = "Done";
            // Typing other text after picking the default has to replace the value, not leave the
            // default in place.
            row.SelectedDisplayText = "Failed";
            Assert.Equal("Failed", row.Value);

            // The row is built for a long field with GreaterOperator and the value 5L, and it
            // keeps that operator as its selection.
            Assert.IsType<GreaterOperator>(new TelvimexFilterItemViewModel(fields, count, new GreaterOperator(), 5L, true).SelectedOperator);
        }
    }
}
