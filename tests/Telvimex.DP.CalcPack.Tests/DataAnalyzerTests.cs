/*
 * Drives DataAnalyzer in the order it is set up: Initialize with the Algorithms folder,
 * SetAdfDefinition with the shipped Kinetic.adf, SetAdditionalInformation with the plate mapping,
 * SetRawData built by RawDataXml, then Calculate and GetAllResultsXml. Results are read from each
 * ProcessedCurve by parameter name and matched to wells by their amplification position. Two tests
 * check refusals instead: an ADF whose signature is removed or whose content is changed, and raw
 * data with a non-numeric value.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml;
using Telvimex.DP.CalcPack.AdfConfiguration.Exception;
using Telvimex.DP.CalcPack.Common.PlateLayout;
using Telvimex.DP.CalcPack.Tools.Data;
using Telvimex.DP.CalcPack.Tools.InstrumentDataAnalyzer;
using Telvimex.DP.CalcPack.Tools.InstrumentDataAnalyzer.Exceptions;
using Telvimex.DP.CalcPack.Tools.InstrumentDataAnalyzer.Interface.Constant.Enumerations;
using Xunit;

namespace Telvimex.DP.CalcPack.Tests
{
    public class DataAnalyzerTests
    {
        /// <summary>
        /// Resolved against the test output folder, so Kinetic.adf and the algorithms must be
        /// copied there.
        /// </summary>
        private static readonly string AlgorithmFolder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Algorithms");

        /// <summary>
        /// Each call loads a new document, so a test can alter its copy without affecting the one
        /// another call returns.
        /// </summary>
        private static XmlDocument ShippedAdf()
        {
            var adf = new XmlDocument();
            adf.Load(Path.Combine(AlgorithmFolder, "Kinetic.adf"));
            return adf;
        }

        private static DataAnalyzer NewAnalyzer()
        {
            var analyzer = new DataAnalyzer();
            analyzer.Initialize(AlgorithmFolder, AlgorithmFolder, false);
            return analyzer;
        }

        /// <summary>
        /// Single throws when the name is missing or appears twice, so either case fails the test.
        /// </summary>
        private static object Result(ProcessedCurve curve, string name)
        {
            return curve.Parameters.GetAllFromName(name).Single().Value;
        }

        /// <summary>
        /// Used as the ToDictionary key below, which throws on a duplicate position, so each well
        /// must come back exactly once.
        /// </summary>
        private static string Position(ProcessedCurve curve)
        {
            return Convert.ToString(curve.Original.GetParametersFromName("Amplification Position").Single().Value, CultureInfo.InvariantCulture);
        }

        [Fact]
        public void CalculateGivesEachWellItsKineticResultAndTheXmlReport()
        {
            var analyzer = NewAnalyzer();
            analyzer.SetAdfDefinition(ShippedAdf());
            // The positions 1, 2 and 3 are the same numbers as the first items of the raw-data
            // tuples below.
            analyzer.SetAdditionalInformation(
                H12PlateMapping.CreateSpecimenInfos("Kinetic", new string[0], new string[0], null, null, true, new[] { 1, 2, 3 }, new[] { 0 }),
                InfoType.NonChipInfo);
            // The first two curves differ only in their last argument, 20 against 28, and their
            // expected Ct ranges below differ by the same 8 cycles (14–18 against 22–26); A03
            // holds 40 readings of 120.0, a flat line with no rise.
            analyzer.SetRawData(new XmlNode[]
            {
                RawDataXml.Create(new[]
                {
                    Tuple.Create(1, "A01", RawDataXml.Sigmoid(40, 100, 900, 20)),
                    Tuple.Create(2, "A02", RawDataXml.Sigmoid(40, 100, 900, 28)),
                    Tuple.Create(3, "A03", Enumerable.Repeat(120.0, 40).ToArray())
                }).DocumentElement
            });

            // Calculate returns sets of curves, so each set is cast and flattened into one
            // sequence before keying by position.
            var curves = analyzer.Calculate().SelectMany(set => (IEnumerable<ProcessedCurve>)set).ToDictionary(Position);

            // The threshold Ct lies where the curve starts to rise, before its midpoint.
            Assert.InRange((double)Result(curves["A01"], "26 CT1"), 14.0, 18.0);
            Assert.InRange((double)Result(curves["A02"], "26 CT1"), 22.0, 26.0);
            Assert.Equal("Positive", Result(curves["A01"], "11 Intermediate Call"));
            // The flat well gives NaN rather than a Ct value, together with a Negative call.
            Assert.True(double.IsNaN((double)Result(curves["A03"], "26 CT1")));
            Assert.Equal("Negative", Result(curves["A03"], "11 Intermediate Call"));
            Assert.InRange((double)Result(curves["A01"], "24 ERI"), 5.0, 15.0);

            var report = analyzer.GetAllResultsXml().ToList();
            // The report has one element per well, keyed by well number rather than by the A01
            // style name, in the order the wells were given.
            Assert.Equal(new[] { "1", "2", "3" }, report.Select(w => w.Attributes["position"].Value));
            var ct = report[0].SelectSingleNode("filters/filter/processedCurves/processedCurve/algoResults/algoResult[@name='26 CT1']");
            // Exact equality requires the report to write the Ct with enough digits to parse back
            // to the same double.
            Assert.Equal((double)Result(curves["A01"], "26 CT1"), double.Parse(ct.Attributes["value"].Value, CultureInfo.InvariantCulture));
        }

        [Fact]
        public void EveryRunHandedOverIsCalculated()
        {
            var analyzer = NewAnalyzer();
            analyzer.SetAdfDefinition(ShippedAdf());
            analyzer.SetAdditionalInformation(
                H12PlateMapping.CreateSpecimenInfos("Kinetic", new string[0], new string[0], null, null, true, new[] { 1, 2 }, new[] { 0 }),
                InfoType.NonChipInfo);
            // Each inner array is a separate run; the positions are sorted because the test does
            // not depend on the order of results across runs.
            analyzer.SetRawData(new[]
            {
                new XmlNode[] { RawDataXml.Create(new[] { Tuple.Create(1, "A01", RawDataXml.Sigmoid(40, 100, 900, 20)) }).DocumentElement },
                new XmlNode[] { RawDataXml.Create(new[] { Tuple.Create(2, "A02", RawDataXml.Sigmoid(40, 100, 900, 28)) }).DocumentElement }
            });

            var positions = analyzer.Calculate().SelectMany(set => (IEnumerable<ProcessedCurve>)set).Select(Position).OrderBy(p => p);

            Assert.Equal(new[] { "A01", "A02" }, positions);
        }

        [Fact]
        public void AnAdfWithoutValidSignatureIsRefused()
        {
            var unsigned = ShippedAdf();
            // Removing the XML-DSig element leaves the content unchanged, so this case fails only
            // because the signature is missing.
            var signature = unsigned.GetElementsByTagName("Signature", "http://www.w3.org/2000/09/xmldsig#")[0];
            signature.ParentNode.RemoveChild(signature);
            var altered = ShippedAdf();
            // Keeps the signature but changes one parameter, so the signed hash no longer matches
            // the content.
            altered.SelectSingleNode("//condition/algorithm/parameters/param[@id='6']").InnerText = "2;0.5";

            // Each case uses a new analyzer, so the first refusal cannot affect the second.
            Assert.Throws<AlgorithmDefinitionHashMismatchException>(() => NewAnalyzer().SetAdfDefinition(unsigned));
            Assert.Throws<AlgorithmDefinitionHashMismatchException>(() => NewAnalyzer().SetAdfDefinition(altered));
        }

        [Fact]
        public void RawDataOutsideTheFormatIsRefused()
        {
            var rawData = RawDataXml.Create(new[] { Tuple.Create(1, "A01", RawDataXml.Sigmoid(40, 100, 900, 20)) });
            // Replaces the first reading with non-numeric text; the refusal must come from
            // SetRawData itself, before any calculation.
            rawData.SelectSingleNode("//Measurement/Value").InnerText = "high";
            var analyzer = NewAnalyzer();
            analyzer.SetAdfDefinition(ShippedAdf());

            Assert.Throws<ParseException>(() => analyzer.SetRawData(new XmlNode[] { rawData.DocumentElement }));
        }
    }
}
