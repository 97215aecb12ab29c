/*
 * Keeps an endpoint genotyping data model's computed results in step with edits made to it. Each
 * sample of a gene is classified by the angle and distance of its two endpoint fluorescence
 * values, and the result is pushed onto the sample's two dye graphs, whose displayed genotype and
 * EPF are then filled in through a lazily created GenotypeResolver. List-changed handlers on the
 * data sources, samples and genes send each edit to a recalculation, an exclusion sync or a
 * genotype rename. The handlers share one order: do nothing unless HandleDataSourceChange is set,
 * suppress list events on all three lists, change the model, restore events, then reset bindings
 * with handling switched off so the reset notifications do not re-enter the handlers.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Telvimex.LC120.Analysis.EndpointGenotyping.Services;
using Telvimex.LC120.Infrastructure.Common.Analysis;
using Telvimex.LC120.Infrastructure.Common.AnalysisModel;
using Telvimex.LC120.Infrastructure.Interface.Constants;
using Telvimex.LC120.Infrastructure.Interface.Services;

namespace Telvimex.LC120.Analysis.EndpointGenotyping
{
    /// <summary>
    /// Manages the DataModel of an analysis
    /// </summary>
    public class DataModelCalculationManager :
        DataModelCalculationManager<
            EndpointGenotypingDataModel,
            EndpointGenotypingDataSource,
            EndpointGenotypingSettings,
            GeneSettings,
            SampleSettings>
    {
        /// <summary>
        /// Color resolver checked for null and stored by the constructor; nothing else in this
        /// class reads it.
        /// </summary>
        private IColorResolvers colorResolvers;
        /// <summary>
        /// Set to dirty after every recalculation or exclusion change, so the analysis is flagged
        /// as having unsaved changes.
        /// </summary>
        private IDirtyStateManager dirtyStateManager;
        /// <summary>
        /// Created on first use by ChangeGenotype or ResolveGraphDisplayedValues and reused
        /// afterwards, so a display name changed through it is seen by every later lookup.
        /// </summary>
        private GenotypeResolver genotypeResolver;
        private IMathService mathService;
        /// <summary>
        /// Used only when a gene's SelectedCycle differs from the graphs' cycle count, to recompute
        /// both EPF values at that cycle.
        /// </summary>
        private IEndpointFluorescenceCalculator endpointFluorescenceCalculator;

        /// <summary>
        /// Initializes a new instance of the <see cref="DataModelCalculationManager" /> class.
        /// </summary>
        /// <param name="endpointGenotypingDataModel">Data model to manage.</param>
        /// <param name="mathServiceInstance">Math service instance.</param>
        /// <param name="dirtyStateManager">DirtyState manager</param>
        /// <param name="colorResolvers">Color resolver service</param>
        /// <param name="endpointFluorescenceCalculatorService">Endpoint fluorescence calculator service</param>
        public DataModelCalculationManager(EndpointGenotypingDataModel endpointGenotypingDataModel,
            IMathService mathServiceInstance,
            IDirtyStateManager dirtyStateManager,
            IColorResolvers colorResolvers,
            IEndpointFluorescenceCalculator endpointFluorescenceCalculatorService) : base(endpointGenotypingDataModel)
        {
            // Three of the dependencies are rejected when null, before any field is set or any
            // handler is attached.
            if (dirtyStateManager == null)
            {
                throw new ArgumentNullException("dirtyStateManager");
            }

            if (mathServiceInstance == null)
            {
                throw new ArgumentNullException("mathServiceInstance");
            }

            if (colorResolvers == null)
            {
                throw new ArgumentNullException("colorResolvers");
            }

            this.mathService = mathServiceInstance;
            this.dirtyStateManager = dirtyStateManager;
            this.colorResolvers = colorResolvers;
            this.endpointFluorescenceCalculator = endpointFluorescenceCalculatorService;

            // These subscriptions make the manager react to sample and gene edits; Dispose removes
            // them again together with the data source handler.
            DataModel.EndpointGenotypingSamples.ListChanged += EndpointGenotypingSamples_ListChanged;
            DataModel.EndpointGenotypingGenes.ListChanged += EndpointGenotypingGenes_ListChanged;
        }

        /// <summary>
        /// Calculations the data source.
        /// </summary>
        private void CalculateDataSource()
        {
            // For each gene, first copy its Removed flag from the gene settings entry of the same
            // name, then reclassify its samples. SingleOrDefault throws if two settings entries
            // share a gene name, and a gene with no entry keeps its current Removed value.
            foreach (var sample in DataModel.EndpointGenotypingGenes)
            {
                // get settings
                var setting = DataModel.Settings.GeneSettings.SingleOrDefault(x => x.GeneName == sample.GeneName);

                // ungreyout sample if it's set in the settings that so
                if (setting != null)
                {
                    sample.Removed = setting.Removed;
                }

                this.CalculateGenotype(sample);
            }
        }

        /// <summary>
        /// Calculates the genotype.
        /// </summary>
        /// <param name="gene">Gene to calculate for</param>
        private void CalculateGenotype(EndpointGenotypingGene gene)
        {
            // Only samples whose GeneName matches belong to this gene; each is classified on its
            // own.
            EndpointGenotypingSample[] samples = DataModel.EndpointGenotypingSamples.Where(x => x.GeneName == gene.GeneName).ToArray();

            foreach (EndpointGenotypingSample sample in samples)
            {
                // Duplicate sample names in the settings make SingleOrDefault throw.
                SampleSettings setting = this.DataModel.Settings.SampleSettings.SingleOrDefault(x => x.SampleName == sample.SampleName);

                // Removed ends up as the setting's value, or false when no setting exists for this
                // sample name.
                sample.Removed = false;
                if (setting != null && sample.Removed != setting.Removed)
                {
                    sample.Removed = setting.Removed;
                }

                GroupType currentGroupType = GroupType.Unknown;
                // A sample is linked to two graphs, one per dye, through Graph1Id and Graph2Id.
                List<EndpointGenotypingDataSource> datasourcesForSample =
                    this.DataModel.DataSource.Where(x => x.GraphId == sample.Graph1Id || x.GraphId == sample.Graph2Id).ToList();

                // Both calculated values are needed for a position in the two-dye plane; if either
                // is missing the sample is marked InsufficientDataQuality.
                if (sample.EPF1Calculated != null && sample.EPF2Calculated != null)
                {
                    // Angle 0 means only dye 1 gives signal and 90 means only dye 2. Example:
                    // EPF1Calculated 3 and EPF2Calculated 4 give atan2(4, 3) ≈ 53.13 degrees at
                    // distance 5. A negative EPF2 with a positive EPF1 gives a negative angle.
                    double angle = this.RadianToDegree(Math.Atan2((double)sample.EPF2Calculated, (double)sample.EPF1Calculated));
                    double distance = Math.Sqrt(Math.Pow(sample.EPF1Calculated.Value, 2.0) + Math.Pow(sample.EPF2Calculated.Value, 2.0));

                    // Distance is tested first, so a weak signal counts as NegativeControl
                    // whatever its angle. With ThresholdValue 5 the point (3, 4) is a negative
                    // control, since 5 <= 5.
                    if (distance <= gene.ThresholdValue)
                    {
                        currentGroupType = GroupType.NegativeControl;
                    }
                    else if (angle < gene.MarkArea1Angle1)
                    {
                        // With, for instance, MarkArea1Angle1 30, UnknownArea1 35, MarkArea2Angle1
                        // 55 and UnknownArea2 60, the angle 53.13 skips this branch and falls into
                        // the mixed branch because 35 < 53.13 < 55.
                        currentGroupType = GroupType.Genotype1;
                    }
                    else if (angle < gene.MarkArea2Angle1 && angle > gene.UnknownArea1)
                    {
                        // Between the two unknown areas both dyes give light: the mixed genotype
                        // (heterozygote); beyond the second one dye 2 alone (genotype 2).
                        currentGroupType = GroupType.MixedGenotype;
                    }
                    else if (angle > gene.UnknownArea2)
                    {
                        // Angles from MarkArea1Angle1 up to UnknownArea1, and from MarkArea2Angle1
                        // up to UnknownArea2, both inclusive, match none of the earlier tests and
                        // fall through to Unknown.
                        currentGroupType = GroupType.Genotype2;
                    }
                    else
                    {
                        currentGroupType = GroupType.Unknown;
                    }
                }
                else
                {
                    currentGroupType = GroupType.InsufficientDataQuality;
                }

                // apply temporary genotype (will be used to resolve the genotype strings)
                sample.GroupTypeCalculated = currentGroupType;
                // Each graph gets the group type before ResolveGraphDisplayedValues runs, because
                // the genotype text and EPF shown for the graph are derived from it.
                datasourcesForSample.ForEach(x =>
                    {
                        x.CalculatedGroupType = sample.GroupTypeCalculated;
                        this.ResolveGraphDisplayedValues(x);
                    });

                // get number of cycles
                int numberOfCycles = datasourcesForSample[0].NumberOfCycles;

                // Needs at least one graph for the sample, since the first graph's cycle count is
                // read by index. When a different cycle is selected, every sample of the gene gets
                // its final GroupType from the cycle-specific pass; otherwise the full-data
                // classification is used as is.
                if (gene.SelectedCycle.HasValue && gene.SelectedCycle != numberOfCycles)
                {
                    this.CalculateCycleSpecificGenotype(gene);
                }
                else
                {
                    sample.GroupType = currentGroupType;
                }

                this.dirtyStateManager.IsDirty = true;
            }
        }

        /// <summary>
        /// Recalculates the data model for a specified cycle.
        /// </summary>
        /// <param name="gene">Gene to use in recalculation.</param>
        private void CalculateCycleSpecificGenotype(EndpointGenotypingGene gene)
        {
            // Reclassifies every sample of the gene, setting only GroupType and EPF1/EPF2;
            // GroupTypeCalculated and the graphs stay as CalculateGenotype left them.
            EndpointGenotypingSample[] samples = DataModel.EndpointGenotypingSamples.Where(x => x.GeneName == gene.GeneName).ToArray();

            foreach (EndpointGenotypingSample sample in samples)
            {
                GroupType currentGroupType = GroupType.Unknown;
                List<EndpointGenotypingDataSource> datasourcesForSample =
                    this.DataModel.DataSource.Where(x => x.GraphId == sample.Graph1Id || x.GraphId == sample.Graph2Id).ToList();

                if (sample.EPF1Calculated != null && sample.EPF2Calculated != null)
                {
                    // The first graph's cycle count decides whether the selected cycle is a
                    // different one.
                    int numberOfCycles = datasourcesForSample[0].NumberOfCycles;
                    bool isOtherCycle = gene.SelectedCycle != null && (gene.SelectedCycle != numberOfCycles);

                    if (isOtherCycle)
                    {
                        // Graph 1 and graph 2 are chosen by matching dye names with the first and
                        // second entries of DyesUsedInAnalysis; Single throws unless exactly one
                        // graph of the sample carries each dye.
                        EndpointGenotypingDataSource graph1 = datasourcesForSample.Single(x => x.DyeName == this.DataModel.DyesUsedInAnalysis[0]);
                        EndpointGenotypingDataSource graph2 = datasourcesForSample.Single(x => x.DyeName == this.DataModel.DyesUsedInAnalysis[1]);

                        sample.EPF1 = this.endpointFluorescenceCalculator.GetEndpointFluorescence(gene.SelectedCycle.Value, graph1.EndpointGenotypingEpfCalculationParameters);
                        sample.EPF2 = this.endpointFluorescenceCalculator.GetEndpointFluorescence(gene.SelectedCycle.Value, graph2.EndpointGenotypingEpfCalculationParameters);
                    }
                    else
                    {
                        // With no other cycle selected, the displayed values are the values
                        // already calculated.
                        sample.EPF1 = sample.EPF1Calculated;
                        sample.EPF2 = sample.EPF2Calculated;
                    }

                    // Same angle and distance classification as in CalculateGenotype, but on
                    // EPF1/EPF2, which may come from the selected cycle. For example, a sample at
                    // (3, 4) at the last cycle can drop under the threshold at an earlier cycle
                    // and become NegativeControl.
                    double angle = this.RadianToDegree(Math.Atan2((double)sample.EPF2, (double)sample.EPF1));
                    double distance = Math.Sqrt(Math.Pow(sample.EPF1.Value, 2.0) + Math.Pow(sample.EPF2.Value, 2.0));

                    if (distance <= gene.ThresholdValue)
                    {
                        currentGroupType = GroupType.NegativeControl;
                    }
                    else if (angle < gene.MarkArea1Angle1)
                    {
                        currentGroupType = GroupType.Genotype1;
                    }
                    else if (angle < gene.MarkArea2Angle1 && angle > gene.UnknownArea1)
                    {
                        currentGroupType = GroupType.MixedGenotype;
                    }
                    else if (angle > gene.UnknownArea2)
                    {
                        currentGroupType = GroupType.Genotype2;
                    }
                    else
                    {
                        currentGroupType = GroupType.Unknown;
                    }
                }
                else
                {
                    // Samples lacking a calculated value keep their previous EPF1/EPF2, since
                    // neither is assigned in this branch.
                    currentGroupType = GroupType.InsufficientDataQuality;
                }

                sample.GroupType = currentGroupType;
            }
        }

        /// <summary>
        /// Changes the genotype by setting the display name used in the grid.
        /// </summary>
        /// <param name="graph">The graph to change.</param>
        private void ChangeGenotype(EndpointGenotypingDataSource graph)
        {
            // The resolver is built on the same DataModel, so renames are tracked per group type
            // for this model.
            if (genotypeResolver == null)
            {
                genotypeResolver = new GenotypeResolver(DataModel);
            }

            // Stores the text typed for the graph as the display name of its calculated group
            // type, so every graph of that type shows the new name after the full recalculation
            // below.
            genotypeResolver.ChangeDisplayName(graph.CalculatedGroupType, graph.Genotype);

            CalculateDataSource();
        }

        /// <summary>
        /// Excludes the sample.
        /// </summary>
        /// <param name="graph">The graph.</param>
        private void ExcludeSample(EndpointGenotypingDataSource graph)
        {
            // The edited graph is refreshed first, so an excluded graph loses its genotype and EPF
            // immediately.
            this.ResolveGraphDisplayedValues(graph);

            // Finds the sample owning the graph through either dye slot; a graph belonging to two
            // samples makes SingleOrDefault throw.
            EndpointGenotypingSample sample =
                DataModel.EndpointGenotypingSamples.SingleOrDefault(x => x.Graph1Id == graph.GraphId || x.Graph2Id == graph.GraphId);

            if (sample != null)
            {
                sample.Excluded = graph.Excluded;

                // The partner graph is the other dye slot of the same sample, so excluding either
                // dye excludes the whole sample and both graphs.
                Guid secondGraphId = sample.Graph1Id == graph.GraphId ? sample.Graph2Id : sample.Graph1Id;
                EndpointGenotypingDataSource secondGraph = DataModel.DataSource.SingleOrDefault(x => x.GraphId == secondGraphId);

                if (secondGraph != null)
                {
                    secondGraph.Excluded = graph.Excluded;
                    this.ResolveGraphDisplayedValues(secondGraph);
                }
            }
        }

        /// <summary>
        /// Excludes the sample by sample class.
        /// </summary>
        /// <param name="sample">The sample to use.</param>
        private void ExcludeSample(EndpointGenotypingSample sample)
        {
            // Pushes the sample's Excluded flag down to its two graphs, refreshing only graphs
            // whose flag actually changes.
            IEnumerable<EndpointGenotypingDataSource> graphs = DataModel.DataSource.Where(x => x.GraphId == sample.Graph1Id || x.GraphId == sample.Graph2Id);
            foreach (EndpointGenotypingDataSource source in graphs)
            {
                if (source.Excluded != sample.Excluded)
                {
                    source.Excluded = sample.Excluded;
                    this.ResolveGraphDisplayedValues(source);
                }
            }
        }

        /// <summary>
        /// Resets the bindings of all data sources.
        /// </summary>
        private void ResetAllDataSources()
        {
            try
            {
                // With HandleDataSourceChange off, the Reset notifications raised by ResetBindings
                // pass through the handlers without starting another recalculation; finally turns
                // it back on even if a reset throws.
                this.HandleDataSourceChange = false;
                DataModel.DataSource.ResetBindings();
                DataModel.EndpointGenotypingSamples.ResetBindings();
                DataModel.EndpointGenotypingGenes.ResetBindings();
            }
            finally
            {
                this.HandleDataSourceChange = true;
            }
        }

        /// <summary>
        /// Resolves the graph displayed values.
        /// </summary>
        /// <param name="graph">The graph to resolve</param>
        private void ResolveGraphDisplayedValues(EndpointGenotypingDataSource graph)
        {
            // Excluded or removed graphs show neither genotype nor EPF, whatever their group type.
            if (graph.Excluded || graph.RemovedBySettings)
            {
                graph.Genotype = null;
                graph.EPF = null;
            }
            else
            {
                if (this.genotypeResolver == null)
                {
                    this.genotypeResolver = new GenotypeResolver(this.DataModel);
                }

                graph.Genotype = this.genotypeResolver.GetGenotype(graph.CalculatedGroupType);

                // InsufficientDataQuality has no case here, so a graph of that type keeps whatever
                // EPF it had.
                switch (graph.CalculatedGroupType)
                {
                    case GroupType.Unknown:
                    case GroupType.Genotype1:
                    case GroupType.Genotype2:
                    case GroupType.MixedGenotype:
                        graph.EPF = graph.EPFCalculated;
                        break;
                    case GroupType.NegativeControl:
                        graph.EPF = null;
                        break;
                }
            }
        }

        /// <summary>
        /// Restore data sources lisst methods;
        /// </summary>
        private void RestoreAllDataSourcesEventRaising()
        {
            // Called before ResetAllDataSources in every flow, so the reset notifications actually
            // reach bound views.
            this.DataModel.DataSource.RaiseListChangedEvents = true;
            this.DataModel.EndpointGenotypingSamples.RaiseListChangedEvents = true;
            this.DataModel.EndpointGenotypingGenes.RaiseListChangedEvents = true;
        }

        /// <summary>
        /// Suppress data sources lisst methods;
        /// </summary>
        private void SuppressAllDataSourcesEventRaising()
        {
            // Stops the three lists from raising ListChanged while calculations change many items,
            // which would otherwise call these handlers once per change.
            this.DataModel.DataSource.RaiseListChangedEvents = false;
            this.DataModel.EndpointGenotypingSamples.RaiseListChangedEvents = false;
            this.DataModel.EndpointGenotypingGenes.RaiseListChangedEvents = false;
        }

        /// <summary>
        /// Repairs potentionally corrupted samples due to an exclusion of one dye graph
        /// </summary>
        private void SynchronizeSamplesExclusion()
        {
            // Graphs are grouped by plate position; only positions holding exactly two graphs, the
            // two dyes, are checked. Example: if one of the two graphs is excluded, graphExcluded
            // is true and the sample found through the first graph's id is marked excluded.
            foreach (IGrouping<string, EndpointGenotypingDataSource> positionGroupage in DataModel.DataSource.GroupBy(x => x.Position))
            {
                if (positionGroupage.Count() == 2 && DataModel.EndpointGenotypingSamples.Count() != 0)
                {
                    bool graphExcluded = positionGroupage.Any(x => x.Excluded);
                    Guid positionId = positionGroupage.First().GraphId;
                    EndpointGenotypingSample sample = DataModel.EndpointGenotypingSamples.SingleOrDefault(x => x.Graph1Id == positionId || x.Graph2Id == positionId);
                    if (sample != null && sample.Excluded != graphExcluded)
                    {
                        sample.Excluded = graphExcluded;
                    }
                }
            }
        }

        /// <summary>
        /// Occurs when a selected data source was changed.
        /// </summary>
        /// <param name="sender">Sender the event.</param>
        /// <param name="e">An <see cref="ListChangedEventArgs" /> instance containing the event data.</param>
        protected override void DataSource_ListChanged(object sender, ListChangedEventArgs e)
        {
            // False while ResetAllDataSources runs, so reset notifications it causes are ignored
            // here.
            if (this.HandleDataSourceChange)
            {
                this.SuppressAllDataSourcesEventRaising();
                bool changes = false;

                switch (e.ListChangedType)
                {
                    // A reset of the data source list reapplies graph exclusions to samples before
                    // recalculating, so the calculation sees consistent Excluded flags.
                    case ListChangedType.Reset:
                        this.SynchronizeSamplesExclusion();
                        this.CalculateDataSource();
                        this.dirtyStateManager.IsDirty = true;
                        changes = true;
                        break;
                    case ListChangedType.ItemChanged:
                        // Property changes are routed by the property's display name; edits to any
                        // other property change nothing.
                        if (e.PropertyDescriptor != null)
                        {
                            var newSource = DataModel.DataSource[e.NewIndex];

                            switch (e.PropertyDescriptor.DisplayName)
                            {
                                // A color edit marks the analysis dirty but needs no recalculation
                                // or rebinding.
                                case "Color":
                                    this.dirtyStateManager.IsDirty = true;
                                    break;
                                case "Excluded":
                                    this.ExcludeSample(newSource);
                                    changes = true;
                                    this.dirtyStateManager.IsDirty = true;
                                    break;
                                case "Genotype":
                                    ChangeGenotype(newSource);
                                    changes = true;
                                    break;
                            }
                        }

                        break;
                }

                // Events come back on before the reset so that the bindings are refreshed, and
                // only when an exclusion or genotype edit or a reset changed the model.
                this.RestoreAllDataSourcesEventRaising();

                if (changes)
                {
                    this.ResetAllDataSources();
                }
            }
        }

        /// <summary>
        /// Occurs when the data source genes has changed.
        /// </summary>
        /// <param name="sender">Sender of the event.</param>
        /// <param name="e">An <see cref="ListChangedEventArgs" /> instance containing the event data.</param>
        private void EndpointGenotypingGenes_ListChanged(object sender, ListChangedEventArgs e)
        {
            if (this.HandleDataSourceChange)
            {
                this.SuppressAllDataSourcesEventRaising();

                switch (e.ListChangedType)
                {
                    case ListChangedType.Reset:
                        this.CalculateDataSource();
                        break;
                    case ListChangedType.ItemChanged:
                        // Reads the gene at the event's index, so this relies on the list order at
                        // the time of the event.
                        EndpointGenotypingGene resetGene = this.DataModel.EndpointGenotypingGenes[e.NewIndex];

                        // A SelectedCycle edit only reclassifies at the new cycle; any other gene
                        // property, such as a threshold or angle, triggers the full
                        // CalculateGenotype, which also refreshes graphs and Removed flags. Unlike
                        // the other handlers, this one matches on Name rather than DisplayName.
                        if (e.PropertyDescriptor != null && e.PropertyDescriptor.Name == "SelectedCycle")
                        {
                            this.CalculateCycleSpecificGenotype(resetGene);
                        }
                        else
                        {
                            this.CalculateGenotype(resetGene);
                        }

                        break;
                }

                this.RestoreAllDataSourcesEventRaising();
                // Bindings are reset and the model marked dirty after every handled gene event,
                // including change types with no case above.
                this.ResetAllDataSources();
                this.dirtyStateManager.IsDirty = true;
            }
        }

        /// <summary>
        /// Occurs when the samples sources was changed.
        /// </summary>
        /// <param name="sender">Sender of the event.</param>
        /// <param name="e">An <see cref="ListChangedEventArgs" /> instance containing the event data.</param>
        private void EndpointGenotypingSamples_ListChanged(object sender, ListChangedEventArgs e)
        {
            if (this.HandleDataSourceChange)
            {
                this.SuppressAllDataSourcesEventRaising();

                switch (e.ListChangedType)
                {
                    case ListChangedType.ItemChanged:
                        if (e.PropertyDescriptor != null)
                        {
                            EndpointGenotypingSample sample = this.DataModel.EndpointGenotypingSamples[e.NewIndex];

                            // Only an Excluded edit on a sample is acted on; it is copied to the
                            // sample's graphs.
                            switch (e.PropertyDescriptor.DisplayName)
                            {
                                case "Excluded":
                                    this.ExcludeSample(sample);
                                    break;
                            }
                        }

                        break;
                }

                this.RestoreAllDataSourcesEventRaising();
                // Bindings are reset after every handled sample event, even ones that changed
                // nothing.
                this.ResetAllDataSources();
            }
        }

        #region IDataModelCalculationManager Members

        /// <summary>
        /// Updates the instance.
        /// </summary>
        public void UpdateInstance()
        {
            // The settings steps come first because CalculateDataSource looks up GeneSettings and
            // SampleSettings by name.
            this.SynchronizeSampleSettings();
            this.SynchronizeGeneSettings();
            this.UpdateSettingBindings();
            this.SuppressAllDataSourcesEventRaising();
            this.CalculateDataSource();
            this.RestoreAllDataSourcesEventRaising();
            this.ResetAllDataSources();
            this.dirtyStateManager.IsDirty = true;
        }

        #endregion

        #region Protected Methods

        /// <summary>
        /// Releases unmanaged and - optionally - managed resources
        /// </summary>
        /// <param name="disposing"><c>true</c> to release both managed and unmanaged resources; <c>false</c> to release only unmanaged resources.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Detaches all three handlers, including the data source handler this class
                // overrides, so a disposed manager no longer reacts to list changes.
                DataModel.DataSource.ListChanged -= this.DataSource_ListChanged;
                DataModel.EndpointGenotypingSamples.ListChanged -= this.EndpointGenotypingSamples_ListChanged;
                DataModel.EndpointGenotypingGenes.ListChanged -= this.EndpointGenotypingGenes_ListChanged;
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Manages the advanced calculation. If it is the first time calculation these also initilize the dye data.
        /// </summary>
        /// <param name="finishInitialization"> if set to <c>true</c> finish initialization.</param>
        protected override void ManageAdvancedCalculation(bool finishInitialization)
        {
            // FinishInitialization runs while list events are still suppressed, so changes it
            // makes to the lists do not reach the handlers until the reset below.
            this.SuppressAllDataSourcesEventRaising();
            this.CalculateDataSource();

            if (finishInitialization)
            {
                DataModel.FinishInitialization();
            }

            this.RestoreAllDataSourcesEventRaising();
            this.ResetAllDataSources();
        }

        /// <summary>
        /// Manages the base calculation of the plate.
        /// </summary>
        /// <param name="finishInitialization">Flag if the data model will be fully constructed.</param>
        protected override void ManageBaseCalculation(bool finishInitialization)
        {
        }

        /// <summary>
        /// Converts an angle from radians to degrees.
        /// </summary>
        /// <param name="angle">The angle in radians.</param>
        /// <returns>
        /// The angle in degrees
        /// </returns>
        private double RadianToDegree(double angle)
        {
            // Example: π/4 radians gives π/4 × 180/π = 45 degrees.
            return angle * (180.0 / Math.PI);
        }
        #endregion
    }
}
