using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml;
using Microsoft.Practices.CompositeUI;
using Telvimex.DP.CalcPack.AdfConfiguration.Interfaces;
using Telvimex.DP.CalcPack.Tools.Algorithm.Control;
using Telvimex.DP.CalcPack.Tools.Data;
using Telvimex.DP.CalcPack.Tools.InstrumentDataAnalyzer;
using Telvimex.LC120.Core;
using Telvimex.LC120.Infrastructure.Interface.Constants;
using Telvimex.LC120.Infrastructure.Interface.DomainModel;
using Telvimex.LC120.Infrastructure.Interface.Services;

namespace Telvimex.LC120.Infrastructure.Library.Services
{
    /// <summary>
    /// Calculates the per-well values of an experiment from its raw data. The amplification
    /// curves go through the algorithm package with the algorithm definition installed with the
    /// program (Algorithms/Kinetic.adf beside the program, the algorithms below it); its results
    /// become the graphs' Cq (only where the call is positive), end point fluorescence (the last
    /// value of the processed curve), slope (the maximal relative slope), call, fit parameters
    /// and the processed curve as normalized fluorescence. The melting first derivatives are the
    /// negative derivative -dF/dT of the melting curve of each melting step, smoothed by a gliding
    /// average. The signature of the definition is kept with the run, so that a later definition
    /// asks for recalculation.
    /// </summary>
    public class CalculationService : ICalculationService
    {
        /// <summary>The folder beside the program that holds the algorithms and their definition.</summary>
        public const string AlgorithmFolderName = "Algorithms";

        /// <summary>The algorithm definition file (one for all dyes).</summary>
        public const string AlgorithmDefinitionFileName = "Kinetic.adf";

        private const string SignatureNamespace = "http://www.w3.org/2000/09/xmldsig#";

        /// <summary>Result names of the kinetic algorithm.</summary>
        private const string CallResult = "11 Intermediate Call";
        private const string SlopeResult = "23 MRS";
        private const string CqResult = "26 CT1";
        private const string OptimalModelResult = "41 Optimal Model";
        private static readonly string[] ParameterResults = { "31 p1", "31 p2", "31 p3", "31 p4", "31 p5", "31 p6", "31 p7", "31 p8", "31 p9", "32 p10" };

        /// <summary>The algorithm setting "Ct method; threshold".</summary>
        private const string CtMethodParameter = "6 CT Method";

        /// <summary>The channels (filters) the algorithm tells apart.</summary>
        private const int ChannelCount = 6;

        /// <summary>Points on either side of a melting point taken into its gliding average.</summary>
        private const int MeltingAverageHalfWidth = 2;

        private readonly ICalculationPackageService calculationPackageService;

        public CalculationService([ServiceDependency] ICalculationPackageService calculationPackageService)
        {
            this.calculationPackageService = calculationPackageService;
        }

        private static string AlgorithmLibraryPath
        {
            get { return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, AlgorithmFolderName); }
        }

        /// <summary>The signature value the definition carries (empty for an unsigned one).</summary>
        public string GetAlgorithmDefinitionSignature(params string[] dyeNames)
        {
            return SignatureOf(LoadAlgorithmDefinition(dyeNames));
        }

        /// <summary>
        /// The Ct threshold the definition sets for the amplification curves of each channel
        /// (filter) 1 to 6, found through the definition's conditions as the analyzer finds the
        /// settings of a curve. The definition's signature is checked.
        /// </summary>
        public Dictionary<int, double> GetChannelThresholdDefinition(params string[] dyeName)
        {
            XmlDocument definition = LoadAlgorithmDefinition(dyeName);
            DataAnalyzer analyzer = CalculationPackageService.CreateAnalyzer(definition.DocumentElement, AlgorithmLibraryPath);
            Dictionary<int, double> thresholds = new Dictionary<int, double>();
            for (int channel = 1; channel <= ChannelCount; channel++)
            {
                OriginalCurve probe = CalculationPackageService.AddCurve(new RdfInputSet(), definition.DocumentElement, 1, "1", channel, new double[0], new double[0]);
                string ctMethod = analyzer.ConfigurationHandler.ConditionalSequence
                    .Select(sequence => CtMethod(sequence, probe))
                    .FirstOrDefault(value => value != null);
                string[] values = (ctMethod ?? string.Empty).Split(';');
                double threshold;
                if (values.Length > 1 && double.TryParse(values[1], NumberStyles.Float, CultureInfo.InvariantCulture, out threshold))
                {
                    thresholds.Add(channel, threshold);
                }
            }
            return thresholds;
        }

