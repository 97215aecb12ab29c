/*
 * Adapts the Kinetic calculation to the IAlgorithm interface. Evaluate walks each input set and
 * groups its curves into wells by "Pos", then by "Filter". For each well it builds one Kinetic
 * input with a slot per detected filter, runs CalculateSet, and unpacks the per-filter outputs
 * into one shared output set. The methods share state: detectedFilters is rebuilt per input set by
 * the grouping step and read by the well, unpacking and NCE steps, so grouping must run first.
 * CancelAsync sets a flag checked after each well, and progress is raised as a percentage of the
 * input curve count.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Telvimex.DP.CalcPack.Common.Algorithm.Interface21;
using Telvimex.DP.CalcPack.Algorithms.Adapters.Common;
using Telvimex.DP.CalcPack.Algorithms.Kinetic.Interface;
using CommonOutputSet = Telvimex.DP.CalcPack.Algorithms.Adapters.Common.OutputSet;
using KineticOutputSet = Telvimex.DP.CalcPack.Algorithms.Kinetic.Interface.OutputSet;

namespace Telvimex.DP.CalcPack.Algorithms.Kinetic.Adapters.ATF
{
    /// <summary>
    /// ATF Adapter for Full version
    /// </summary>
    public class DefaultKinetic : IAlgorithm, IAlgorithmInfo
    {
        #region Fields

        /// <summary>
        /// Returned as Category by this class and by every subclass.
        /// </summary>
        private const string CategoryString = "Quantification";

        /// <summary>
        /// Set to an empty array in the constructor, so no global outputs are declared.
        /// </summary>
        private readonly string[] globalOutputParameters;

        private readonly string[] globalUserParameters;

        private readonly List<AlgorithmParameter> outputParameters;

        private readonly List<AlgorithmParameter> systemInputParameters;

        /// <summary>
        /// Maps the system parameter "Filter" to the names of the filter-specific user parameters,
        /// so those can be given per filter.
        /// </summary>
        private readonly Dictionary<string, string[]> systemToUserMapping;

        private readonly List<AlgorithmParameter> userInputParameters;

        /// <summary>
        /// Created in the constructor and replaced at the start of each Evaluate, so global
        /// parameters from one run don't carry into the next.
        /// </summary>
        private Kinetic kineticInstance;

        private event ProgressUpdateEventHandler progressChanged;

        /// <summary>
        /// Set by CancelAsync, checked by Evaluate after each well, and cleared when Evaluate
        /// starts or returns early.
        /// </summary>
        private bool canceled;

        /// <summary>
        /// Sorted, distinct filter numbers of the input set being evaluated. A filter's position in
        /// this list is its slot in the Kinetic input and output arrays.
        /// </summary>
        private List<int> detectedFilters;

        #endregion

        #region Properties

        #region IAlgorithmInfo Members

        public string Category
        {
            get { return CategoryString; }
        }

        public virtual string Description
        {
            get { return "Kinetic Full Integral Version (all features)."; }
        }

        public string[] GlobalOutputParameters
        {
            get { return globalOutputParameters; }
        }

        public string[] GlobalUserParameters
        {
            get { return globalUserParameters; }
        }

        public virtual string Name
        {
            get { return "Kinetic"; }
        }

        public IParameter[] OutputParameters
        {
            // Builds a new array on each call, so callers can't change the backing list.
            get { return outputParameters.ToArray(); }
        }

        public List<string[]> ReferencedAssemblies
        {
            get { return new List<string[]>(); }
        }

        public IParameter[] SystemInputParameters
        {
            get { return systemInputParameters.ToArray(); }
        }

        public IDictionary<string, string[]> SystemToUserParameters
        {
            get { return systemToUserMapping; }
        }

        public virtual IParameter[] UserInputParameters
        {
            get { return userInputParameters.ToArray(); }
        }

        public string Version
        {
            // Reads the current kineticInstance, which is null after Terminate until the next
            // Evaluate.
            get { return AlgorithmInfo.Version(kineticInstance); }
        }

        #endregion

        #endregion

        #region Constructors

        public DefaultKinetic()
        {
            this.kineticInstance = new Kinetic();

            // System inputs are the curve metadata parameters. User inputs are the filter-specific
            // ones followed by the global ones, and only the global names are listed in
            // GlobalUserParameters.
            this.systemInputParameters = new List<AlgorithmParameter>(Parameters.Input.CurveMeta.AllParameters());

            this.userInputParameters = new List<AlgorithmParameter>(Parameters.Input.FilterSpecific.AllParameters());
            this.userInputParameters.AddRange(Parameters.Input.Global.AllParameters());
            this.globalUserParameters = Parameters.Input.Global.AllParameterNames();
            this.systemToUserMapping = new Dictionary<string, string[]>();
            this.systemToUserMapping.Add("Filter", Parameters.Input.FilterSpecific.AllParameterNames());

            this.outputParameters = new List<AlgorithmParameter>(Parameters.Output.CurveMeta.AllParameters());
            this.globalOutputParameters = new string[] { };

            this.canceled = false;
        }

        #endregion

        #region Methods

        #region IAlgorithmInfo Members

        public event ProgressUpdateEventHandler ProgressChanged
        {
            add { progressChanged += value; }
            remove { progressChanged -= value; }
        }

        /// <summary>
        /// Has effect only while Evaluate runs, because Evaluate clears the flag on entry; the well
        /// being calculated still finishes.
        /// </summary>
        public void CancelAsync()
        {
            this.canceled = true;
        }

        public IOutputSet Evaluate(IInputSet[] inputSets)
        {
            this.kineticInstance = new Kinetic();
            this.canceled = false;

            int counter = 0;
            int max = 0;

            // The total input curve count across all sets is the progress denominator.
            foreach (IInputSet inputSet in inputSets)
            {
                max += inputSet.Curves.Length;
            }

            CommonOutputSet returnOutputSet = new CommonOutputSet();
  
            foreach (IInputSet inputSet in inputSets)
            {
                // Global parameters are read per input set and apply to all wells of that set.
                kineticInstance.GlobalParameters = InputMapper.ExtractGlobalParameters(inputSet);

                int filterNumber;
                // filterNumber is not used afterwards; later steps read detectedFilters, which
                // this call rebuilds.
                SortedDictionary<int, SortedDictionary<int, ICurve>> GCE = PrepareKineticInputSet(inputSet, out filterNumber);

                foreach (SortedDictionary<int, ICurve> well in GCE.Values)
                {
                    var algorithmInputSet = PrepareKineticInputSet(well);
                    var algorithmOutputSet = kineticInstance.CalculateSet(algorithmInputSet);

                    // UnpackResult advances counter by one for each processed curve it adds.
                    UnpackResult(well, algorithmOutputSet, returnOutputSet, ref counter);

                    if (canceled)
                    {
                        // Returns the wells finished so far, including the current one.
                        canceled = false;
                        return returnOutputSet;
                    }

                    if (progressChanged != null)
                    {
                        // Integer percentage. For example, 24 curves produced out of 96 gives 2400
                        // / 96 = 25.
                        progressChanged((counter * 100) / max);
                    }
                }
            }

            return returnOutputSet;
        }

        /// <summary>
        /// Example: curves (Pos 1, Filter 2), (Pos 1, Filter 3) and (Pos 2, Filter 3) give wells
        /// {1: {2, 3}, 2: {3}}, detectedFilters [2, 3] and filterNumber 2.
        /// </summary>
        private SortedDictionary<int, SortedDictionary<int, ICurve>> PrepareKineticInputSet(IInputSet inputSet, out int filterNumber)
        {
            SortedDictionary<int, SortedDictionary<int, ICurve>> outputSet = new SortedDictionary<int, SortedDictionary<int, ICurve>>();

            this.detectedFilters = new List<int>();

            // first seperate the curves
            foreach (ICurve curve in inputSet.Curves)
            {
                object position = curve.GetParameter("Pos");
                object filter = curve.GetParameter("Filter");

                // A missing Pos or Filter counts as 0, so such curves fall into well 0 or filter
                // 0.
                if (position == null)
                {
                    position = 0;
                }
                if (filter == null)
                {
                    filter = 0;
                }

                int pos = (int)position;
                int fil = (int)filter;

                if (!detectedFilters.Contains(fil))
                {
                    detectedFilters.Add(fil);
                }

                if (!outputSet.ContainsKey(pos))
                {
                    outputSet[pos] = new SortedDictionary<int, ICurve>();
                }
                // A later curve with the same position and filter replaces the earlier one.
                outputSet[pos][fil] = curve;
            }

            detectedFilters.Sort();
            filterNumber = detectedFilters.Count;

            return outputSet;
        }

        /// <summary>
        /// Gives every well the same number of inputs, one per detected filter, in sorted filter
        /// order.
        /// </summary>
        private InputSet PrepareKineticInputSet(SortedDictionary<int, ICurve> well)
        {            
            var algorithmInputSet = new InputSet();
            algorithmInputSet.Inputs = new Input[detectedFilters.Count];

            int pointNumber = 0;
            double[] xValues = null;
            // Takes the X values and point count from the lowest filter present; the loop body
            // runs once. A well always holds a curve, because grouping creates a well only when
            // adding one.
            foreach (var curve in well.Values)
            {
                pointNumber = curve.YValues.Length;
                xValues = curve.XValues;
                break;
            }

            foreach (var filterIndex in detectedFilters)
            {
                var input = new Input();

                // A filter missing from this well gets all-zero Y values with the shared X values,
                // so no slot stays empty.
                if (well.ContainsKey(filterIndex))
                {
                    input = InputMapper.ExtractFilterSpecificParameters(well[filterIndex]);
                }
                else
                {
                    input.X = xValues;
                    input.Y = new double[pointNumber];
                }

                // Example: with detectedFilters [2, 3] and a well holding only filter 3, slot 0 is
                // the zero placeholder and slot 1 comes from the curve.
                algorithmInputSet.Inputs[detectedFilters.IndexOf(filterIndex)] = input;
            }


            CheckForFlatCurves(algorithmInputSet);

            return algorithmInputSet;
        }

        /// <summary>
        /// A curve is flat when the summed absolute deviation from the mean of its first and last Y
        /// value is below 1e-6. Example: Y = [5, 5, 5] gives a mean of 5 and a sum of 0, so
        /// regression is skipped; zero-filled placeholders are always flagged. Empty or null Y
        /// values are left unchanged.
        /// </summary>
        private void CheckForFlatCurves(InputSet well)
        {
            foreach (var input in well.Inputs)
            {
                if (input.Y != null && input.Y.Length > 0)
                {
                    double startEndAverage = (input.Y[0] + input.Y[input.Y.Length - 1]) / 2;
                    double scndArg = 0;
                    for (int i = 0; i < input.Y.Length; i++)
                    {
                        scndArg += Math.Abs(startEndAverage - input.Y[i]);
                    }

                    if (scndArg < 0.000001)
                    {
                        input.SkipRegression = true;
                    }
                }
            }
        }

        /// <summary>
        /// Outputs are looked up by the filter's rank in detectedFilters. Each output curve gets a
        /// fresh ID from curveIdCounter and carries the source curve's ID.
        /// </summary>
        private void UnpackResult(SortedDictionary<int, ICurve> well, KineticOutputSet algoOutputSet, CommonOutputSet gceOutputSet, ref int curveIdCounter)
        {
            // Only filters present in the well are unpacked, so placeholder slots produce no
            // processed curves.
            foreach (var filterIndex in well.Keys)
            {
                var zeroBasedFilterIndex = detectedFilters.IndexOf(filterIndex);
                var algoOutput = algoOutputSet.Outputs[zeroBasedFilterIndex];

                if (algoOutput.OutputCurves.Count != 0)				
                {
                    for (int i = 0; i < algoOutput.OutputCurves.Count; i++)
                    {
                        var algoOutputCurve = algoOutput.OutputCurves[i];
                        var gceProcessedCurve = OutputMapper.CreateAndFillProcessedCurve(algoOutput, algoOutputCurve, algoOutputSet, curveIdCounter++, new[] { well[filterIndex].ID });

                        // Every output curve except the last is tagged with its index followed by
                        // its DesiredCurveConfig; the last curve carries no tag.
                        if (i < (algoOutput.OutputCurves.Count - 1))
                        {
                            gceProcessedCurve.SetParameter("AdditionalProcessedCurve", i.ToString() + algoOutputCurve.DesiredCurveConfig.ToString());
                        }

                        // NCE values are attached only to curves from actual output curves, not to
                        // the empty fallback below.
                        AttachNCEMatrixOutput(gceProcessedCurve, zeroBasedFilterIndex);

                        gceOutputSet.AddCurve(gceProcessedCurve);
                    }
                }
                else
                {
                    // With no output curves, an empty curve is still emitted, so each input curve
                    // yields at least one processed curve.
                    var algoOutputCurve = new OutputCurve
                    {
                        X = new System.Collections.Generic.List<double>(),
                        Y = new System.Collections.Generic.List<double>()
                    };

                    var processedCurve = OutputMapper.CreateAndFillProcessedCurve(algoOutput, algoOutputCurve, algoOutputSet, curveIdCounter++, new[] { well[filterIndex].ID });
                    gceOutputSet.AddCurve(processedCurve);
                }
            }
        }

        /// <summary>
        /// Left uses crosstalk row 1 at index-1; right uses row 0 at the same index. The first
        /// filter has no left value and the last has no right value. Example with 3 filters: index
        /// 0 gets left "n. def." and right [0][0]; index 2 gets left [1][1] and right "n. def.".
        /// </summary>
        private void AttachNCEMatrixOutput(ProcessedCurve processedCurve, int zeroBasedFilterIndex)
        {
            string value = string.Empty;
            if (zeroBasedFilterIndex > 0)
            {
                // Formatted to four decimals, e.g. 0.005 becomes "0.0050".
                value = kineticInstance.GlobalParameters.CrosstalkFactors[1][zeroBasedFilterIndex - 1].ToString("#0.0000");
            }
            else 
            {
                value = "n. def.";
            }
            processedCurve.SetParameter(Parameters.Output.CurveMeta.NceLeft.Name, value);

            if (zeroBasedFilterIndex < detectedFilters.Count - 1)
            {
                value = kineticInstance.GlobalParameters.CrosstalkFactors[0][zeroBasedFilterIndex].ToString("#0.0000");
            }
            else
            {
                value = "n. def.";
            }
            processedCurve.SetParameter(Parameters.Output.CurveMeta.NceRight.Name, value);
        }

        public void Initialize() { }

        /// <summary>
        /// Drops the Kinetic instance; Evaluate creates a new one on its next call.
        /// </summary>
        public void Terminate()
        {
            kineticInstance = null;
        }

        #endregion

        #endregion
    }
}
