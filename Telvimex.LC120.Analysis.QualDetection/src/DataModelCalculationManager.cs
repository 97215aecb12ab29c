/*
 * Derives, for each qualitative detection row, a gene type, a combined target/internal-control
 * result and a set of failure flags, then marks the model dirty. ManageAdvancedCalculation drives
 * the work: it suspends list-change events and data-source change handling, runs
 * PerformGeneTypeCalculation, then UpdateFailure, optionally finishes model initialization, and
 * then re-enables events and resets bindings. Gene types must be set before combined results,
 * because the target lookup and ResolveCombinedResult both read GeneType. A row finds its internal
 * controls in one of two ways: by a configured internal control dye, matched on position or
 * replicate, or, when no dye is set, by the gene settings' InternalControl link and the sample
 * name.
 */
using System;
using System.ComponentModel;
using System.Linq;
using log4net;
using Telvimex.LC120.Analysis.QualDetection.DataModel;
using Telvimex.LC120.Infrastructure.Common.Analysis;
using Telvimex.LC120.Infrastructure.Common.AnalysisModel;
using Telvimex.LC120.Infrastructure.Interface;
using Telvimex.LC120.Infrastructure.Interface.Constants;
using Telvimex.LC120.Infrastructure.Interface.Services;

namespace Telvimex.LC120.Analysis.QualDetection
{
    /// <summary>
    /// Manages calculations of qualdetection data
    /// </summary>
    public class DataModelCalculationManager : ExtendedDataModelCalculationManager<QualDetectionDataModel, QualDetectionDataSource, QualDetectionSettings, QualDetectionGeneSettings, QualDetectionSampleSettings>
    {
        /// <summary>
        /// Held alongside the base class's copy. HandleDataSourceItemChanged writes through this
        /// field, while ManageAdvancedCalculation uses the inherited DirtyStateManager property.
        /// </summary>
        private readonly IDirtyStateManager dirtyStateManager;
        private static readonly ILog log = LogManager.GetLogger(typeof(DataModelCalculationManager));
       
        /// <summary>
        /// Initializes a new instance of the <see cref="DataModelCalculationManager"/> class.
        /// </summary>
        /// <param name="qualDetectionDataModel">The qual detection data model.</param>
        /// <param name="dirtyStateManager">The dirty state manager.</param>
        public DataModelCalculationManager(QualDetectionDataModel qualDetectionDataModel, IDirtyStateManager dirtyStateManager)
            : base(qualDetectionDataModel, dirtyStateManager)
        {
            // This check runs only after the base constructor has already received the argument.
            if (dirtyStateManager == null) throw new ArgumentNullException(nameof(dirtyStateManager));
            this.dirtyStateManager = dirtyStateManager;
        }



        /// <summary>
        /// Updates this instance.
        /// </summary>
        public override void Update()
        {
            // Adds nothing to the base update; it exists only as an override point.
            base.Update();

        }

        /// <summary>
        /// Updates the gene settings.
        /// </summary>
        protected override void UpdateGeneSettings()
        {
            base.UpdateGeneSettings();
            // Runs after the base update so it sees the refreshed gene settings. It clears any
            // InternalControl link that names a gene no other setting has.
            SynchronizeInternalControlSettings();
        }

        /// <summary>
        /// Manages the advanced calculation.
        /// </summary>
        /// <param name="finishInitialization">if set to <c>true</c> [finish initialization].</param>
        protected override void ManageAdvancedCalculation(bool finishInitialization)
        {
            // Cleared for the whole calculation so the row writes below (GeneType, CombinedResult,
            // FailureType) do not go through the change handling this flag guards. The finally
            // block restores it even when a step throws.
            HandleDataSourceChange = false;

            try
            {
                // Suppresses a ListChanged notification for every property written on every row. A
                // single ResetBindings call after the loop replaces them.
                DataModel.DataSource.RaiseListChangedEvents = false;

                // Combined results depend on the GeneType values this call writes, so it must come
                // before any other result step.
                PerformGeneTypeCalculation();
                UpdateFailure();

                if (finishInitialization)
                {
                    // Runs after all rows carry their calculated values and before events are
                    // re-enabled.
                    DataModel.FinishInitialization();
                }

                DataModel.DataSource.RaiseListChangedEvents = true;
                // Because per-item notifications were off, bound views only learn of the new
                // values through this full reset.
                DataModel.DataSource.ResetBindings();
                // The model is marked dirty after every advanced calculation, whether or not any
                // value actually changed.
                DirtyStateManager.IsDirty = true;
            }
            finally
            {
                HandleDataSourceChange = true;
            }
        }