        /// <summary>
        /// True for an experiment with raw data that was not calculated yet or whose runs were
        /// calculated with another algorithm definition than the present one.
        /// </summary>
        public bool NeedsRecalculation(DomainModelContainer domainModelContainer)
        {
            if (domainModelContainer == null)
            {
                throw new ArgumentNullException("domainModelContainer");
            }
            DimExperiment experiment = domainModelContainer.Experiment;
            if (experiment == null || !experiment.HasRawData)
            {
                return false;
            }
            if (!domainModelContainer.CalculationPerformed)
            {
                return true;
            }
            string signature = this.GetAlgorithmDefinitionSignature(DyeNames(experiment));
            return experiment.DimRun.Any(run => run.CalculationAlgoSignature != signature);
        }

        /// <summary>
        /// Assigns the melting values (and first derivatives) that have no melting step to the
        /// melting steps of the run's profile (the steps acquiring continuously, by number): the
        /// values of a graph in recorded order form one melting curve per temperature ramp, a new
        /// ramp starting where the temperature falls; the n-th ramp belongs to the n-th melting
        /// step (further ramps to the last one).
        /// </summary>
        public void AssignMeltingSteps(DimExperiment experiment)
        {
            if (experiment == null)
            {
                throw new ArgumentNullException("experiment");
            }
            Step[] meltingSteps = MeltingSteps(experiment);
            if (meltingSteps.Length == 0)
            {
                return;
            }
            foreach (FactGraph graph in experiment.DimReaction.SelectMany(r => r.FactGraph))
            {
                AssignRamps(graph.FactMeltingValue.Where(v => !v.StepID.HasValue).ToArray(), v => v.Temperature, (v, step) => v.StepID = step, meltingSteps);
                AssignRamps(graph.FactMeltingFirstDerivativeValue.Where(v => !v.StepID.HasValue).ToArray(), v => v.Temperature, (v, step) => v.StepID = step, meltingSteps);
            }
        }

        /// <summary>
        /// Calculates every graph of the experiment anew. The model is changed only once the
        /// algorithm package has given its results.
        /// </summary>
        /// <exception cref="Telvimex.DP.CalcPack.AdfConfiguration.Exception.AlgorithmDefinitionHashMismatchException">
        /// The installed algorithm definition carries no valid signature.</exception>
        public void PerformCalculations(DomainModelContainer domainModelContainer, bool resolveMeltingSteps)
        {
            if (domainModelContainer == null)
            {
                throw new ArgumentNullException("domainModelContainer");
            }
            DimExperiment experiment = domainModelContainer.Experiment;
            if (experiment == null)
            {
                throw new ArgumentException("The model holds no experiment.", "domainModelContainer");
            }

            XmlDocument definition = LoadAlgorithmDefinition(DyeNames(experiment));
            FactGraph[] graphs = experiment.DimReaction.SelectMany(r => r.FactGraph).ToArray();
            List<GraphInput> inputs = new List<GraphInput>();
            foreach (FactGraph graph in graphs.Where(g => g.FactAmplificationValue.Any(IsMeasured)))
            {
                inputs.Add(new GraphInput
                {
                    ChannelId = Channel(graph),
                    PositionId = Position(graph),
                    Fluoerscences = graph.FactAmplificationValue.Where(IsMeasured).OrderBy(v => v.Cycle)
                        .Select(v => new DoublePoint { X = v.Cycle.Value, Y = v.Fluorescence.Value })
                        .ToArray(),
                });
            }
            Dictionary<Tuple<int, string>, GraphResult> results = new Dictionary<Tuple<int, string>, GraphResult>();
            foreach (GraphResult result in this.calculationPackageService.Calculate(inputs, definition.DocumentElement, AlgorithmLibraryPath))
            {
                results[Tuple.Create(result.ChannelId, result.PositionId)] = result;
            }

            if (resolveMeltingSteps)
            {
                this.AssignMeltingSteps(experiment);
            }
            foreach (FactGraph graph in graphs)
            {
                GraphResult result;
                results.TryGetValue(Tuple.Create(Channel(graph), Position(graph)), out result);
                WriteAmplificationResult(graph, result);
                WriteMeltingFirstDerivative(graph);
            }

            string signature = SignatureOf(definition);
            foreach (DimRun run in experiment.DimRun)
            {
                run.CalculationAlgoSignature = signature;
            }
            domainModelContainer.CalculationPerformed = true;
        }

