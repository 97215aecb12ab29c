using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml;
using Telvimex.DP.CalcPack.Common.Keywords;
using Telvimex.DP.CalcPack.Tools.Data;
using Telvimex.DP.CalcPack.Tools.InstrumentDataAnalyzer;
using Telvimex.LC120.Core;
using Telvimex.LC120.Infrastructure.Interface.Services;

namespace Telvimex.LC120.Infrastructure.Library.Services
{
    /// <summary>
    /// Hands amplification curves to the algorithm package (the instrument data analyzer): one
    /// raw-data curve per well and channel, tagged as the raw-data reader tags the curves of an
    /// instrument file (well number, filter, position name, analysis mode) and with the test the
    /// algorithm definition is made for. The analyzer checks the definition's signature, picks the
    /// algorithm and its settings by the definition's conditions and returns one processed curve
    /// per curve it analysed: its values become the result's processed curve, its named results
    /// (e.g. "26 CT1", "11 Intermediate Call", "24 ERI") the result dictionary.
    /// </summary>
    public class CalculationPackageService : ICalculationPackageService
    {
        /// <summary>The analysis mode of amplification curves.</summary>
        internal const string QuantificationMode = "Quantification";

        /// <summary>
        /// Runs the algorithm package over the curves.
        /// </summary>
        /// <exception cref="Telvimex.DP.CalcPack.AdfConfiguration.Exception.AlgorithmDefinitionHashMismatchException">
        /// The definition carries no valid signature.</exception>
        public IEnumerable<GraphResult> Calculate(IEnumerable<GraphInput> pcrFluorescenceValues, XmlNode adfDefinition, string algorithmLibraryPath)
        {
            if (pcrFluorescenceValues == null)
            {
                throw new ArgumentNullException("pcrFluorescenceValues");
            }
            if (adfDefinition == null)
            {
                throw new ArgumentNullException("adfDefinition");
            }

            DataAnalyzer analyzer = CreateAnalyzer(adfDefinition, algorithmLibraryPath);

            RdfInputSet rawData = new RdfInputSet();
            Dictionary<OriginalCurve, GraphInput> inputs = new Dictionary<OriginalCurve, GraphInput>();
            Dictionary<string, int> wells = new Dictionary<string, int>();
            foreach (GraphInput input in pcrFluorescenceValues)
            {
                // The analyzer tells the wells apart by number: one number per position.
                int well;
                if (!wells.TryGetValue(input.PositionId ?? string.Empty, out well))
                {
                    well = wells.Count + 1;
                    wells.Add(input.PositionId ?? string.Empty, well);
                }
                DoublePoint[] points = input.Fluoerscences.ToArray();
                OriginalCurve curve = AddCurve(rawData, adfDefinition, well, input.PositionId, input.ChannelId, points.Select(p => p.X), points.Select(p => p.Y));
                inputs.Add(curve, input);
            }
            if (inputs.Count == 0)
            {
                return new GraphResult[0];
            }

            analyzer.SetRawData(rawData);
            List<GraphResult> results = new List<GraphResult>();
            foreach (OutputSet<ProcessedCurve> outputSet in analyzer.Calculate())
            {
                foreach (ProcessedCurve processedCurve in (IEnumerable<ProcessedCurve>)outputSet)
                {
                    GraphInput input;
                    if (!inputs.TryGetValue(processedCurve.Original, out input))
                    {
                        continue;
                    }
                    results.Add(new GraphResult
                    {
                        ChannelId = input.ChannelId,
                        PositionId = input.PositionId,
                        AlgorithmName = processedCurve.GeneratingAlgorithm.Name,
                        Result = processedCurve.Parameters.Parameters.GroupBy(p => p.Name).ToDictionary(g => g.Key, g => g.First().Value),
                        ProcessedCurve = Points(processedCurve),
                        AdditionalProcessedCurves = processedCurve.Original.AdditionalProcessedCurves
                            .Select(c => new Interface.Services.AdditionalProcessedCurve { Name = c.AlgorithmProcessStep, ProcessedCurve = Points(c) })
                            .ToArray(),
                    });
                }
            }
            return results;
        }

        /// <summary>
        /// An analyzer that loads the algorithms from the library path and runs the definition,
        /// once its signature is found valid.
        /// </summary>
        internal static DataAnalyzer CreateAnalyzer(XmlNode adfDefinition, string algorithmLibraryPath)
        {
            DataAnalyzer analyzer = new DataAnalyzer();
            analyzer.Initialize(algorithmLibraryPath, null, false);
            analyzer.SetAdfDefinition(adfDefinition);
            return analyzer;
        }

        /// <summary>
        /// Adds a raw-data curve tagged with its well number and name, its filter (the channel),
        /// the quantification analysis mode and the value the definition selects its test by.
        /// </summary>
        internal static OriginalCurve AddCurve(RdfInputSet rawData, XmlNode adfDefinition, int well, string position, int channel, IEnumerable<double> x, IEnumerable<double> y)
        {
            RdfOriginalCurve curve = new RdfOriginalCurve(x.ToArray(), y.ToArray(), rawData);
            curve.Parameters.Add(new Parameter(CurveTemplate("Pos", typeof(int)), well));
            curve.Parameters.Add(new Parameter(CurveTemplate("Filter", typeof(int)), channel));
            curve.Parameters.Add(new Parameter(CurveTemplate(Constant.AmplificationPosition, typeof(string)), position));
            curve.Parameters.Add(new Parameter(CurveTemplate(Constant.AnalysisMode, typeof(string)), QuantificationMode));
            XmlElement session = adfDefinition as XmlElement ?? (adfDefinition as XmlDocument ?? adfDefinition.OwnerDocument).DocumentElement;
            string testParameter = session.GetAttribute("parameterType");
            curve.Parameters.Add(new Parameter(
                CurveTemplate(testParameter.Length > 0 ? testParameter : Constant.TestName, typeof(string)),
                session.GetAttribute("parameterValue")));
            return curve;
        }

        private static ParameterTemplate CurveTemplate(string name, Type type)
        {
            return new ParameterTemplate(new[] { Constant.Curve, name }, type);
        }

        private static DoublePoint[] Points(Curve curve)
        {
            return curve.XValues.Zip(curve.YValues, (x, y) => new DoublePoint { X = x, Y = y }).ToArray();
        }
    }
}
