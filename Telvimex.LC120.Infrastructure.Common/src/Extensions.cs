using System;
using System.Collections.Generic;
using System.Linq;
using Telvimex.LC120.Infrastructure.Interface;
using Telvimex.LC120.Infrastructure.Interface.DomainModel;
using Telvimex.LC120.Infrastructure.Common.Properties;

namespace Telvimex.LC120.Infrastructure.Common
{
    /// <summary>
    /// Provides extensions for domain model entities.
    /// </summary>
    public static class Extensions
    {
        /// <summary>
        /// Gets the fact graphs by replicate.
        /// </summary>
        /// <param name="dimExperiment">The dim experiment.</param>
        /// <returns>A dictionary under the replicate names, a serie of fact graphs is provided.</returns>
        [System.Diagnostics.CodeAnalysis.SuppressMessage(
            "Microsoft.Design",
            "CA1006:DoNotNestGenericTypesInMemberSignatures",
            Justification = "IEnumerable used instead of array.")]
        public static Dictionary<string, IEnumerable<FactGraph>> GetFactGraphsByReplicate(this DimExperiment dimExperiment)
        {
            Dictionary<string, IEnumerable<FactGraph>> result = new Dictionary<string, IEnumerable<FactGraph>>();

            if (dimExperiment != null)
            {
                List<List<DimReaction>> reactionGroups = new List<List<DimReaction>>();
                // Positions are sorted numerically, so "10" comes after "2". int.Parse throws if a
                // position name is not an integer, and the query runs lazily, so that exception
                // surfaces in the foreach below.
                var orderedReactions = from r in dimExperiment.DimReaction
                                       orderby int.Parse(r.DimPosition.Name, System.Globalization.CultureInfo.InvariantCulture)
                                       select r;

                foreach (var reaction in orderedReactions)
                {
                    // A default reaction always gets a group of its own and is never merged, even
                    // with another default reaction.
                    if (reaction.IsDefault())
                    {
                        List<DimReaction> reactionGroup = new List<DimReaction>();
                        reactionGroup.Add(reaction);
                        reactionGroups.Add(reactionGroup);
                    }
                    else
                    {
                        bool foundGroup = false;
                        foreach (List<DimReaction> reactionGroup in reactionGroups)
                        {
                            // A reaction is compared only against the first member of each group,
                            // so groups are formed against the first reaction seen, not against
                            // every member. The first matching group in creation order wins.
                            if (reactionGroup[0].IsReplicateOf(reaction))
                            {
                                reactionGroup.Add(reaction);
                                foundGroup = true;
                                break;
                            }
                        }

                        if (!foundGroup)
                        {
                            List<DimReaction> reactionGroup = new List<DimReaction>();
                            reactionGroup.Add(reaction);
                            reactionGroups.Add(reactionGroup);
                        }
                    }
                }

                foreach (List<DimReaction> reactionGroup in reactionGroups)
                {
                    List<FactGraph> replicates = new List<FactGraph>();
                    foreach (var dimReaction in reactionGroup)
                    {
                        replicates.AddRange(dimReaction.FactGraph);
                    }

                    // Each group is keyed by the position name of its first member, the lowest
                    // position in it because reactions were visited in position order.
                    // Dictionary.Add throws on a duplicate key, so position names must be unique
                    // within an experiment.
                    result.Add(reactionGroup[0].DimPosition.Name, replicates);
                }
            }

            return result;
        }