        private static XmlDocument LoadAlgorithmDefinition(string[] dyeNames)
        {
            // One definition serves all dyes.
            XmlDocument definition = new XmlDocument();
            definition.Load(Path.Combine(AlgorithmLibraryPath, AlgorithmDefinitionFileName));
            return definition;
        }

        private static string SignatureOf(XmlDocument definition)
        {
            XmlNodeList signature = definition.GetElementsByTagName("SignatureValue", SignatureNamespace);
            return signature.Count > 0 ? signature[0].InnerText.Trim() : string.Empty;
        }

        /// <summary>
        /// The "Ct method" setting of the first condition path of the sequence the curve meets,
        /// from the path's algorithm settings or else the sequence's global ones; null if none.
        /// </summary>
        private static string CtMethod(IConditionalSequence sequence, Curve curve)
        {
            foreach (ILevel level in sequence.Levels.OrderBy(l => l.ProcessStep))
            {
                foreach (LinkedList<ConditionNode> path in Executor.CreateConditionOrder(sequence, level))
                {
                    ILibraryConfiguration configuration = path.Last.Value.ConfigLibraryForCurves;
                    if (configuration == null || !path.OrderBy(n => n.StepLevel).All(n => Executor.CheckCurveForCondition(n.Condition, curve)))
                    {
                        continue;
                    }
                    Parameter parameter = configuration.Parameters.GetAllFromName(CtMethodParameter)
                        .Concat(sequence.GlobalParameters.Where(g => g.Id == configuration.Id).SelectMany(g => g.Parameters.GetAllFromName(CtMethodParameter)))
                        .FirstOrDefault();
                    if (parameter != null)
                    {
                        return Convert.ToString(parameter.Value, CultureInfo.InvariantCulture);
                    }
                }
            }
            return null;
        }

        private static string[] DyeNames(DimExperiment experiment)
        {
            return experiment.FactDetectionFormat.Where(f => f.DimCategory != null).Select(f => f.DimCategory.Name).ToArray();
        }

        private static Step[] MeltingSteps(DimExperiment experiment)
        {
            DimRun run = experiment.DimRun.FirstOrDefault();
            if (run == null || run.ThermalProfile == null)
            {
                return new Step[0];
            }
            return run.ThermalProfile.Step
                .Where(s => s.DataAcquisitionFromCategory == AcquisitionMode.Continuous.ToString())
                .OrderBy(s => s.Number)
                .ToArray();
        }

        private static void AssignRamps<T>(T[] values, Func<T, double?> temperature, Action<T, Guid> assign, Step[] meltingSteps)
        {
            int ramp = 0;
            double? last = null;
            foreach (T value in values)
            {
                double? current = temperature(value);
                if (last.HasValue && current.HasValue && current.Value < last.Value)
                {
                    ramp++;
                }
                last = current ?? last;
                assign(value, meltingSteps[Math.Min(ramp, meltingSteps.Length - 1)].ID);
            }
        }

        private static bool IsMeasured(FactAmplificationValue value)
        {
            return value.Cycle.HasValue && value.Fluorescence.HasValue;
        }

        /// <summary>The channel of the graph's dye (the dye category's qualifier); 0 if unknown.</summary>
        private static int Channel(FactGraph graph)
        {
            int channel;
            if (graph.DimGene != null && graph.DimGene.DimCategory != null
                && int.TryParse(graph.DimGene.DimCategory.Qualifier, NumberStyles.Integer, CultureInfo.InvariantCulture, out channel))
            {
                return channel;
            }
            return 0;
        }

        private static string Position(FactGraph graph)
        {
            DimReaction reaction = graph.DimReaction;
            if (reaction == null)
            {
                return graph.ID.ToString();
            }
            return reaction.DimPosition != null ? reaction.DimPosition.Name : reaction.ID.ToString();
        }

