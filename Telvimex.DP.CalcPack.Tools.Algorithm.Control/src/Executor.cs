/*
 * Runs a leveled sequence of curve-processing algorithms over a set of original curves and returns
 * one output set per process step. For each level, the condition tree is flattened into chains
 * that end at a condition configured for one of the level's algorithms. Each chain filters the
 * curves and picks the algorithm instance and its parameters (a cloned global set overridden by
 * local values). Input sets that share an algorithm and equal parameters are merged so each group
 * runs once. Results become ProcessedCurves, and curves that no algorithm returned pass through
 * unchanged. Non-additional curves are wrapped as IntermediateCurves that feed the next level,
 * which is why curve creation unwraps them after the first step.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Reflection;
using log4net;
using Telvimex.DP.CalcPack.AdfConfiguration.Exception;
using Telvimex.DP.CalcPack.AdfConfiguration.Interfaces;
using Telvimex.DP.CalcPack.Common.Algorithm.Interface21;
using Telvimex.DP.CalcPack.Common.Compare;
using Telvimex.DP.CalcPack.Common.Extension;
using Telvimex.DP.CalcPack.Common.Keywords;
using Telvimex.DP.CalcPack.Tools.Algorithm.Control.Data;
using Telvimex.DP.CalcPack.Tools.Algorithm.Control.Exceptions;
using Telvimex.DP.CalcPack.Tools.Algorithm.Proxy.Algorithm21;
using Telvimex.DP.CalcPack.Tools.Data;

namespace Telvimex.DP.CalcPack.Tools.Algorithm.Control
{
    /// <summary>
    /// Holds only the algorithm handler; all per-run state lives in locals of Analyze, and the
    /// helper methods are static so they can be called without an instance.
    /// </summary>
    public class Executor
    {
        #region Private Members
        /// <summary>
        /// Logger for the declaring type, shared by all instances and used for per-algorithm debug,
        /// info and warning output.
        /// </summary>
        private static readonly ILog Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        #endregion

        #region Properties
        /// <summary>
        /// Resolves an algorithm by assembly full name and algorithm name; Analyze takes the Key of
        /// the returned pair as the callable IAlgorithm.
        /// </summary>
        private IAlgorithmHandler AlgorithmHandler { get; set; }
        #endregion
        
        #region Constructor
        public Executor(IAlgorithmHandler algorithmHandler)
        {
            AlgorithmHandler = algorithmHandler;
        }
        #endregion

        #region Public Methods
        // Matches the algorithms with the curves and executes them
        /// <summary>
        /// Analyze td.
        /// </summary>
        /// <param name="inputSet"></param>
        /// <param name="backgroundWorker"></param>
        /// <param name="conditionalSequence"></param>
        /// <param name="algos"></param>
        /// <param name="addInputParameter"></param>
        /// <returns></returns>
        public ICollection<OutputSet<ProcessedCurve>> Analyze(Collection<OriginalCurve> inputSet,
            BackgroundWorker backgroundWorker, IConditionalSequence conditionalSequence,
            IEnumerable<AlgorithmInstance> algos, bool addInputParameter)
        {
            // algorithmInput starts as the caller's curves and is replaced after each level by
            // that level's intermediate curves, while inputSet keeps pointing at the original
            // collection and is used to reach the parent input set.
            Collection<OriginalCurve> algorithmInput = inputSet;
            Collection<OutputSet<ProcessedCurve>> result = new Collection<OutputSet<ProcessedCurve>>();
            // Tells CreateProcessedCurve whether parent curves are still OriginalCurves or
            // IntermediateCurves that must be unwrapped; it becomes false once the first level
            // finishes.
            bool firstStep = true;

            // Levels run in ascending ProcessStep order, and each iteration appends exactly one
            // OutputSet to result, so result[i] belongs to the i-th step.
            conditionalSequence.Levels.OrderBy(r => r.ProcessStep).ForEach(level =>
            {
                // Progress is reported per level, 0 at its start and 100 at its end;
                // BackgroundWorker.ReportProgress throws InvalidOperationException unless the
                // worker has WorkerReportsProgress set.
                backgroundWorker.ReportProgress(0);

                #region Create ConditionOrder
                // Each list is one chain running from an outer condition down to a condition
                // configured for an algorithm of this level.
                IEnumerable<LinkedList<ConditionNode>> order = CreateConditionOrder(conditionalSequence, level);
                #endregion

                // Collects the curves and output-set parameters that become the next level's
                // input.
                InputSet<IntermediateCurve> intermediateCurves = new InputSet<IntermediateCurve>();
                // One entry per algorithm call, keeping the proxy output together with the
                // instance and input set that produced it, so the grouping below can map results
                // back to their inputs.
                List<AlgoCallResult> resultForLevel = new List<AlgoCallResult>();
                OutputSet<ProcessedCurve> outputSet = new OutputSet<ProcessedCurve>();

                #region Perpera Algorithm Execution

                // Process the inputsets and group them according to the order of the conditions
                // Configure the algorithms
                Dictionary<InputCurveSet, AlgorithmInstance> parametrizedInputSet = ParametrizeCurvesForLevel(level, order, algorithmInput, algos, conditionalSequence.GlobalParameters);

                // Call the algorithms
                parametrizedInputSet.ForEach(input =>
                {
                    // Lookup uses the template's assembly full name and the instance's Name; it
                    // happens outside the try block, so a failure here is not wrapped in
                    // AlgorithmExecutionException.
                    IAlgorithm algo = AlgorithmHandler.GetAlgorithm(input.Value.Template.AssemblyFullName, ((Tools.Data.Algorithm)input.Value).Name).Key;
                    try
                    {
                        Log.Debug("Analyze() Executing process module: " + algo.Name + "," + algo.Version + "," + algo.Description + " , nb of curves " + input.Key.Curves.Length);

                        // Evaluate receives a one-element array holding only this input set, so
                        // each call sees the curves of a single merged condition and parameter
                        // group.
                        resultForLevel.Add(new AlgoCallResult()
                        {
                            OutputSet = new OutputSetProxy(algo.Evaluate(new List<IInputSet> { input.Key }.ToArray())),
                            AlgorithmInstance = input.Value,
                            InputSet = input.Key
                        });

                        Log.Info(string.Format("Got result curves (length = {0}) in algorithm {1}", resultForLevel.Last().OutputSet.Curves.Length, input.Value.FullName));
                    }
                    catch (Exception ex)
                    {
                        // The exception is logged before wrapping, and the rethrow ends Analyze,
                        // so no result for this or later levels is returned.
                        Log.Warn(ex);
                        //package it up into an Execution exception and rethrow
                        throw new AlgorithmExecutionException(algo.Name, ex);
                    }
                });
                #endregion

                #region Group all results together and create outputSet
                // Build the outputset for the current step
                resultForLevel.ForEach(set =>
                {
                    #region Parameters
                    ((Tools.Data.Algorithm)set.AlgorithmInstance).ProvidedOutputSetParameters.ForEach(temp =>
                    {
                        // Each provided output-set parameter is copied to three places: the parent
                        // input set of the first original curve, the level's output set, and the
                        // intermediate set handed to the next level. This step requires inputSet
                        // to be non-empty.
                        inputSet[0].Original.ParentInputSet.Parameters.Add(new Parameter(temp, set.OutputSet.GetParameter(temp.Name)));
                        outputSet.Parameters.Add(new Parameter(temp, set.OutputSet.GetParameter(temp.Name)));
                        intermediateCurves.Parameters.Add(new Parameter(temp, set.OutputSet.GetParameter(temp.Name)));
                    });

                    if (addInputParameter)
                    {
                        // One id shared by both records below, so the copy on the parent input set
                        // and the copy on the output set can be matched to the same algorithm
                        // call.
                        Guid uniqueID = Guid.NewGuid();
                        // Two separate objects are built rather than one shared instance, and each
                        // is filled with every parameter of the input set given to the algorithm.
                        GlobalParameters gp = new GlobalParameters
                        {
                            Algorithm = set.AlgorithmInstance.FullName,
                            AlgorithmUniqueId = uniqueID,
                            AlgorithmAdfId = set.AlgorithmInstance.AlgorithmId,
                            AlgorithmInstance = set.AlgorithmInstance
                        };
                        set.InputSet.GetAllParameters.ForEach(((ICollection<KeyValuePair<string, object>>)gp.Parameters).Add);
                        ((ICollection<GlobalParameters>)inputSet[0].Original.ParentInputSet.GlobalAlgorithmParameters).Add(gp);

                        gp = new GlobalParameters
                        {
                            Algorithm = set.AlgorithmInstance.FullName,
                            AlgorithmUniqueId = uniqueID,
                            AlgorithmAdfId = set.AlgorithmInstance.AlgorithmId,
                            AlgorithmInstance = set.AlgorithmInstance
                        };
                        set.InputSet.GetAllParameters.ForEach(((ICollection<KeyValuePair<string, object>>)gp.Parameters).Add);
                        ((ICollection<GlobalParameters>)outputSet.GlobalAlgorithmParameters).Add(gp);
                    }
                    #endregion
                    
                    #region curves
                    // Each result curve must name exactly one parent id, or Single throws. That id
                    // resolves the parent curve from the input set; from the second level on, this
                    // parent is an IntermediateCurve.
                    set.OutputSet.Curves.ForEach(resultCurve =>
                    {
                        // Get the parent original curve
                        OriginalCurve parentCurve = set.InputSet.GetOriginalCurve(resultCurve.ParentID.Single());

                        // A curve counts as additional when it carries a non-null
                        // AdditionalProcessedCurve parameter; that value, converted with invariant
                        // culture, becomes the additional curve's step definition.
                        bool isAdditionalCurve = resultCurve.GetParameter("AdditionalProcessedCurve") != null;
                        ProcessedCurve processedCurve;

                        #region CreateCuve
                        if (isAdditionalCurve)
                        {
                            processedCurve = CreateProcessedCurve(resultCurve.XValues, resultCurve.YValues, parentCurve,
                                set.AlgorithmInstance, firstStep, Convert.ToString(resultCurve.GetParameter("AdditionalProcessedCurve"),
                                CultureInfo.InvariantCulture), true);
                        }
                        else
                        {
                            processedCurve = CreateProcessedCurve(resultCurve.XValues, resultCurve.YValues, parentCurve,
                                set.AlgorithmInstance, firstStep, null, false);
                        }

                        if (addInputParameter)
                        {
                            // The input curve with the parent's index supplies the parameters the
                            // algorithm saw. Each is recorded as an input parameter typed by the
                            // runtime type of its value, or as object when the value is null.
                            InputCurve allBeforeCurve = (InputCurve)set.InputSet.GetCurve(parentCurve.Index.Value);
                            allBeforeCurve.Parameters.ForEach(param =>
                            {
                                Type valueType = typeof(object);
                                if (param.Value != null)
                                {
                                    valueType = param.Value.GetType();
                                }
                                processedCurve.InputParameter.Add(new Parameter(new ParameterTemplate(param.Key, valueType), param.Value));
                            });
                        }

                        ((Tools.Data.Algorithm)set.AlgorithmInstance).ProvidedOutputCurveParameters.ForEach(temp =>
                        {
                            // Only the output-curve parameters declared by the algorithm instance
                            // are copied, each looked up by name on the result curve.
                            processedCurve.Parameters.Add(new Parameter(temp, resultCurve.GetParameter(temp.Name)));
                        });

                        //resultCurve is an "addcurve", no Ic is generated
                        if (!isAdditionalCurve)
                        {
                            // Build an output set that can be returned to the UI
                            outputSet.Add(processedCurve);

                            // Build an internal curve that can be passed into the next step
                            new IntermediateCurve(processedCurve, intermediateCurves);
                        }
                        #endregion
                    });
                    #endregion
                });
                #endregion

                #region Create Limited Curve
                // Create a ProcessedCurve for those curves which is not processed by any algorithm
                IEnumerable<long> procParent = resultForLevel.SelectMany(p =>
                    p.OutputSet.Curves.SelectMany(c => c.ParentID));

                // A curve of this level's input whose index is the parent of no result curve is
                // passed through unchanged; procParent is a deferred query and is re-evaluated for
                // each candidate. Example: inputs with indexes 1, 2 and 3, and results with
                // parents 1 and 3, leave curve 2 to this branch.
                algorithmInput.Where(r => !procParent.Contains(r.Index.Value)).ForEach(npc =>
                {
                    // A placeholder template and instance mark the passthrough curve as not
                    // processed by a real algorithm; a new template is created for each such
                    // curve.
                    AlgorithmTemplate cv = new AlgorithmTemplate("NotProcessedCurveAlgorithm", "1.0.0.0",
                        "Algorithm for not processed curves", null, "none");
                    // After the first level these entries are IntermediateCurves, which
                    // CreateProcessedCurve unwraps to their processed instance.
                    ProcessedCurve curve = CreateProcessedCurve(npc.XValues, npc.YValues, (OriginalCurve)npc,
                        cv.CreateInstance("NotProcessedCurveAlgorithmSession"), firstStep, null, false);
                    outputSet.Add(curve);
                    // The new IntermediateCurve is not kept in a local; the next level's input is
                    // built only by enumerating intermediateCurves, which the constructor
                    // receives.
                    new IntermediateCurve(curve, intermediateCurves);
                });
                #endregion

                #region Reset after processing level
                // Reset the input before processing the next level
                algorithmInput = new Collection<OriginalCurve>();
                // Only non-additional processed curves and passthrough curves reach the next
                // level. If a level produced no curves, the next level runs on an empty input.
                intermediateCurves.ForEach(c => algorithmInput.Add(c));
                backgroundWorker.ReportProgress(100);
                result.Add(outputSet);
                firstStep = false;
                #endregion
            });
            // One output set per level; an empty Levels collection yields an empty result.
            return result;
        }
        #endregion

        #region private methods
        /// <summary>
        /// Flattens the sequence's condition tree into chains for one level, starting from the root
        /// group at step 0.
        /// </summary>
        public static IEnumerable<LinkedList<ConditionNode>> CreateConditionOrder(IConditionalSequence seq, ILevel level)
        {
            if (seq == null) throw new ArgumentNullException("seq");
            return CreateRecursiveOrder(seq.ConditionalGroup, level, new LinkedList<ConditionNode>(), 0);
        }

        /// <summary>
        /// For each chain, the curves are narrowed by every condition in StepLevel order, then the
        /// last node's library configuration selects the algorithm and its parameters. The input
        /// sets are then merged per algorithm and parameters.
        /// </summary>
        public static Dictionary<InputCurveSet, AlgorithmInstance>
            ParametrizeCurvesForLevel(ILevel level, IEnumerable<LinkedList<ConditionNode>> order,
            IEnumerable<OriginalCurve> inputSet, IEnumerable<AlgorithmInstance> algos, IEnumerable<ILibraryConfiguration> globalParameters)
        {
            Dictionary<InputCurveSet, AlgorithmInstance> parametrizedCurves = new Dictionary<InputCurveSet, AlgorithmInstance>();

            order.ForEach(conditionList =>
            {
                // Each chain starts from the full input, and curves passing one condition are then
                // tested against the next, so a curve reaches the algorithm only if it satisfies
                // every condition on the chain.
                IEnumerable<OriginalCurve> input = inputSet;

                conditionList.OrderBy(con => con.StepLevel).ForEach(cond =>
                {
                    input = GetCurveForCondition(cond.Condition, input);
                });

                // Only the last node carries ConfigLibraryForCurves, because ancestors copied into
                // a chain carry none.
                ConditionNode config = conditionList.Last.Value;
                if (config.ConfigLibraryForCurves == null)
                {
                    throw new AlgorithmDefinitionFileException("Error, condition " + config.Condition.Id + 
                        " contains no libraries for process-level " + level.Id + "," + level.ProcessStep);
                }
                // The instance is matched by algorithm id against the configured library id;
                // SingleOrDefault throws when several instances share that id.
                AlgorithmInstance algo = algos.SingleOrDefault(a => a.AlgorithmId == config.ConfigLibraryForCurves.Id);
                // Starts empty, so without a global configuration for this algorithm the local
                // overrides below find nothing to override.
                ParameterSet modGlobal = new ParameterSet();
                IEnumerable<ILibraryConfiguration> c = globalParameters.Where(r => r.Id == algo.AlgorithmId);
                if (c.Any())
                {
                    #region perpera does not use global parameter sets; so this is a clean way to ensure all the parameters set in algorithms definition file end up being passed to the dll
                    // Cloned so the overrides below change only this chain's copy, not the shared
                    // global configuration; Single throws if more than one global configuration
                    // has the algorithm's id.
                    modGlobal = (ParameterSet)c.Single().Parameters.Clone();
                    #endregion
                }
                ////local cdf params override global
                config.ConfigLibraryForCurves.Parameters.Parameters.ForEach(par =>
                {
                    // A local parameter replaces the value of the global parameter with the same
                    // name, and local parameters without a global counterpart are not added here.
                    // Example: global gain=1, offset=0 with local gain=2 gives gain=2, offset=0.
                    IEnumerable<Parameter> o = modGlobal.Parameters.Where(p => p.Name == par.Name);
                    if (o.Any())
                    {
                        o.Single().Value = par.ValueClone;
                    }
                });

                // Dictionary.Add throws ArgumentException if an equal InputCurveSet key is already
                // present.
                parametrizedCurves.Add(ExecuteCondition(config.Condition, input, algo, modGlobal), algo);
            });

            return MergeInputSets(parametrizedCurves);
        }

        /// <summary>
        /// Builds the input set for one algorithm from the curves that passed the chain, using the
        /// condition's own configuration for that algorithm together with the merged global
        /// parameters.
        /// </summary>
        public static InputCurveSet ExecuteCondition(ICondition condition, IEnumerable<OriginalCurve> curves, AlgorithmInstance algo, ParameterSet globalParameters)
        {
            if (condition == null) throw new ArgumentNullException("condition");
            IEnumerable<ILibraryConfiguration> configs = condition.LibraryConfigurations.Where(lib => lib.Id == algo.AlgorithmId);
            if (configs.Any())
            {
                // Exactly one configuration must match: more than one raises ArgumentException,
                // and none falls through to AlgorithmExecutionException.
                if (configs.Count() > 1)
                {
                    throw new ArgumentException("More than one configuration for the algorithm " + algo.FullName + " inside condition " + condition.Name);
                }
                InputCurveSet res = new InputCurveSet(curves, algo.RequiredUserInputParameters, algo.InputSetUserParameters,
                     algo.RequiredSequenceInputParameters, globalParameters, configs.Single().Parameters);
                return res;
            }
            throw new AlgorithmExecutionException("Error during Execute the condition '" + condition.Name + 
                "'. Couldn't found configuration inside for the algorithm '" + algo.Template.AssemblyFullName + "'", null);
        }

        /// <summary>
        /// Returns a new list of the curves for which the condition holds, in input order; it is
        /// materialized eagerly, so each chain step filters the previous step's concrete result.
        /// </summary>
        public static IEnumerable<OriginalCurve> GetCurveForCondition(ICondition condition, IEnumerable<OriginalCurve> curves)
        {
            List<OriginalCurve> res = new List<OriginalCurve>();
            curves.ForEach(r =>
            {
                if (CheckCurveForCondition(condition, r))
                    res.Add(r);
            });
            return res;
        }

        /// <summary>
        /// Reads the curve parameter named by ConditionType, converts its value with invariant
        /// culture, and compares it with the condition's value under the condition's operation. For
        /// example, 2.5 becomes the string 2.5 whatever the thread culture is.
        /// </summary>
        public static bool CheckCurveForCondition(ICondition condition, Curve curve)
        {
            // A null condition or curve counts as not matching rather than as an error.
            if (condition == null || curve == null)
                return false;
            try
            {
                #region Get operation -> set right default
                Operation methodOperation = condition.Operation;
                #endregion

                #region Get ValueOfParameter -> else calculate
                // Single throws when the curve has no parameter of that name, or more than one;
                // the catch below handles that case.
                string value = Convert.ToString(
                    curve.GetParametersFromName(condition.ConditionType).Single().Value,
                    CultureInfo.InvariantCulture);
                #endregion

                return OperationComparing.Compare(methodOperation, condition.Value, value);
            }
            catch (Exception ex)
            {
                // Any failure in lookup or comparison is rethrown as InvalidOperationException
                // naming the condition and the curve id, with the original exception kept as inner
                // exception.
                throw new InvalidOperationException(string.Format(CultureInfo.CurrentCulture,
                    "Error: couldn't get condition name: {0}, type: {1}, value:{2}, value from curve{3} ", condition.Name,
                    condition.ConditionType, condition.Value, curve.Id), ex);
            }
        }

        /// <summary>
        /// Creates a list out of the dictionary to execute the algorithm on the same files and with the same condition 
        /// within a processed level only one time
        /// </summary>
        /// <param name="parametrizedInputSet"></param>
        /// <returns></returns>
        private static Dictionary<InputCurveSet, AlgorithmInstance> MergeInputSets(Dictionary<InputCurveSet, 
            AlgorithmInstance> parametrizedInputSet)
        {
            // Each candidate is merged into already accepted sets of the same algorithm when their
            // parameters are equal; otherwise it is accepted as a new entry.
            Dictionary<InputCurveSet, AlgorithmInstance> toExecute = new Dictionary<InputCurveSet, AlgorithmInstance>();

            parametrizedInputSet.ForEach(input =>
            {
                bool insert = false;

                // Accepted sets are matched on the instance's FullName.
                IEnumerable<KeyValuePair<InputCurveSet, AlgorithmInstance>> algoConditions =
                    toExecute.Where(r => r.Value.FullName == input.Value.FullName);

                algoConditions.ForEach(t =>
                {
                    bool equalParam = true;
                    // Every parameter of the accepted set must equal the candidate's parameter of
                    // the same name; the static object.Equals also treats two nulls as equal.
                    t.Key.GetAllParameters.ForEach((param) =>
                    {
                        equalParam &= Equals(input.Key.GetParameter(param.Key), param.Value);
                    });
                    // The count check covers the reverse direction, so a candidate with extra
                    // parameters stays separate. Example: accepted gain=2 and candidate gain=2,
                    // offset=1 pass the loop but fail here.
                    if (equalParam && (t.Key.GetAllParameters.Count == input.Key.GetAllParameters.Count))
                    {
                        // The candidate's curves are merged into the accepted set; if several
                        // accepted sets match, each one receives a merge and the candidate itself
                        // is not added.
                        t.Key.Merge(input.Key);
                        insert = true;
                    }
                });

                // A candidate with no curves that merged nowhere is dropped, so an algorithm whose
                // conditions matched no curve is not called.
                if (!insert && input.Key.Curves.Count() > 0)
                {
                    toExecute.Add(input.Key, input.Value);            
                }
            });

            return toExecute;
        }
        
        /// <summary>
        /// Helper method to create a ProcessedCurve from the data of an ICurve
        /// </summary>
        /// <param name="xValuesFromCurve"></param>
        /// <param name="yValuesFromCurve"></param>
        /// <param name="previousCurve"></param>
        /// <param name="algorithm"></param>
        /// <param name="firstStep"></param>
        /// <param name="addAlgoStepDefinition"></param>
        /// <param name="isAdditionalCurve"></param>
        /// <returns></returns>
        private static ProcessedCurve CreateProcessedCurve(IEnumerable<double> xValuesFromCurve, IEnumerable<double> yValuesFromCurve,
            Curve previousCurve, AlgorithmInstance algorithm, bool firstStep, string addAlgoStepDefinition, bool isAdditionalCurve)
        {
            // From the second level on, the parent is an IntermediateCurve, and its Instance, the
            // earlier ProcessedCurve, becomes the parent so processed curves link to each other.
            // Any other type raises InvalidCastException naming the algorithm and the curve.
            if (!firstStep)
            {
                try
                {
                    previousCurve = ((IntermediateCurve)previousCurve).Instance;
                }
                catch (InvalidCastException ex)
                {
                    throw new InvalidCastException("Unable to cast object of type '"
                        + previousCurve.GetType() + "' to type 'Telvimex.DP.CalcPack.Tools.Algorithm.Control.Data.IntermediateCurve' Algorithm:" 
                        + algorithm.FullName + " Curve:" + previousCurve.Id, ex);
                }
            }

            // LINQ is deferred: materialize the values once so the curves are not evaluated multiple times
            ICollection<double> cXValues = xValuesFromCurve.ToList().ClonePrimitive();
            // Any NaN or infinite X value invalidates the whole curve, and Y is then not read at
            // all.
            bool containsInvalidValuesX = cXValues.Any(r=> double.IsNaN(r) || double.IsInfinity(r));
            
            bool containsInvalidValuesY = false;
            ICollection<double> cYValues = new List<double>();
            if (!containsInvalidValuesX)
            {
                cYValues = yValuesFromCurve.ToList().ClonePrimitive();
                containsInvalidValuesY = cYValues.Any(r => double.IsNaN(r) || double.IsInfinity(r));
            }
            // An invalid curve keeps no data: X becomes null and Y an empty array. Example: X =
            // [0, 1, NaN] with Y = [5, 6, 7] gives X = null and Y = [].
            if (containsInvalidValuesX || containsInvalidValuesY)
            {
                cYValues = new double[0];
                cXValues = null;
            }

            // Additional curves carry the step definition string; ordinary ones do not.
            if (isAdditionalCurve)
            {
                return new AdditionalProcessedCurve(cXValues, cYValues, previousCurve, algorithm, addAlgoStepDefinition);
            }
            return new ProcessedCurve(cXValues, cYValues, previousCurve, algorithm);
        }

        /// <summary>
        /// Walks the tree depth-first. parents holds the ancestor conditions and is shared across
        /// the recursion, so each node is pushed before descending and popped afterwards. A chain
        /// is emitted for every condition that has a configuration for this level, whether or not
        /// it also has a subgroup.
        /// </summary>
        private static IEnumerable<LinkedList<ConditionNode>> CreateRecursiveOrder(IConditionGroup group, ILevel level, LinkedList<ConditionNode> parents, int step)
        {
            List<LinkedList<ConditionNode>> res = new List<LinkedList<ConditionNode>>();

            group.Conditions.ForEach((con) =>
            {
                if (con.ConditionGroup != null)
                {
                    parents.AddLast(new LinkedListNode<ConditionNode>(new ConditionNode { Condition = con, StepLevel = step }));
                    // Chains from the subgroup are added before this condition's own chain.
                    res.AddRange(CreateRecursiveOrder(con.ConditionGroup, level, parents, step + 1));
                    parents.RemoveLast();
                }

                // SingleOrDefault throws if the condition has more than one configuration for the
                // level's algorithms.
                ILibraryConfiguration config = con.LibraryConfigurations.SingleOrDefault(l => level.AlgorithmIds.Contains(l.Id));

                if (config != null)
                {
                    LinkedList<ConditionNode> resList = new LinkedList<ConditionNode>();
                    // Ancestors are copied into fresh nodes without configuration, because parents
                    // keeps changing as the walk continues. Example: A without configuration
                    // holding B with one yields the chain A at step 0, then B at step 1 with its
                    // configuration.
                    parents.ForEach(p => resList.AddLast(new ConditionNode { Condition = p.Condition, StepLevel = p.StepLevel }));
                    resList.AddLast(new LinkedListNode<ConditionNode>(new ConditionNode { Condition = con, StepLevel = step, ConfigLibraryForCurves = config }));
                    res.Add(resList);
                }
            });

            return res;
        }
        #endregion
    }
}