        /// <summary>
        /// Gets the first amplification step's final cycle. This is needed for LineCharts if the
        /// first step of a thermal profile is a final ampifcation and has more than 1 iteration.
        /// In this case datapoints would be collapsed because all points had the same
        /// position index because calculated from 1 iteration only.
        /// </summary>
        /// <param name="experiment">The experiment.</param>
        /// <returns>
        ///  Null if the experiment has no reactions, no thermal profile or no amplification step.
        /// </returns>
        public static int? GetFirstAmplificationStepFinalCycle(this DimExperiment experiment)
        {
            if (experiment == null)
            {
                throw new ArgumentNullException("experiment");
            }

            int? result = null;

            // An experiment without reactions gives null even when it has a run and a profile.
            // Only the first run is looked at.
            var firstReaction = experiment.DimReaction.FirstOrDefault();

            if (firstReaction != null)
            {
                DimRun dimRun = experiment.DimRun.FirstOrDefault();

                if (dimRun != null && dimRun.ThermalProfile != null)
                {
                    // A step is treated as amplification only when its category name equals the
                    // enum name. The lowest-numbered such step is the first one.
                    var amplificationSteps = (from s in dimRun.ThermalProfile.Step
                                              where s.DimCategory != null && s.DimCategory.Name == Interface.Constants.AcquisitionMode.Single.ToString()
                                              orderby s.Number
                                              select s).ToArray();

                    if (amplificationSteps.Any())
                    {
                        // Get fist amplification step
                        var amplificationStep = amplificationSteps.First();

                        // Get thermal program of first amplfication step
                        var tp = amplificationStep.ThermalProgram;

                        // Find the first looping step of the thermal program
                        var stepAfterAmplificationStep = tp.Step.OrderBy(s => s.Number).FirstOrDefault(s => s.Type == Interface.Constants.StepType.StepWithLoop.ToString());

                        // Get repeat+1 information (for 1 repeat, 2 steps are to be executed. So repeat+1 gives actually the right amplification-cycle index)
                        if (stepAfterAmplificationStep == null || stepAfterAmplificationStep.Repeat == null || stepAfterAmplificationStep.Repeat == 0)
                        {
                            result = 1;
                        }
                        else
                        {
                            result = stepAfterAmplificationStep.Repeat.Value + 1;
                        }
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Gets the melting points to leave out from a linechart if for this experiment
        /// only a few melting points are recorded (e.g. 2).
        /// </summary>
        /// <param name="experiment">The experiment.</param>
        /// <param name="meltingStepNumber">The melting step number.</param>
        /// <returns>The number of melting points to leave out.</returns>
        public static int GetMeltingPointsToLeaveOut(this DimExperiment experiment, int? meltingStepNumber)
        {
            int result = 0;

            if (meltingStepNumber != null)
            {
                // GetMeltingSteps throws for a null experiment, so this method throws too, even
                // though it does not check the argument itself.
                var meltingSteps = experiment.GetMeltingSteps();
                // GetMeltingSteps returns null rather than an empty sequence when there are no
                // reactions, no run or no profile, so null has to be checked here.
                var meltingStep = meltingSteps != null ? meltingSteps.FirstOrDefault(s => s.Number == meltingStepNumber) : null;

                if (meltingStep != null)
                {
                    // Points are left out only when the acquisition interval is strictly greater
                    // than the threshold setting. A null interval, an unknown step number or a
                    // missing step always gives 0.
                    if (meltingStep.AcquisitionInterval != null &&
                        meltingStep.AcquisitionInterval > Settings.Default.MeltingAcquisitionIntervalThreshold)
                    {
                        result = Settings.Default.ChartLeftOutMeltingPointsCount;
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Gets the melting step's id based on the number of the selected melting step.
        /// </summary>
        /// <param name="experiment">The experiment.</param>
        /// <param name="meltingStepNumber">The melting step number.</param>
        /// <returns>The id of the melting step.</returns>
        public static Guid? GetMeltingStepId(this DimExperiment experiment, int? meltingStepNumber)
        {
            Guid? result = null;

            if (meltingStepNumber != null)
            {
                var meltingSteps = experiment.GetMeltingSteps();
                // If two melting steps share the same number, the first one in the profile's step
                // order is used.
                var meltingStep = meltingSteps != null ? meltingSteps.FirstOrDefault(s => s.Number == meltingStepNumber) : null;

                if (meltingStep != null)
                {
                    result = meltingStep.ID;
                }
            }

            return result;
        }

        /// <summary>
        /// Gets the melting steps.
        /// </summary>
        /// <param name="experiment">The experiment.</param>
        /// <returns>
        /// A collection of <see cref="Step" />s.
        /// </returns>
        public static IEnumerable<Step> GetMeltingSteps(this DimExperiment experiment)
        {
            if (experiment == null)
            {
                throw new ArgumentNullException("experiment");
            }

            // If there are no reactions, no run or no thermal profile, the method returns null. If
            // a profile exists but has no melting steps, it returns an empty array.
            var firstReaction = experiment.DimReaction.FirstOrDefault();

            if (firstReaction != null)
            {
                DimRun dimRun = experiment.DimRun.FirstOrDefault();

                if (dimRun != null && dimRun.ThermalProfile != null)
                {
                    var meltingSteps = (from s in dimRun.ThermalProfile.Step
                                        where s.DimCategory != null && s.DimCategory.Name == Interface.Constants.AcquisitionMode.Continuous.ToString()
                                        orderby s.Number
                                        select s).ToArray();
                    return meltingSteps;
                }
            }

            return null;
        }

        /// <summary>
        /// Extracts the clean melting curve.
        /// </summary>
        /// <param name="factGraph">The fact graph to get the melting curve from.</param>
        /// <param name="filterMelting">If set to <c>true</c> only values of a specific step are returned.</param>
        /// <param name="meltingStepId">The id of the melting step if filterMelting is set to true.</param>
        /// <returns>A collection of datapoints found on the factgraph's melting values.</returns>
        public static IEnumerable<Core.DoublePoint> ExtractMeltingCurve(this FactGraph factGraph, bool filterMelting, Guid? meltingStepId)
        {
            var dataPoints = new List<Core.DoublePoint>();

            // Values come back in the collection's own order. They are not sorted by temperature.
            var query = factGraph.FactMeltingValue.Where(
                m =>
                {
                    // A step id is only applied when filtering is on. If filterMelting is true but
                    // meltingStepId is null, every melting value is returned.
                    if (filterMelting && meltingStepId != null)
                    {
                        return m.StepID == meltingStepId;
                    }
                    else
                    {
                        return true;
                    }
                });

            foreach (var mv in query)
            {
                var p = new Core.DoublePoint();
                // A null temperature or fluorescence becomes 0, so the point is still plotted, at
                // the axis origin, and is not skipped. The point count always equals the number of
                // values that passed the filter.
                p.X = mv.Temperature != null ? (double)mv.Temperature : 0;
                p.Y = mv.Fluorescence != null ? (double)mv.Fluorescence : 0;
                if (mv.Time != null)
                {
                    // Time is read as seconds. When Time is null, XTime keeps the default value of
                    // a new DoublePoint.
                    p.XTime = TimeSpan.FromSeconds((double)mv.Time);
                }

                dataPoints.Add(p);
            }

            return dataPoints;
        }

        /// <summary>
        /// Checks whether the reaction is a default reaction.
        /// </summary>
        /// <param name="dimReaction">The reaction to check.</param>
        /// <returns>
        /// True, if the reaction is a default, false if not.
        /// </returns>
        public static bool IsDefault(this DimReaction dimReaction)
        {
            bool result = false;

            if (dimReaction != null)
            {
                if (string.IsNullOrWhiteSpace(dimReaction.SampleDescription))
                {
                    if (dimReaction.DimCondition == null || string.IsNullOrWhiteSpace(dimReaction.DimCondition.Name))
                    {
                        // DimCategory is dereferenced without a null check. A reaction only counts
                        // as default when it has no sample description, no named condition and
                        // category business key 0, and none of its graphs carries a defined gene.
                        if (dimReaction.DimCategory.BusinessKey == 0)
                        {
                            result = true;

                            // Any graph with a defined gene stops the reaction from being default.
                            // The loop does not stop early, but the result cannot become true
                            // again.
                            foreach (FactGraph fg in dimReaction.FactGraph)
                            {
                                if (fg.DimGene.IsDefined == true)
                                {
                                    result = false;
                                }
                            }
                        }
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Checks whether the reaction is a replicate of another.
        /// </summary>
        /// <param name="dimReaction">The reaction.</param>
        /// <param name="other">The other reaction.</param>
        /// <returns>True if the reaction is a replicate of another, false otherwise.</returns>
        public static bool IsReplicateOf(this DimReaction dimReaction, DimReaction other)
        {
            bool result = false;

            if (dimReaction != null && other != null)
            {
                bool sampleDescriptionMatch = false;

                // Sample descriptions are compared ordinally, so case and surrounding spaces
                // count. Two blank descriptions also count as a match, whether null, empty or
                // whitespace.
                if (!string.IsNullOrWhiteSpace(dimReaction.SampleDescription) && dimReaction.SampleDescription.Equals(other.SampleDescription, StringComparison.Ordinal))
                {
                    sampleDescriptionMatch = true;
                }
                else if (string.IsNullOrWhiteSpace(dimReaction.SampleDescription) && string.IsNullOrWhiteSpace(other.SampleDescription))
                {
                    sampleDescriptionMatch = true;
                }

                if (sampleDescriptionMatch)
                {
                    bool conditionMatch = false;

                    // A null condition and a condition with a blank name are treated the same. The
                    // second check inside the else-if branch below can never be reached, because
                    // dimReaction.DimCondition is not null there.
                    if (dimReaction.DimCondition == null)
                    {
                        if (other.DimCondition == null)
                        {
                            conditionMatch = true;
                        }
                        else if (string.IsNullOrWhiteSpace(other.DimCondition.Name))
                        {
                            conditionMatch = true;
                        }
                    }
                    else if (other.DimCondition == null)
                    {
                        if (dimReaction.DimCondition == null)
                        {
                            conditionMatch = true;
                        }
                        else if (string.IsNullOrWhiteSpace(dimReaction.DimCondition.Name))
                        {
                            conditionMatch = true;
                        }
                    }
                    else if (string.IsNullOrWhiteSpace(dimReaction.DimCondition.Name) && string.IsNullOrWhiteSpace(other.DimCondition.Name))
                    {
                        conditionMatch = true;
                    }
                    else if (!string.IsNullOrWhiteSpace(dimReaction.DimCondition.Name) && dimReaction.DimCondition.Name.Equals(other.DimCondition.Name, StringComparison.Ordinal))
                    {
                        conditionMatch = true;
                    }

                    if (conditionMatch)
                    {
                        bool categoriesMatch = false;

                        // Categories are compared with ==, which is reference equality unless
                        // DimCategory overloads the operator.
                        if (dimReaction.DimCategory == other.DimCategory)
                        {
                            categoriesMatch = true;
                        }

                        if (categoriesMatch)
                        {
                            result = AreReactionsEqual(dimReaction, other);
                        }
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Checks if two Reactions are equal.
        /// </summary>
        /// <param name="dimReaction">The base reaction to compare.</param>
        /// <param name="other">The reaction to compare against.</param>
        /// <returns>True if the two reactions are equal, false otherwise.</returns>
        private static bool AreReactionsEqual(DimReaction dimReaction, DimReaction other)
        {
            bool result = false;

            // Two reactions without any graphs always count as equal.
            if (dimReaction.FactGraph.Count == 0 && other.FactGraph.Count == 0)
            {
                result = true;
            }
            else
            {
                ICollection<FactGraph> priorityGraphs;
                ICollection<FactGraph> fallbackGraphs;

                // Determine which one has more graphs.
                if (dimReaction.FactGraph.Count > other.FactGraph.Count)
                {
                    priorityGraphs = dimReaction.FactGraph;
                    fallbackGraphs = other.FactGraph;
                }
                else
                {
                    priorityGraphs = other.FactGraph;
                    fallbackGraphs = dimReaction.FactGraph;
                }

                result = true;
                foreach (FactGraph baseGraph in priorityGraphs)
                {
                    // SingleOrDefault throws if the smaller set holds more than one graph whose
                    // gene has the same category as baseGraph.
                    var factGraph = fallbackGraphs.Where(cg => cg.DimGene.DimCategory == baseGraph.DimGene.DimCategory).SingleOrDefault();

                    if (factGraph != null)
                    {
                        if (baseGraph.DimGene.IsDefined == true && factGraph.DimGene.IsDefined == true)
                        {
                            if (baseGraph.DimGene.TargetId.Equals(factGraph.DimGene.TargetId)
                                && (baseGraph.GeneConcentration.Equals(factGraph.GeneConcentration)))
                            {
                                continue;
                            }
                            else
                            {
                                // A mismatch sets the result to false, and the loop keeps going. A
                                // later match cannot set it back to true.
                                result = false;
                            }
                        }
                        else if (baseGraph.DimGene.IsDefined != true && factGraph.DimGene.IsDefined != true)
                        {
                            continue;
                        }
                        else
                        {
                            result = false;
                        }
                    }
                    else
                    {
                        // A graph with no counterpart only breaks equality when its gene is
                        // defined. Graphs present only in the smaller set are never looked at.
                        if (baseGraph.DimGene.IsDefined != null && baseGraph.DimGene.IsDefined == true)
                        {
                            result = false;
                        }
                    }
                }
            }

            return result;
        }
    }
}