        private static void WriteAmplificationResult(FactGraph graph, GraphResult result)
        {
            graph.QantificationCycle = null;
            graph.EndPointFluorescence = null;
            graph.Slope = null;
            graph.CalculatedCall = null;
            Dictionary<double, double> processed = new Dictionary<double, double>();
            if (result != null)
            {
                DoublePoint[] curve = (result.ProcessedCurve ?? new DoublePoint[0]).ToArray();
                foreach (DoublePoint point in curve)
                {
                    processed[point.X] = point.Y;
                }

                CallValues call;
                string algorithmCall = Convert.ToString(Value(result, CallResult), CultureInfo.InvariantCulture);
                if (!Enum.TryParse(algorithmCall, out call))
                {
                    call = CallValues.Invalid;
                    algorithmCall = nameof(CallValues.Invalid);
                }
                graph.CalculatedCall = algorithmCall;
                double? cq = Number(result, CqResult);
                graph.QantificationCycle = call == CallValues.Positive ? cq : null;
                graph.Slope = Number(result, SlopeResult);
                graph.EndPointFluorescence = curve.Length > 0 ? curve[curve.Length - 1].Y : (double?)null;

                double?[] parameters = ParameterResults.Select(name => Number(result, name)).ToArray();
                CalculationAlgoParams fit = CalculationAlgoParams.CreateCalculationAlgoParams(
                    parameters[0] ?? double.NaN, parameters[1] ?? double.NaN, parameters[2] ?? double.NaN, parameters[3] ?? double.NaN, parameters[4] ?? double.NaN,
                    parameters[5] ?? double.NaN, parameters[6] ?? double.NaN, parameters[7] ?? double.NaN, parameters[8] ?? double.NaN, parameters[9] ?? double.NaN);
                object optimalModel = Value(result, OptimalModelResult);
                fit.OptimalModel = optimalModel == null ? (int?)null : Convert.ToInt32(optimalModel, CultureInfo.InvariantCulture);
                graph.CalculationAlgoParams = fit;
            }
            foreach (FactAmplificationValue value in graph.FactAmplificationValue)
            {
                double y;
                value.NormalizedFluorescence = value.Cycle.HasValue && processed.TryGetValue(value.Cycle.Value, out y) ? y : (double?)null;
            }
        }

        /// <summary>
        /// -dF/dT of each melting step's curve (ordered by temperature), its fluorescence smoothed
        /// by a gliding average first; one value per melting point, at its temperature and step.
        /// </summary>
        private static void WriteMeltingFirstDerivative(FactGraph graph)
        {
            graph.FactMeltingFirstDerivativeValue.Clear();
            IEnumerable<IGrouping<Guid?, FactMeltingValue>> steps = graph.FactMeltingValue
                .Where(v => v.Temperature.HasValue && v.Fluorescence.HasValue)
                .GroupBy(v => v.StepID)
                .ToArray();
            foreach (IGrouping<Guid?, FactMeltingValue> step in steps)
            {
                FactMeltingValue[] points = step.OrderBy(v => v.Temperature.Value).ToArray();
                double[] temperatures = points.Select(v => v.Temperature.Value).ToArray();
                double[] smoothed = GlidingAverage(points.Select(v => v.Fluorescence.Value).ToArray());
                for (int i = 0; i < points.Length; i++)
                {
                    int before = Math.Max(i - 1, 0);
                    int after = Math.Min(i + 1, points.Length - 1);
                    double span = temperatures[after] - temperatures[before];
                    FactMeltingFirstDerivativeValue derivative = FactMeltingFirstDerivativeValue.CreateFactMeltingFirstDerivativeValue(Guid.NewGuid());
                    derivative.Temperature = temperatures[i];
                    derivative.YValue = span > 0 ? -(smoothed[after] - smoothed[before]) / span : 0.0;
                    derivative.StepID = step.Key;
                    graph.FactMeltingFirstDerivativeValue.Add(derivative);
                }
            }
        }

        private static double[] GlidingAverage(double[] values)
        {
            double[] result = new double[values.Length];
            for (int i = 0; i < values.Length; i++)
            {
                int first = Math.Max(i - MeltingAverageHalfWidth, 0);
                int last = Math.Min(i + MeltingAverageHalfWidth, values.Length - 1);
                double sum = 0.0;
                for (int j = first; j <= last; j++)
                {
                    sum += values[j];
                }
                result[i] = sum / (last - first + 1);
            }
            return result;
        }

        private static object Value(GraphResult result, string name)
        {
            object value;
            return result.Result != null && result.Result.TryGetValue(name, out value) ? value : null;
        }

        /// <summary>The named result as a number; null where the algorithm gives none (NaN).</summary>
        private static double? Number(GraphResult result, string name)
        {
            object value = Value(result, name);
            if (value == null)
            {
                return null;
            }
            double number = Convert.ToDouble(value, CultureInfo.InvariantCulture);
            return double.IsNaN(number) || double.IsInfinity(number) ? (double?)null : number;
        }
    }
}
