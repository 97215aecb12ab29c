/*
 * Tests for reading sample lists in three ways: delimited text parsed against the presenter's
 * sample types and detection format, list files in two other formats read by well position, and a
 * block of sample names copied as plate-shaped text and pasted at a chosen well. The two editor
 * tests run inside TestShell, which opens a new experiment to get a presenter and its default
 * samples. The file test needs no shell. It writes its inputs into a temporary folder made per
 * instance and deleted by Dispose.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using Telvimex.LC120.SampleEditor.Model;
using Telvimex.LC120.SampleEditor.Services;
using Telvimex.LC120.SampleEditor.Utilities;
using Xunit;

namespace Telvimex.LC120.SampleEditor.Tests
{
    public class SampleListFormatTests : IDisposable
    {
        /// <summary>
        /// xUnit builds one instance per test, so each test gets its own folder, and the fresh GUID
        /// keeps concurrent runs apart.
        /// </summary>
        private readonly string folder = Path.Combine(Path.GetTempPath(), "lc120-formats-" + Guid.NewGuid().ToString("N"));

        public SampleListFormatTests()
        {
            Directory.CreateDirectory(this.folder);
        }

        public void Dispose()
        {
            // The recursive delete also removes every file the test wrote into the folder.
            Directory.Delete(this.folder, true);
        }

        [Fact]
        public void CsvListIsReadWithEitherDelimiterAndItsBadRowsAreReported()
        {
            TestShell.Run(shell =>
            {
                SampleViewPresenter presenter = shell.NewExperiment().MyPresenter;
                // The culture is fixed on the shell's thread, where the parser runs. Under en-US,
                // "1.5e3" reads as 1500 and "1,5" is reported as a bad concentration.
                Thread.CurrentThread.CurrentCulture = CultureInfo.GetCultureInfo("en-US");
                // The header is separated by semicolons. B3 is a full standard row, Z99 lies
                // outside the 12-by-8 plate, B4 uses the ROX dye, and B5 has a lowercase dye, an
                // unlisted type and a comma number.
                string csv = "Position;Dye;Sample Name;Sample Type;Gene Name;Concentration\r\n"
                    + "B3;FAM;Std 1;Standard;;1.5e3\r\n"
                    + "Z99;FAM;Lost;Unknown;X;\r\n"
                    + "B4;ROX;Other dye;Unknown;X;\r\n"
                    + "B5;fam;Patient;NTC type;GAPDH;1,5\r\n";
                var messages = new List<string>();

                // The Size is columns by rows of the plate. "Default gene" fills in an empty gene
                // name, and messages collects one entry per rejected value.
                ISampleRow[] rows = DelimitedTextSamplesParser.ParseCsvText(csv, new string[0], presenter.SampleTypes, presenter.DetectionFormat, new Size(12, 8), "Default gene", ref messages).ToArray();

                // Z99 and the ROX row are dropped. B5 survives, so the dye match ignores case.
                Assert.Equal(new[] { "B3", "B5" }, rows.Select(r => r.Position).ToArray());
                Assert.Equal(1, rows[0].Type);
                // B3's gene cell is empty, so the default passed to the parser is used.
                Assert.Equal("Default gene", rows[0].GeneName);
                // The exponent form 1.5e3 gives 1500.
                Assert.Equal(1500, rows[0].GeneConcentration);
                // Unknown types and numbers keep the row with the value left out.
                Assert.Equal(-1, rows[1].Type);
                Assert.Null(rows[1].GeneConcentration);
                // Each message names both the column and the offending value, whether the row was
                // dropped or only the value was.
                Assert.Contains(messages, m => m.Contains("Position") && m.Contains("Z99"));
                Assert.Contains(messages, m => m.Contains("Dye") && m.Contains("ROX"));
                Assert.Contains(messages, m => m.Contains("Sample Type") && m.Contains("NTC type"));
                Assert.Contains(messages, m => m.Contains("Concentration") && m.Contains("1,5"));
            });
        }

        [Fact]
        public void SampleListFilesOfOtherProgramsAreReadByPosition()
        {
            string text = Path.Combine(this.folder, "prep.txt");
            // The tab file has an extra Notes column, a blank line, a row whose position "nowhere"
            // is not a well, and zero-padded positions.
            File.WriteAllText(text, "Notes\tPosition\tSample Name\r\nfrozen\tA01\tDonor 1\r\n\r\n\tnowhere\tDonor 2\r\n\tH12\tDonor 3\r\n");
            string xml = Path.Combine(this.folder, "prep.xml");
            // In the XML form, the position is an attribute and the other values are child
            // elements.
            File.WriteAllText(xml, "<Plate><Sample Position=\"B02\"><SampleName>Donor 4</SampleName><PreparationNotes>spun</PreparationNotes></Sample></Plate>");
            string targets = Path.Combine(this.folder, "targets.txt");
            // The target file has no header: each line is a position and a target name, and C4's
            // target is empty.
            File.WriteAllText(targets, "C3\tHPRT1\r\nC4\t\r\n");

            SampleInfo[] fromText = SampleListFilesParser.ParseMagnaPureSampleFile(text).ToArray();
            SampleInfo fromXml = SampleListFilesParser.ParseMagnaPureSampleFile(xml).Single();
            SampleInfo[] fromTargets = SampleListFilesParser.ReadRealTimeReadySampleListFile(targets).ToArray();

            // "A01" is normalised to "A1". The blank line and the "nowhere" row give no entry.
            Assert.Equal(new[] { "A1", "H12" }, fromText.Select(s => s.Position).ToArray());
            Assert.Equal("Donor 1", fromText[0].SampleName);
            Assert.Equal("frozen", fromText[0].SampleNote);
            Assert.Equal("B2", fromXml.Position);
            Assert.Equal("Donor 4", fromXml.SampleName);
            Assert.Equal("spun", fromXml.SamplePreparationNotes);
            // An empty target cell is kept as an empty string, not dropped.
            Assert.Equal(new[] { "HPRT1", string.Empty }, fromTargets.Select(s => s.TargetName).ToArray());
        }

        [Fact]
        public void SampleNamesCopiedFromThePlatePasteAtTheSelectedWell()
        {
            TestShell.Run(shell =>
            {
                SampleViewPresenter presenter = shell.NewExperiment().MyPresenter;
                ISample[] samples = presenter.Samples.Cast<ISample>().ToArray();
                // The block is A1, A2 and B2 (rows and columns 0 to 1, without B1). The default
                // names count row by row over 12 columns, so B2 is Sample 14.
                ISample[] block = samples.Where(s => s.RowIndex < 2 && s.ColumnIndex < 2 && !(s.RowIndex == 1 && s.ColumnIndex == 0)).ToArray();

                // The copy spans the block's rows and columns. It puts a tab between cells and
                // CRLF after each row, and leaves the missing B1 as an empty cell.
                string copied = PlateFormatSamplesHandler.GetPlateFormatString(block, new Size(12, 8));
                // Row 6 and column 11 are zero-based, so the top-left cell lands on G12. The
                // second column and the second row's Sample 14 would fall in column 13, off the
                // plate.
                PlateFormatSamplesHandler.ParsePlateFormatString(samples, new Size(12, 8), copied, 6, 11);

                Assert.Equal("Sample 1\tSample 2\r\n\tSample 14\r\n", copied);
                Assert.Equal("Sample 1", samples.Single(s => s.Position == "G12").Name);
                // The empty cell leaves H12 as it was; the cells right of the plate are dropped.
                Assert.Equal("Sample 96", samples.Single(s => s.Position == "H12").Name);
                // G11 (6 × 12 + 11 = 83) keeps its name, which shows the paste never shifts left
                // to fit.
                Assert.Equal("Sample 83", samples.Single(s => s.Position == "G11").Name);
            });
        }
    }
}