        /// <summary>
        /// Managers the base calculation.
        /// </summary>
        /// <param name="finishInitialization">if set to <c>true</c> [finish initialization].</param>
        protected override void ManageBaseCalculation(bool finishInitialization)
        {
            // The base calculation only brackets UpdateDataSources with event suppression. It
            // neither resets bindings nor touches HandleDataSourceChange or the dirty state.
            DataModel.DataSource.RaiseListChangedEvents = false;
            UpdateDataSources();
            DataModel.DataSource.RaiseListChangedEvents = true;
        }

        /// <summary>
        /// Handles the data source item changed.
        /// </summary>
        /// <param name="propertyDescriptor">The property descriptor.</param>
        /// <param name="changedDataSource">The changed data source.</param>
        protected override void HandleDataSourceItemChanged(PropertyDescriptor propertyDescriptor, QualDetectionDataSource changedDataSource)
        {
            base.HandleDataSourceItemChanged(propertyDescriptor, changedDataSource);

            // A null descriptor, as sent for list-level changes, skips the extra check.
            if (propertyDescriptor != null)
            {
                // Only a colour change marks the model dirty here; anything else is left to the
                // base handling.
                if (propertyDescriptor.Name == "Color")
                {
                    dirtyStateManager.IsDirty = true;
                }
            }
        }

        /// <summary>
        /// Performs the gene type calculation.
        /// </summary>
        private void PerformGeneTypeCalculation()
        {
            // Every row gets a gene type, including excluded ones, which are set to null.
            foreach (var dataSource in DataModel.DataSource)
            {
                CalculateGeneType(dataSource);
            }

            // Without measured data, combined results are not recalculated, and any earlier
            // CombinedResult values stay as they were.
            if (DataModel.HasMeasuredData)
            {
                foreach (var graph in this.DataModel.DataSource)
                {
                    CalculateCombinedResult(graph);
                }
            }
        }

        /// <summary>
        /// Updates the failure.
        /// </summary>
        private void UpdateFailure()
        {
            // As with combined results, FailureType values are left untouched when there is no
            // measured data.
            if (DataModel.HasMeasuredData)
            {
                foreach (var dataSource in DataModel.DataSource)
                {
                    dataSource.FailureType = this.ResolveFailure(dataSource, DataModel.FailureSettings);
                }
                log.Debug("Failure state updated.");
            }
        }

        /// <summary>
        /// Resolves the failure of the data source.
        /// </summary>
        /// <param name="dataSource">The data source.</param>
        /// <param name="failureSettings">The failure settings.</param>
        /// <returns></returns>
        private FailureTypes? ResolveFailure(QualDetectionDataSource dataSource, FailureSettings failureSettings)
        {
            if (dataSource == null)
            {
                throw new ArgumentNullException(nameof(dataSource));
            }

            if (failureSettings == null)
            {
                throw new ArgumentNullException(nameof(failureSettings));
            }

            // Starts at None, so a non-excluded row with no violations reports None, while an
            // excluded row reports null.
            FailureTypes? failureTypes = FailureTypes.None;
            if (dataSource.Excluded)
            {
                failureTypes = null;
            }
            else
            {
                // Sample types are compared as description strings, so rows must carry exactly the
                // text GetDescription returns. The checks are independent and OR-ed together: for
                // example, a positive control called Negative with Cq above MaxCqForPositive gets
                // PosIsNegative | MaxCqForPositive.
                if (dataSource.SampleType == SampleType.PositiveControl.GetDescription() && dataSource.Call == CallValues.Negative)
                {
                    failureTypes |= FailureTypes.PosIsNegative;
                }

                if (dataSource.SampleType == SampleType.NegativeControl.GetDescription() && dataSource.Call == CallValues.Positive)
                {
                    failureTypes |= FailureTypes.NegIsPositive;
                }

                if (dataSource.SampleType == SampleType.NegativeReverseControl.GetDescription() && dataSource.Call == CallValues.Positive)
                {
                    failureTypes |= FailureTypes.NRCIsPositive;
                }

                if (dataSource.SampleType == SampleType.Standard.GetDescription() && dataSource.Call == CallValues.Negative)
                {
                    failureTypes |= FailureTypes.StandardIsNegative;
                }

                if (dataSource.SampleType == SampleType.PositiveControl.GetDescription() && dataSource.Cq > failureSettings.MaxCqForPositive)
                {
                    failureTypes |= FailureTypes.MaxCqForPositive;
                }
                if (dataSource.SampleType == SampleType.NegativeControl.GetDescription() && dataSource.Cq < failureSettings.MinCqForNegative)
                {
                    failureTypes |= FailureTypes.MinCqForNegative;
                }
                if (dataSource.SampleType == SampleType.NegativeReverseControl.GetDescription() && dataSource.Cq < failureSettings.MinCqForNRC)
                {
                    failureTypes |= FailureTypes.MinCqForNRC;
                }

                // The group is every non-excluded row with the same Replicate and GeneName,
                // including this row. A null Call counts as a distinct value, so calls {Positive,
                // null} give a count of 2 and set the flag, just as {Positive, Negative} would.
                if (!string.IsNullOrEmpty(dataSource.Replicate))
                {
                    if (DataModel.DataSource.Where(x =>
                        !x.Excluded && dataSource.Replicate == x.Replicate && dataSource.GeneName == x.GeneName)
                        .Select(x => x.Call).Distinct().Count() > 1)
                    {
                        ///replicate group has mixed CallValues.
                        failureTypes |= FailureTypes.InconsistentReplicateGroupCallViolation;
                    }
                }
            }
            return failureTypes;
        }

        


        /// <summary>
        /// Calculates the type of the gene.
        /// </summary>
        /// <param name="graph">The graph.</param>
        private void CalculateGeneType(QualDetectionDataSource graph)
        {
            // Stays null for excluded rows and for genes that neither reference nor are referenced
            // as an internal control.
            GeneType? geneType = null;
            if (!graph.Excluded)
            {
                // With no internal control dye, the type comes from gene settings. If settings A
                // has InternalControl "IC" and settings IC has none, IC rows become
                // InternalControl, A rows become Target, and an unlinked gene B stays null.
                if (string.IsNullOrEmpty(DataModel.InternalControlDye))
                {
                    var relatedGeneSettings = this.DataModel.GeneSettings.FirstOrDefault(x => x.GeneName == graph.GeneName);
                    if (relatedGeneSettings != null)
                    {
                        // The gene's own settings are removed before searching for references. A
                        // gene that names itself as internal control therefore becomes Target, not
                        // InternalControl. A gene that is referenced by another gene and also has
                        // its own link becomes InternalControl, because that test comes first.
                        var geneSettingses = this.DataModel.GeneSettings.Except(new[] { relatedGeneSettings });
                        if (geneSettingses.Any(x => x.InternalControl == relatedGeneSettings.GeneName))
                        {
                            geneType = GeneType.InternalControl;
                        }
                        else if (!string.IsNullOrEmpty(relatedGeneSettings.InternalControl))
                        {
                            geneType = GeneType.Target;
                        }
                    }
                }
                else
                {
                    // In dye mode, every non-excluded row on the internal control dye counts as
                    // InternalControl and every other row counts as Target, regardless of gene
                    // settings.
                    geneType = graph.DyeName == DataModel.InternalControlDye ? GeneType.InternalControl : GeneType.Target;
                }
            }
            graph.GeneType = geneType;
        }

        /// <summary>
        /// Calculates the combined result.
        /// </summary>
        /// <param name="graph">The graph.</param>
        private void CalculateCombinedResult(QualDetectionDataSource graph)
        {
            // Positive, negative, negative reverse control and standard rows always get a null
            // combined result. Only sample rows are resolved.
            if (graph.SampleType == SampleType.PositiveControl.GetDescription())
            {
                graph.CombinedResult = null;
                return;
            }
            if (graph.SampleType == SampleType.NegativeControl.GetDescription())
            {
                graph.CombinedResult = null;
                return;
            }
            if (graph.SampleType == SampleType.NegativeReverseControl.GetDescription())
            {
                graph.CombinedResult = null;
                return;
            }
            if (graph.SampleType == SampleType.Standard.GetDescription())
            {
                graph.CombinedResult = null;
                return;
            }
            var relatedGene = graph.GeneSettings;

            // Rows without a replicate are resolved on their own. Rows with a replicate are
            // resolved as a group, so every member sharing Replicate and GeneSettings gets the
            // same group result.
            if (string.IsNullOrEmpty(graph.Replicate))
            {
                var internelControls = this.GetRelatedInternalControlDataSources(graph, relatedGene);
                graph.CombinedResult = this.ResolveCombinedResult(graph, internelControls);
            }
            else
            {
                var targets = this.GetRelatedTargetReplicates(graph);
                var internelControls = this.GetRelatedInternalControlReplicates(graph, relatedGene);
                graph.CombinedResult = this.ResolveCombinedResult(targets, internelControls);
            }
        }

        /// <summary>
        /// Gets the related internal control data sources.
        /// </summary>
        /// <param name="graph">The graph.</param>
        /// <param name="relatedGene">The related gene.</param>
        /// <returns></returns>
        private QualDetectionDataSource[] GetRelatedInternalControlDataSources(QualDetectionDataSource graph, QualDetectionGeneSettings relatedGene)
        {
            QualDetectionDataSource[] internelControls;
            // With no dye, controls are rows of the linked internal control gene with the same
            // sample name. In dye mode, they are rows on the internal control dye in the same
            // position.
            if (string.IsNullOrEmpty(this.DataModel.InternalControlDye))
            {
                internelControls = this.DataModel.DataSource.Where(x =>
                        !x.Excluded &&
                        x.GeneName == relatedGene.InternalControl &&
                        x.SampleName == graph.SampleName)
                    .ToArray();
            }
            else
            {
                internelControls = this.DataModel.DataSource.Where(x =>
                        !x.Excluded &&
                        x.DyeName == this.DataModel.InternalControlDye &&
                        x.Position == graph.Position).ToArray();
            }
            return internelControls;
        }

        /// <summary>
        /// Gets the related internal control replicates.
        /// </summary>
        /// <param name="graph">The graph.</param>
        /// <param name="relatedGene">The related gene.</param>
        /// <returns></returns>
        private QualDetectionDataSource[] GetRelatedInternalControlReplicates(QualDetectionDataSource graph, QualDetectionGeneSettings relatedGene)
        {
            QualDetectionDataSource[] internelControls;
            // The no-dye branch matches by sample name exactly as the single-row lookup does. Only
            // the dye branch matches on Replicate instead of Position.
            if (string.IsNullOrEmpty(this.DataModel.InternalControlDye))
            {
                internelControls = this.DataModel.DataSource.Where(x =>
                        !x.Excluded &&
                        x.GeneName == relatedGene.InternalControl &&
                        x.SampleName == graph.SampleName)
                    .ToArray();
            }
            else
            {
                internelControls = this.DataModel.DataSource.Where(x =>
                        !x.Excluded &&
                        x.DyeName == this.DataModel.InternalControlDye &&
                        x.Replicate == graph.Replicate).ToArray();
            }
            return internelControls;
        }

        /// <summary>
        /// Resolves the combined result.
        /// </summary>
        /// <param name="graph">The graph.</param>
        /// <param name="internelControls">The internel controls.</param>
        /// <returns></returns>
        private CombinedResult? ResolveCombinedResult(QualDetectionDataSource graph, QualDetectionDataSource[] internelControls)
        {
            // Only Target rows with a call can get a result; every other case returns null.
            CombinedResult? combinedResult = null;
            if (graph.GeneType == GeneType.Target)
            {
                if (graph.Call.HasValue)
                {
                    // With no related control, the result stays null whatever the target call is.
                    if (internelControls.Length == 0)
                    {
                        if (graph.Call != CallValues.Positive && graph.Call != CallValues.Negative)
                        {
                            combinedResult = null;
                        }
                    }
                    else if (internelControls.Length == 1 && graph.Position == internelControls[0].Position)
                    {
                        var relatedInternelControl = internelControls[0];
                        if (graph.Call == CallValues.Positive)
                        {
                            // A positive target is Positive only if its control has a Positive or
                            // Negative call. If the control has no call, the result is null.
                            if (relatedInternelControl.Call != CallValues.Positive && relatedInternelControl.Call != CallValues.Negative)
                            {
                                combinedResult = null;
                            }
                            else
                            {
                                combinedResult = CombinedResult.Positive;
                            }
                        }
                        else if (graph.Call == CallValues.Negative)
                        {
                            // A negative target needs a positive control to be Negative. If the
                            // control is also Negative, the result is Invalid; if the control has
                            // no call, the result is null.
                            if (relatedInternelControl.Call == CallValues.Positive)
                            {
                                combinedResult = CombinedResult.Negative;
                            }
                            else if (relatedInternelControl.Call == CallValues.Negative)
                            {
                                combinedResult = CombinedResult.Invalid;
                            }
                        }
                    }
                    else if (graph.Call == CallValues.Positive)
                    {
                        if (internelControls.All(x => x.Call == CallValues.Positive || x.Call == CallValues.Negative))
                        {
                            combinedResult = CombinedResult.Positive;
                        }
                    }
                    else if (graph.Call == CallValues.Negative)
                    {
                        // For example, a negative target with controls {Positive, Negative} falls
                        // through to Invalid, and so does any mix containing a control with no
                        // call.
                        if (internelControls.All(x => x.Call == CallValues.Positive))
                        {
                            combinedResult = CombinedResult.Negative;
                        }
                        else if (internelControls.All(x => x.Call == CallValues.Negative))
                        {
                            combinedResult = CombinedResult.Invalid;
                        }
                        else
                        {
                            combinedResult = CombinedResult.Invalid;
                        }
                    }
                }
            }
            return combinedResult;
        }

        /// <summary>
        /// Resolves the combined result.
        /// </summary>
        /// <param name="graphs">The graphs.</param>
        /// <param name="internelControls">The internel controls.</param>
        /// <returns></returns>
        private CombinedResult? ResolveCombinedResult(QualDetectionDataSource[] graphs, QualDetectionDataSource[] internelControls)
        {
            CombinedResult? combinedResult = null;
            // An empty target array passes All but fails the Any test below, so it yields null.
            if (graphs.All(x => x.GeneType == GeneType.Target))
            {
                if (graphs.Any(x => x.Call.HasValue))
                {
                    // With no related controls, the group result stays null.
                    if (internelControls.Length > 0)
                    {
                        if (graphs.All(x => x.Call == CallValues.Positive))
                        {
                            // All targets positive gives a positive result as long as at least one
                            // internal control has a call. For example, targets {P,P} with
                            // controls {N, null} give Positive.
                            if (internelControls.Any(x => x.Call == CallValues.Positive)
                                || internelControls.Any(x => x.Call == CallValues.Negative))
                            {
                                combinedResult = CombinedResult.Positive;
                            }
                        }
                        else if (graphs.All(x => x.Call == CallValues.Negative))
                        {
                            // Negative targets with all controls Positive give Negative, and with
                            // all controls Negative give Invalid.
                            if (internelControls.All(x => x.Call == CallValues.Positive))
                            {
                                combinedResult = CombinedResult.Negative;
                            }
                            else if (internelControls.All(x => x.Call == CallValues.Negative))
                            {
                                combinedResult = CombinedResult.Invalid;
                            }
                            else if (internelControls.Any(x => x.Call == CallValues.Positive))
                            {
                                if (internelControls.Any(x => x.Call == CallValues.Negative))
                                {
                                    combinedResult = CombinedResult.Invalid;
                                }
                            }
                        }
                        else
                        {
                            // Mixed target calls, such as {Positive, Negative} or {Positive,
                            // null}, always give Invalid.
                            combinedResult = CombinedResult.Invalid;
                        }
                    }
                }
            }
            return combinedResult;
        }

        /// <summary>
        /// Gets the related target replicates.
        /// </summary>
        /// <param name="graph">The graph.</param>
        /// <returns></returns>
        private QualDetectionDataSource[] GetRelatedTargetReplicates(QualDetectionDataSource graph)
        {
            // Only non-excluded Target rows are counted. The row being resolved is included only
            // if it meets the same conditions, and GeneSettings is compared with ==.
            var targets = this.DataModel.DataSource.Where(x =>
                    !x.Excluded &&
                    x.GeneType == GeneType.Target &&
                    x.Replicate == graph.Replicate &&
                    x.GeneSettings == graph.GeneSettings)
                .ToArray();
            return targets;
        }

        /// <summary>
        /// Synchronizes the internal control settings.
        /// </summary>
        private void SynchronizeInternalControlSettings()
        {
            // Whatever the order of the loop, a link is cleared only when no other setting has the
            // linked gene's name. For example, settings A with InternalControl "X", where no
            // setting is named X, gets null, and a setting that links to itself is also cleared.
            foreach (var geneSetting in this.DataModel.GeneSettings)
            {
                if (!string.IsNullOrEmpty(geneSetting.InternalControl))
                {
                    var others = this.DataModel.GeneSettings.Except(new[] { geneSetting });
                    if (others.All(x => x.GeneName != geneSetting.InternalControl))
                    {
                        geneSetting.InternalControl = null;
                    }
                }
            }
        }
    }
}
