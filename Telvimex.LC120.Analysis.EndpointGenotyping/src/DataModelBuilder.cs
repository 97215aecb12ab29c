/*
 * Builds and refreshes the endpoint genotyping analysis model from an experiment's domain data,
 * and restores it from saved XML-serialized module data. A fresh extraction picks the fact graphs
 * of defined genes and keeps only those that share a position with another graph. Each position
 * with exactly two same-gene dye graphs then becomes one sample carrying two fluorescence values,
 * and each gene with a sample gets one entry with default thresholds and areas. A reload first
 * sets DyesUsedInAnalysis from the saved data, extracts afresh, and overlays saved exclusions,
 * colours, EPF values, gene areas and groups matched by graph id, sample id or gene name;
 * UpdateDataModel(container) then applies saved settings, display names and layout. A refresh from
 * the domain model keeps the user's colours, exclusions and gene parameters by matching graph ids
 * and gene names, refills the bound lists with change events off, and then lets the calculation
 * manager update.
 */
namespace Telvimex.LC120.Analysis.EndpointGenotyping
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing.Drawing2D;
    using System.Globalization;
    using System.Linq;

    using ChartFX.WinForms;

    using Telvimex.LC120.Analysis.EndpointGenotyping.DataModel;
    using Telvimex.LC120.Analysis.EndpointGenotyping.DataModel.Schemas.EpgCalculated;
    using Telvimex.LC120.Analysis.EndpointGenotyping.DataModel.Schemas.EpgGeneral;
    using Telvimex.LC120.Analysis.EndpointGenotyping.Properties;
    using Telvimex.LC120.Analysis.EndpointGenotyping.Services;
    using Telvimex.LC120.Infrastructure.Common.Analysis;
    using Telvimex.LC120.Infrastructure.Common.AnalysisModel;
    using Telvimex.LC120.Infrastructure.Common.Controls.Charts;
    using Telvimex.LC120.Infrastructure.Common.Controls.Grids;
    using Telvimex.LC120.Infrastructure.Common.Controls.Grids.ResultGridBase;
    using Telvimex.LC120.Infrastructure.Common.Controls.HeatMap;
    using Telvimex.LC120.Infrastructure.Common.Controls.LayoutView;
    using Telvimex.LC120.Infrastructure.Common.Controls.LayoutView.Settings;
    using Telvimex.LC120.Infrastructure.Common.Data;
    using Telvimex.LC120.Infrastructure.Common.DataModel;
    using Telvimex.LC120.Infrastructure.Interface.BusinessEntities;
    using Telvimex.LC120.Infrastructure.Interface.Constants;
    using Telvimex.LC120.Infrastructure.Interface.DomainModel;
    using Telvimex.LC120.Infrastructure.Interface.Services;

    /// <summary>
    /// Data model builder for the EPG analysis module.
    /// </summary>
    public class DataModelBuilder : AnalysisDataModelBuilder<EndpointGenotypingDataModel, EndpointGenotypingDataSource, EndpointGenotypingSettings, GeneSettings, SampleSettings, EndpointGenotypingDataContainer, DataModelCalculationManager>
    {
        /// <summary>
        /// The logger.
        /// </summary>
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger(typeof(DataModelBuilder));

        /// <summary>
        /// The color resolvers.
        /// </summary>
        private IColorResolvers colorResolvers;

        /// <summary>
        /// The experiment information service.
        /// </summary>
        private IExperimentInformationService experimentInformationService;

        /// <summary>
        /// The math service.
        /// </summary>
        private IMathService mathService;

        /// <summary>
        /// The data model deserializer.
        /// </summary>
        private IEpgDataModelDeserializer dataModelDeserializer;

        /// <summary>
        /// The endpoint fluorescence calculator.
        /// </summary>
        private IEndpointFluorescenceCalculator endpointFluorescenceCalculator;

        /// <summary>
        /// The dyes in order.
        /// </summary>
        private IEnumerable<string> dyesUsedInAnalysis;

        /// <summary>
        /// Initializes a new instance of the <see cref="DataModelBuilder"/> class.
        /// </summary>
        /// <param name="domainModelContainer">The container for original data model.</param>
        /// <param name="mathService">The provides methods for core math calculations.</param>
        /// <param name="experimentInformationService">The experiment information service.</param>
        /// <param name="dataModelDeserializer">The provides deserializing methods for the data model.</param>
        /// <param name="dirtyStateManager">The application dirty state management.</param>
        /// <param name="colorResolvers">Provides access to color configurations could be applied for the display.</param>
        /// <param name="analyticalViewsControllerBase">The used analytical view configuration.</param>
        /// <param name="globalConfigurationService">The global configuration service.</param>
        /// <param name="endpointFluorescenceCalculatorService">The endpoint fluorescence calculator service.</param>
        /// <param name="analysisName">The analysis name.</param>
        public DataModelBuilder(DomainModelContainer domainModelContainer, IMathService mathService, IExperimentInformationService experimentInformationService, IEpgDataModelDeserializer dataModelDeserializer, IDirtyStateManager dirtyStateManager, IColorResolvers colorResolvers, AnalyticalViewsControllerBase analyticalViewsControllerBase, IGlobalConfigurationService globalConfigurationService, IEndpointFluorescenceCalculator endpointFluorescenceCalculatorService, string analysisName)
            : base(domainModelContainer, analyticalViewsControllerBase, dirtyStateManager, globalConfigurationService, analysisName)
        {
            // The deserializer is checked up front because ExtractSerializedData calls it without
            // any further check. The other services are stored as given and are only used later.
            if (dataModelDeserializer == null)
            {
                throw new ArgumentNullException("dataModelDeserializer");
            }

            // The math service, colour resolvers and fluorescence calculator are passed on to the
            // calculation manager in CreateCalculationManager. The experiment information service
            // supplies dye counts and the wavelength ordering of dyes.
            this.mathService = mathService;
            this.colorResolvers = colorResolvers;
            this.experimentInformationService = experimentInformationService;
            this.dataModelDeserializer = dataModelDeserializer;
            this.endpointFluorescenceCalculator = endpointFluorescenceCalculatorService;

            // The model must exist before any extraction, because ExtractAndUpdateData compares
            // against its lists and UpdateDataModel refills them. It reads PlateSize and
            // GetDyeOrderDefinition from the base class, which has been constructed by this point.
            this.CreateEmptyDataModel();
        }

        /// <summary>
        /// Gets or sets the dyes used in analysis.
        /// </summary>
        /// <value>The dyes used in analysis.</value>
        public IEnumerable<string> DyesUsedInAnalysis
        {
            // Holds the dye names chosen for this analysis. GetValidFactGraphs filters by them
            // when the experiment has more than two dyes, and the grouping step in
            // ExtractDomainModelData calls Contains on them. It therefore has to be set before
            // extraction whenever the experiment has two or more dyes.
            get
            {
                return this.dyesUsedInAnalysis;
            }

            // ExtractSerializedData assigns a new list here before extracting.
            // UpdateDataModel(container) copies the current value into the model's own list.
            set
            {
                this.dyesUsedInAnalysis = value;
            }
        }

        /// <summary>
        /// Creates a new empty data model.
        /// </summary>
        /// <returns>The container of the analysis data model.</returns>
        private EndpointGenotypingDataModel CreateEmptyDataModel()
        {
            // The three lists are BindingLists so the update methods can switch
            // RaiseListChangedEvents off while clearing and refilling them, and raise a single
            // reset afterwards.
            var data = new BindingList<EndpointGenotypingDataSource>();
            var samples = new BindingList<EndpointGenotypingSample>();
            var genes = new BindingList<EndpointGenotypingGene>();

            var dataModel = new EndpointGenotypingDataModel();
            dataModel.DataSource = data;
            dataModel.EndpointGenotypingSamples = samples;
            dataModel.EndpointGenotypingGenes = genes;
            dataModel.Settings = new EndpointGenotypingSettings();
            dataModel.PlateSize = this.PlateSize.Value;
            // The new instance is published through DataModel here, so on the first refresh
            // ExtractAndUpdateData searches these empty lists, finds no previous entries, and
            // keeps all the extracted defaults.
            this.DataModel = dataModel;
            this.DataModel.DyeOrderDefinition = this.GetDyeOrderDefinition();
            return this.DataModel;
        }

        /// <summary>
        /// Extracts the data from domain model and sets the selection for selected entities.
        /// </summary>
        /// <param name="experiment">The experiment.</param>
        /// <returns>The extracted data container.</returns>
        private EndpointGenotypingDataContainer ExtractAndUpdateData(DimExperiment experiment)
        {
            // This is a fresh extraction at the model's current melting step, so its data sources,
            // samples and genes are new objects. The loops below copy user-edited values from the
            // entries still held in the model before UpdateDataModel replaces them.
            var dataContainer = this.ExtractDomainModelData(this.DataModel.MeltingStepNumber);

            // mark selected data entities
            foreach (var dataSource in dataContainer.DataSource)
            {
                // Matching is by GraphId, so colour and exclusion survive a refresh for every
                // graph that still exists. A graph new to this extraction keeps the values set
                // during extraction, and previous entries whose graph is gone are dropped with the
                // old list.
                var oldDataSource = this.DataModel.DataSource.FirstOrDefault(d => d.GraphId == dataSource.GraphId);
                if (oldDataSource != null)
                {
                    dataSource.ColorArgb = oldDataSource.ColorArgb;
                    dataSource.Excluded = oldDataSource.Excluded;
                }
            }

            // determine the Excluded status of EPG samples
            foreach (var sample in dataContainer.Samples)
            {
                // The exclusion copy above has to finish first, otherwise samples would take the
                // freshly extracted flags instead of the user's. First cannot miss here, because
                // every sample in the container was built from two data sources of this same
                // container.
                var ds1 = dataContainer.DataSource.First(d => d.GraphId == sample.Graph1Id);
                var ds2 = dataContainer.DataSource.First(d => d.GraphId == sample.Graph2Id);
                // A sample counts as excluded when either of its dye graphs is excluded, as in
                // ExtractDomainModelData.
                sample.Excluded = ds1.Excluded || ds2.Excluded;

                // try to find the recently processed sample
                var oldSample = this.DataModel.EndpointGenotypingSamples.FirstOrDefault(s => s.Graph1Id == sample.Graph1Id && s.Graph2Id == sample.Graph2Id);
            }

            // ...update genes parameters from domain data model
            foreach (var gene in dataContainer.Genes)
            {
                // Genes are matched by name. For a match, the user-adjusted threshold and area
                // values replace the Settings.Default values, while a gene seen for the first time
                // keeps those defaults.
                var oldGene = this.DataModel.EndpointGenotypingGenes.FirstOrDefault(g => g.GeneName == gene.GeneName);
                if (oldGene != null)
                {
                    gene.MarkArea1Angle1 = oldGene.MarkArea1Angle1;
                    gene.UnknownArea1 = oldGene.UnknownArea1;
                    gene.MarkArea2Angle1 = oldGene.MarkArea2Angle1;
                    gene.UnknownArea2 = oldGene.UnknownArea2;
                    gene.ThresholdValue = oldGene.ThresholdValue;
                }
            }

            return dataContainer;
        }

        /// <summary>
        /// The contains only fact graphs which are essential for Endpoint genotyping analysis.
        /// </summary>
        /// <param name="dyeCount">The existing dye count.</param>
        /// <returns>The valid fact graphs.</returns>
        private FactGraph[] GetValidFactGraphs(int dyeCount)
        {
            // Stays null when no dye selection applies, for example with three dyes and no
            // DyesUsedInAnalysis, or with a selection of other than two names.
            // ExtractDomainModelData treats null as no data and returns empty lists.
            FactGraph[] factGraphs = null;

            // With exactly two dyes, every graph of a defined gene is taken without a dye filter.
            // Graphs are ordered by position name parsed as an integer, then by category name, so
            // the graphs of one position stay together in a fixed order. A position name that is
            // not numeric makes int.Parse throw FormatException.
            if (dyeCount == 2)
            {
                factGraphs = (from r in this.Experiment.DimReaction
                                from g in r.FactGraph
                                where g.DimGene.IsDefined != null && g.DimGene.IsDefined.Value == true
                                orderby int.Parse(g.DimReaction.DimPosition.Name, NumberStyles.Any, CultureInfo.InvariantCulture), g.DimGene.DimCategory.Name
                                select g).ToArray();
            }
            else if (dyeCount > 2 && this.DyesUsedInAnalysis != null && this.DyesUsedInAnalysis.Count() == 2)
            {
                // With more than two dyes, the selection must name exactly two categories, and
                // only graphs of defined genes whose category name is one of them are kept. They
                // are ordered as in the two-dye case. Example: four dyes with two selected yields
                // up to two graphs per position instead of four.
                factGraphs = (from r in this.Experiment.DimReaction
                              from g in r.FactGraph
                              where this.DyesUsedInAnalysis.Contains(g.DimGene.DimCategory.Name) && g.DimGene.IsDefined != null && g.DimGene.IsDefined.Value == true
                              orderby int.Parse(g.DimReaction.DimPosition.Name, NumberStyles.Any, CultureInfo.InvariantCulture), g.DimGene.DimCategory.Name
                              select g).ToArray();
            }

            return factGraphs;
        }

        /// <summary>
        /// Initializes the genotype display names.
        /// </summary>
        private void InitializeGenotypeDisplayNames()
        {
            // use some default values if display name is empty
            if (string.IsNullOrEmpty(this.DataModel.HomozygoteADisplayName))
            {
                // convention: genotype is just the first dye (2 dye assay)
                this.DataModel.HomozygoteADisplayName = Settings.Default.GroupTypeHomozygote + this.DataModel.DyesUsedInAnalysis.First();
            }

            // Each display name is filled only when it is empty, so names restored from a file or
            // set earlier are kept. Example: with the model's dyes ordered DyeX then DyeY, empty
            // homozygote names become the configured homozygote prefix plus DyeX, and plus DyeY.
            // With a single dye, both use the same dye. First and Last throw on an empty list, so
            // callers set DataModel.DyesUsedInAnalysis before calling.
            if (string.IsNullOrEmpty(this.DataModel.HomozygoteBDisplayName))
            {
                // convention: genotype is just the second dye (2 dye assay)
                this.DataModel.HomozygoteBDisplayName = Settings.Default.GroupTypeHomozygote + this.DataModel.DyesUsedInAnalysis.Last();
            }

            if (string.IsNullOrEmpty(this.DataModel.HeterozygoteDisplayName))
            {
                this.DataModel.HeterozygoteDisplayName = Settings.Default.GroupTypeHeterozygote;
            }

            if (string.IsNullOrEmpty(this.DataModel.UnknownDisplayName))
            {
                this.DataModel.UnknownDisplayName = Settings.Default.GroupTypeUnknown;
            }

            if (string.IsNullOrEmpty(this.DataModel.NegativeDisplayName))
            {
                this.DataModel.NegativeDisplayName = Settings.Default.GroupTypeNegative;
            }
        }

        /// <summary>
        /// Build the data model for egp analysis and load default data.
        /// </summary>
        protected override void BuildNewDataModelAsync()
        {
            // The base build runs first. After it, the selected dyes are stored on the model in
            // the order returned by the wavelength service, and the display names are derived from
            // that order: HomozygoteA from its first dye and HomozygoteB from its last.
            base.BuildNewDataModelAsync();

            // Without a dye selection, the model's dye list and display names stay as they are.
            // This also keeps InitializeGenotypeDisplayNames from calling First and Last on an
            // empty sequence.
            if (this.DyesUsedInAnalysis != null && this.DyesUsedInAnalysis.Any())
            {
                this.DataModel.DyesUsedInAnalysis = this.experimentInformationService.OrderDyesByWaveLength(this.Experiment, this.DyesUsedInAnalysis.ToArray()).ToList();
                this.InitializeGenotypeDisplayNames();
            }
        }

        /// <summary>
        /// Create the calculation manager.
        /// </summary>
        /// <returns>The new calculation manager.</returns>
        protected override DataModelCalculationManager CreateCalculationManager()
        {
            // The manager is given the model instance currently held in DataModel together with
            // the stored services. UpdateDataModel(ScopeOfChanges) calls UpdateInstance on it once
            // the lists are refilled.
            return new DataModelCalculationManager(this.DataModel, this.mathService, this.DirtyStateManager, this.colorResolvers, this.endpointFluorescenceCalculator);
        }

        /// <summary>
        /// Create the data source.
        /// </summary>
        /// <param name="factGraph">The factGraph.</param>
        /// <param name="meltingStepId">The id used for display melting curve data on data source creation time.</param>
        /// <returns>The new data source for the data model.</returns>
        protected override EndpointGenotypingDataSource CreateDataSource(FactGraph factGraph, Guid? meltingStepId)
        {
            // Each data source is built from its fact graph and the builder's
            // LastAmplificationCycle. InitializeDataSource then fills in the number and the
            // endpoint values.
            return new EndpointGenotypingDataSource(factGraph, this.LastAmplificationCycle);
        }

        /// <summary>
        /// Extracts raw data.
        /// </summary>
        /// <returns>The initial sparse data.</returns>
        protected override EndpointGenotypingDataContainer ExtractData()
        {
            // A plain extraction at the model's current melting step, with no previous or stored
            // values applied. ExtractAndUpdateData and ExtractSerializedData apply those on top of
            // the same extraction.
            var data = this.ExtractDomainModelData(this.DataModel.MeltingStepNumber);

            return data;
        }

        /// <summary>
        /// Extracts the analysis data from the domain model.
        /// </summary>
        /// <param name="meltingStepNumber">The melting step number.</param>
        /// <returns>The extracted analysis and patch specific core data.</returns>
        protected override EndpointGenotypingDataContainer ExtractDomainModelData(int? meltingStepNumber)
        {
            var dataSources = new List<EndpointGenotypingDataSource>();
            var samples = new List<EndpointGenotypingSample>();
            var genes = new List<EndpointGenotypingGene>();

            // Genotyping pairs two dye signals per position, so with fewer than two dyes an empty
            // container is returned. HasMeasuredData still reports whether the experiment holds
            // raw data.
            int dyeCount = this.experimentInformationService.GetDyeCount(this.Experiment);
            if (dyeCount < 2)
            {
                return new EndpointGenotypingDataContainer { DataSource = dataSources, Genes = genes, Samples = samples, HasMeasuredData = this.Experiment.HasRawData };
            }

            // A null result leaves all three lists empty, giving the same container shape as the
            // fewer-than-two-dyes case.
            var factGraphs = this.GetValidFactGraphs(dyeCount);
            if (factGraphs != null)
            {
                // The counter advances only for kept graphs, so numbers run 1, 2, 3 without gaps
                // even when lone graphs are skipped.
                int number = 1;

                // get all samples
                foreach (var factGraph in factGraphs)
                {
                    // only fact graphs which have a counter position too should be used
                    if (factGraphs.Except(new[] { factGraph }).Any(x => x.DimReaction.DimPosition.Name == factGraph.DimReaction.DimPosition.Name))
                    {
                        // A graph is kept only when another graph in the array has the same
                        // position name. Example: position 5 with two dye graphs keeps both, while
                        // position 6 with a single graph keeps none and consumes no number. Except
                        // removes the graph itself before the search, so only other graphs count.
                        var dataSource = this.CreateDataSource(factGraph, null);
                        this.InitializeDataSource(dataSource, factGraph, number++);
                        dataSources.Add(dataSource);
                    }
                }

                // group the dye by position
                var dataSourceGroups = from res in dataSources
                                                       where this.DyesUsedInAnalysis.Contains(res.DyeName)
                                                       group res by res.Position into g
                                                       select g;

                // LINQ grouping keeps the source order inside each group, so the data sources of a
                // position appear in fact-graph order. That makes the lower category name the
                // first member of a pair.
                foreach (var dataSourceGroup in dataSourceGroups)
                {
                    // Only positions with exactly two selected-dye data sources form a sample, so
                    // positions with one, or with three or more, are skipped. The pair must also
                    // share a gene name, or that position yields no sample.
                    if (dataSourceGroup.Count() == 2)
                    {
                        var ds1 = dataSourceGroup.First();
                        var ds2 = dataSourceGroup.Last();
                        if ((ds1.GeneName == ds2.GeneName))
                        {
                            // Each sample starts with its editable EPF values equal to the
                            // calculated ones. Graph1Id and Graph2Id link the sample back to its
                            // two data sources, which the exclusion update and reload matching
                            // depend on. Name, SampleName and Tooltip come from the first data
                            // source of the pair.
                            var sample =
                                new EndpointGenotypingSample
                                    {
                                        Description = "Gene " + ds1.GeneName + ", Position " + ds1.Position,
                                        GeneName = ds1.GeneName,
                                        SampleName = ds1.SampleName,
                                        EPF1Calculated = ds1.EPFCalculated,
                                        EPF1 = ds1.EPFCalculated,
                                        Graph1Id = ds1.GraphId,
                                        EPF2Calculated = ds2.EPFCalculated,
                                        EPF2 = ds2.EPFCalculated,
                                        Graph2Id = ds2.GraphId,
                                        GalleryType = Gallery.Scatter,
                                        MarkerSize = 2,
                                        Name = ds1.SampleName,
                                        Color = System.Drawing.Color.Black,
                                        Tooltip = ds1.Position,
                                        Excluded = ds1.Excluded || ds2.Excluded
                                    };

                            samples.Add(sample);
                        }
                    }
                }

                // One gene entry is made per distinct gene name that produced at least one sample,
                // with its threshold and area values from Settings.Default. A gene with no
                // complete pair gets no entry.
                foreach (var geneName in samples.Select(x => x.GeneName).Distinct())
                {
                    genes.Add(
                                new EndpointGenotypingGene(
                                    geneName,
                                    Settings.Default.InitialThreshold,
                                    Settings.Default.InitialAngle1Area1,
                                    Settings.Default.InitialUnknownArea1,
                                    Settings.Default.InitialAngle1Area2,
                                    Settings.Default.InitialUnknownArea2));
                }
            }

            // The lists are returned as plain lists; UpdateDataModel copies them into the model's
            // BindingLists.
            return new EndpointGenotypingDataContainer { DataSource = dataSources, Genes = genes, Samples = samples, HasMeasuredData = this.Experiment.HasRawData };
        }

        /// <summary>
        /// Initialize datasource.
        /// </summary>
        /// <param name="dataSource">the datasource.</param>
        /// <param name="factGraph">the factgraph.</param>
        /// <param name="number">the number.</param>
        protected override void InitializeDataSource(EndpointGenotypingDataSource dataSource, FactGraph factGraph, int number)
        {
            // The base class fills the common fields first. EPF and EPFCalculated then both take
            // the fact graph's endpoint fluorescence, so EPF starts equal to EPFCalculated until,
            // for example, ReadStoredValues replaces EPF on reload.
            base.InitializeDataSource(dataSource, factGraph, number);
            dataSource.EPF = factGraph.EndPointFluorescence;
            dataSource.EPFCalculated = factGraph.EndPointFluorescence;
            // No group is assigned during extraction; a stored group is applied only by
            // ReadStoredValues when a saved analysis is loaded.
            dataSource.CalculatedGroupType = GroupType.None;
        }

        /// <summary>
        /// Updates the data model.
        /// </summary>
        /// <param name="scopeOfChanges">The scope of changes.</param>
        protected override void UpdateDataModel(ScopeOfChanges scopeOfChanges)
        {
            // extract data from domain model
            var dataContainer = this.ExtractAndUpdateData(this.Experiment);

            // temporary turn off events
            this.DataModel.DataSource.RaiseListChangedEvents = false;
            // All three lists are silenced, so bound controls do not react to each Clear and Add
            // below.
            this.DataModel.EndpointGenotypingSamples.RaiseListChangedEvents = false;
            this.DataModel.EndpointGenotypingGenes.RaiseListChangedEvents = false;

            // Each list is cleared and refilled in full from the container. Entries not in the new
            // extraction disappear, and the new objects already carry the values copied in
            // ExtractAndUpdateData.
            this.DataModel.DataSource.Clear();
            foreach (var dataSource in dataContainer.DataSource)
            {
                this.DataModel.DataSource.Add(dataSource);
            }

            this.DataModel.EndpointGenotypingSamples.Clear();
            foreach (var sample in dataContainer.Samples)
            {
                this.DataModel.EndpointGenotypingSamples.Add(sample);
            }

            this.DataModel.EndpointGenotypingGenes.Clear();
            foreach (var gene in dataContainer.Genes)
            {
                this.DataModel.EndpointGenotypingGenes.Add(gene);
            }

            // turn events back on
            this.DataModel.DataSource.RaiseListChangedEvents = true;
            this.DataModel.EndpointGenotypingSamples.RaiseListChangedEvents = true;
            this.DataModel.EndpointGenotypingGenes.RaiseListChangedEvents = true;
            // Only the samples list gets ResetBindings, which raises a single Reset so that views
            // bound to it reload all samples at once.
            this.DataModel.EndpointGenotypingSamples.ResetBindings();

            // now all data is available for calculations
            this.DataModelCalculationManager.UpdateInstance();
        }

        /// <summary>
        /// Extracts EPG data from data model serialized object.
        /// </summary>
        /// <param name="serializedModuleData">Serialized EPG data model.</param>
        /// <returns>EPG data</returns>
        public override EndpointGenotypingDataContainer ExtractSerializedData(ModuleData serializedModuleData)
        {
            if (serializedModuleData == null)
            {
                throw new ArgumentNullException("serializedModuleData");
            }

            // Starting at null lets the check below also catch a deserializer that returns null
            // without throwing.
            epgDataModelGeneralType loadedGeneralData = null;
            epgDataModelCalculatedType loadedCalculatedData;

            // Both parts are read inside one try. An InvalidOperationException from either is
            // logged and rethrown as DataModelBuildingException naming the analysis, with the
            // original as inner exception; other exception types pass through unchanged.
            try
            {
                loadedGeneralData = this.dataModelDeserializer.DeserializeGeneralData(serializedModuleData);
                loadedCalculatedData = this.dataModelDeserializer.DeserializeCalculatedData(serializedModuleData);
            }
            catch (InvalidOperationException exception)
            {
                log.Error(string.Format(CultureInfo.CurrentCulture, "Error while deserializing Endpoint Genotyping analysis (\"{0}\") xml-serialized data.", this.AnalysisName), exception);

                throw new DataModelBuildingException(string.Format(CultureInfo.CurrentCulture, Resources.DataModelBuildingErrorMessageFormat, this.AnalysisName), exception);
            }

            // A missing general part is fatal, because the dyes, melting step and stored
            // data-source entries all come from it. A missing calculated part is allowed and is
            // handled as null further on.
            if (loadedGeneralData == null)
            {
                log.Error(string.Format(CultureInfo.CurrentCulture, "Error while deserializing EPG analysis (\"{0}\") xml-serialized data.", this.AnalysisName));

                throw new DataModelBuildingException(string.Format(CultureInfo.CurrentCulture, Resources.DataModelBuildingErrorMessageFormat, this.AnalysisName));
            }

            // The dye selection has to be set before extraction, because GetValidFactGraphs and
            // the sample grouping filter by it. The saved melting step number is then passed
            // instead of the model's current one.
            this.DyesUsedInAnalysis = new List<string>(loadedGeneralData.dyesUsedInAnalysis.ToArray());
            EndpointGenotypingDataContainer data = this.ExtractDomainModelData(loadedGeneralData.meltingStepNumber);

            if (data == null)
            {
                throw new InvalidOperationException("Extracted analysis data can not be null");
            }

            // The deserialized objects travel with the container so that
            // UpdateDataModel(container) can later read settings, layout and display names from
            // them.
            data.GeneralLoadedData = loadedGeneralData;
            data.CalculatedLoadedData = loadedCalculatedData;

            // Stored per-entity values are laid over the fresh extraction here, so the returned
            // container already carries the saved exclusions, colours, EPF values, gene areas and
            // groups.
            this.UpdateDataByLoadedValues(data);

            return data;
        }

        /// <summary>
        /// Updates calculation settings and data for analysis. Also recalculates all data if raw data assigned.
        /// </summary>
        /// <param name="dataContainer">New data container to use.</param>
        private void UpdateDataByLoadedValues(EndpointGenotypingDataContainer dataContainer)
        {
            if (dataContainer == null)
            {
                throw new ArgumentNullException("dataContainer");
            }

            // restore raw data settings
            foreach (EndpointGenotypingDataSource item in dataContainer.DataSource)
            {
                // Single requires exactly one stored general entry whose graphId equals the data
                // source's GraphId in string form. A graph with no entry, or with two, throws
                // InvalidOperationException outside the try block above and stops the load.
                epgDataSourceGeneralType loadedStoredGeneral = dataContainer.GeneralLoadedData.dataSource.Single(d => d.graphId.Equals((item.GraphId).ToString()));
                epgDataSourceCalculatedType loadedStoredCalculated = null;

                // Calculated data is optional. When it has data-source entries, it too must hold
                // exactly one entry per data source, matched by id.
                if (dataContainer.CalculatedLoadedData != null && dataContainer.CalculatedLoadedData.dataSource != null)
                {
                    loadedStoredCalculated = dataContainer.CalculatedLoadedData.dataSource.Single(d => d.id.Equals((item.GraphId).ToString()));
                }

                this.ReadStoredValues(item, loadedStoredGeneral, loadedStoredCalculated);
            }

            // restore analysis entities
            if (dataContainer.Genes != null)
            {
                // Genes are matched by name with FirstOrDefault, so a gene missing from the saved
                // data keeps its Settings.Default values.
                foreach (EndpointGenotypingGene epgGene in dataContainer.Genes)
                {
                    epgGeneGeneralType loadedStoredGene = null;
                    if (dataContainer.GeneralLoadedData.endpointGenotypingGenes != null)
                    {
                        loadedStoredGene = dataContainer.GeneralLoadedData.endpointGenotypingGenes.FirstOrDefault(d => d.geneName.Equals(epgGene.GeneName));
                    }

                    if (loadedStoredGene != null)
                    {
                        epgGene.GeneName = loadedStoredGene.geneName;
                        epgGene.MarkArea1Angle1 = loadedStoredGene.markArea1Angle1;
                        epgGene.MarkArea2Angle1 = loadedStoredGene.markArea1Angle2;
                        epgGene.UnknownArea1 = loadedStoredGene.unknownArea1;
                        epgGene.UnknownArea2 = loadedStoredGene.unknownArea2;
                        epgGene.ThresholdValue = loadedStoredGene.thresholdValue;
                        epgGene.Removed = loadedStoredGene.removed;
                    }

                    // CorrectAreas runs for every gene, matched or not, after any stored areas
                    // have been applied.
                    epgGene.CorrectAreas();
                }
            }

            // restore data model stuff
            if (dataContainer.GeneralLoadedData.endpointGenotypingSamples != null)
            {
                // Samples are matched by Id in string form in both stored parts. A sample without
                // a stored entry keeps its extracted values.
                foreach (EndpointGenotypingSample epgSample in dataContainer.Samples)
                {
                    epgSampleGeneralType loadedGeneralStoredSample = null;
                    if (dataContainer.GeneralLoadedData.endpointGenotypingSamples != null)
                    {
                        loadedGeneralStoredSample = dataContainer.GeneralLoadedData.endpointGenotypingSamples.FirstOrDefault(d => d.id.Equals((epgSample.Id).ToString()));
                    }

                    epgSampleCalculatedType loadedCalculatedStoredSample = null;
                    if (dataContainer.CalculatedLoadedData != null && dataContainer.CalculatedLoadedData.endpointGenotypingSamples != null)
                    {
                        loadedCalculatedStoredSample = dataContainer.CalculatedLoadedData.endpointGenotypingSamples.FirstOrDefault(d => d.id.Equals((epgSample.Id).ToString()));
                    }

                    if (loadedGeneralStoredSample != null)
                    {
                        epgSample.GeneName = loadedGeneralStoredSample.geneName;
                        epgSample.SampleName = loadedGeneralStoredSample.sampleName;
                        epgSample.Name = loadedGeneralStoredSample.name;
                        epgSample.Description = loadedGeneralStoredSample.description;
                        // Guid.Parse throws FormatException when a stored graph id is not a valid
                        // GUID string, which aborts the load.
                        epgSample.Graph1Id = Guid.Parse(loadedGeneralStoredSample.graphId1);
                        epgSample.Graph2Id = Guid.Parse(loadedGeneralStoredSample.graphId2);
                        epgSample.Excluded = loadedGeneralStoredSample.excluded;
                        epgSample.Removed = loadedGeneralStoredSample.removed;
                        epgSample.Tooltip = loadedGeneralStoredSample.tooltip;

                        // The Specified flags follow the XmlSerializer convention for optional
                        // values. Only when the file contains epf1 or epf2 are both the calculated
                        // and the editable value replaced; otherwise the extracted fluorescence
                        // stays.
                        if (loadedGeneralStoredSample.epf1Specified)
                        {
                            epgSample.EPF1Calculated = loadedGeneralStoredSample.epf1;
                            epgSample.EPF1 = loadedGeneralStoredSample.epf1;
                        }

                        if (loadedGeneralStoredSample.epf2Specified)
                        {
                            epgSample.EPF2Calculated = loadedGeneralStoredSample.epf2;
                            epgSample.EPF2 = loadedGeneralStoredSample.epf2;
                        }
                    }

                    // The stored group becomes both the current and the calculated group; a value
                    // MapGroupType does not list maps to None.
                    if (loadedCalculatedStoredSample != null)
                    {
                        epgSample.GroupType = this.MapGroupType(loadedCalculatedStoredSample.groupType);
                        epgSample.GroupTypeCalculated = epgSample.GroupType;
                    }
                }
            }
        }

        /// <summary>
        /// Reads stored settings from serialized data xml structure.
        /// </summary>
        /// <param name="dataSource">DataSource to restore settings in.</param>
        /// <param name="loadedGeneralData">General data to use for restoring.</param>
        /// <param name="loadedCalculatedData">Calculated data to use for restoring.</param>
        private void ReadStoredValues(EndpointGenotypingDataSource dataSource, epgDataSourceGeneralType loadedGeneralData, epgDataSourceCalculatedType loadedCalculatedData)
        {
            if (dataSource == null)
            {
                throw new ArgumentNullException("dataSource");
            }

            if (loadedGeneralData == null)
            {
                throw new ArgumentNullException("loadedGeneralData");
            }

            // Exclusion, dash style and colour come from the general part and are applied whenever
            // it is present. MapDashStyle throws for a style it does not know.
            dataSource.Excluded = loadedGeneralData.excluded;
            dataSource.DashStyle = this.MapDashStyle(loadedGeneralData.dashStyle);
            dataSource.ColorArgb = loadedGeneralData.colorArgb;

            // Without calculated data, the data source keeps the EPF, group and genotype from
            // extraction. EPFCalculated is not touched here, so it keeps the extracted
            // fluorescence while EPF may take the stored value.
            if (loadedCalculatedData != null)
            {
                if (loadedCalculatedData.epfSpecified)
                {
                    dataSource.EPF = loadedCalculatedData.epf;
                }

                dataSource.Genotype = loadedCalculatedData.genotype;
                dataSource.CalculatedGroupType = this.MapGroupType(loadedCalculatedData.calculatedGroupType);
            }
        }

        /// <summary>
        /// Maps serialized group type to group type.
        /// </summary>
        /// <param name="groupType">Serialized group type.</param>
        /// <returns>Group type.</returns>
        private GroupType MapGroupType(groupTypeType groupType)
        {
            // None is the fallback: a serialized value not listed below also yields None instead
            // of an error, unlike MapDashStyle, which throws.
            GroupType result = GroupType.None;

            switch (groupType)
            {
                case groupTypeType.HomozygoteA:
                    result = GroupType.HomozygoteA;
                    break;
                case groupTypeType.HomozygoteB:
                    result = GroupType.HomozygoteB;
                    break;
                case groupTypeType.Heterozygote:
                    result = GroupType.Heterozygote;
                    break;
                case groupTypeType.Negative:
                    result = GroupType.Negative;
                    break;
                case groupTypeType.Unknown:
                    result = GroupType.Unknown;
                    break;
                case groupTypeType.None:
                    result = GroupType.None;
                    break;
                default:
                    break;
            }

            return result;
        }

        /// <summary>
        /// Maps serialized data source base dash style to <see cref="DashStyle"/>.
        /// </summary>
        /// <param name="dashStyle">Serialized dash style.</param>
        /// <returns>Converted dash style.</returns>
        private DashStyle MapDashStyle(dataSourceBaseTypeDashStyle dashStyle)
        {
            // Serialized styles map one to one by name. An unknown value throws
            // InvalidOperationException; because this runs after the deserialization try block,
            // the exception reaches the caller of ExtractSerializedData unwrapped.
            DashStyle result;

            switch (dashStyle)
            {
                case dataSourceBaseTypeDashStyle.Solid:
                    result = DashStyle.Solid;
                    break;
                case dataSourceBaseTypeDashStyle.Custom:
                    result = DashStyle.Custom;
                    break;
                case dataSourceBaseTypeDashStyle.Dash:
                    result = DashStyle.Dash;
                    break;
                case dataSourceBaseTypeDashStyle.DashDot:
                    result = DashStyle.DashDot;
                    break;
                case dataSourceBaseTypeDashStyle.DashDotDot:
                    result = DashStyle.DashDotDot;
                    break;
                case dataSourceBaseTypeDashStyle.Dot:
                    result = DashStyle.Dot;
                    break;
                default:
                    throw new InvalidOperationException(string.Format(CultureInfo.CurrentCulture, "Unknown dash style '{0}'.", dashStyle));
            }

            return result;
        }

        /// <summary>
        /// Updates EPG data model for given data container.
        /// </summary>
        /// <param name="dataContainer">Data container to replace into data model.</param>
        public override void UpdateDataModel(EndpointGenotypingDataContainer dataContainer)
        {
            // Configuration load
            if (dataContainer.GeneralLoadedData != null)
            {
                // In this class GeneralLoadedData is set only by ExtractSerializedData, so this
                // block runs for a loaded analysis. The dye list is copied from the builder
                // property that ExtractSerializedData filled, and it must be on the model before
                // InitializeGenotypeDisplayNames reads First and Last.
                this.DataModel.DyesUsedInAnalysis = new List<string>(this.DyesUsedInAnalysis);

                // BuildUserConfiguration throws ArgumentNullException when the saved data has no
                // layout settings.
                this.DataModel.LayoutManagerUserSettings = BuildUserConfiguration(dataContainer.GeneralLoadedData.layoutManagerUserSettings);

                // Events stay off while ReadStoredSettings appends the stored gene and sample
                // settings. They are switched back on without a reset call.
                this.DataModel.Settings.GeneSettings.RaiseListChangedEvents = false;
                this.DataModel.Settings.SampleSettings.RaiseListChangedEvents = false;

                this.ReadStoredSettings(this.DataModel.Settings, dataContainer.GeneralLoadedData.settings);

                this.DataModel.Settings.GeneSettings.RaiseListChangedEvents = true;
                this.DataModel.Settings.SampleSettings.RaiseListChangedEvents = true;

                // The melting step is overwritten only when the file contains one; otherwise the
                // model keeps its current number.
                if (dataContainer.GeneralLoadedData.meltingStepNumberSpecified)
                {
                    this.DataModel.MeltingStepNumber = dataContainer.GeneralLoadedData.meltingStepNumber;
                }

                // The stored names are assigned first. InitializeGenotypeDisplayNames then fills
                // any that are empty from the dye order, so a file without these names still
                // yields usable names.
                this.DataModel.HeterozygoteDisplayName = dataContainer.GeneralLoadedData.heterozygoteDisplayName;
                this.DataModel.HomozygoteADisplayName = dataContainer.GeneralLoadedData.homozygoteADisplayName;
                this.DataModel.HomozygoteBDisplayName = dataContainer.GeneralLoadedData.homozygoteBDisplayName;
                this.DataModel.UnknownDisplayName = dataContainer.GeneralLoadedData.unknownDisplayName;
                this.DataModel.NegativeDisplayName = dataContainer.GeneralLoadedData.negativeDisplayName;
                this.InitializeGenotypeDisplayNames();
            }

            // Samples and genes are appended, not replaced. On a model fresh from
            // CreateEmptyDataModel, the lists end up holding exactly the container's entries.
            this.DataModel.EndpointGenotypingSamples.RaiseListChangedEvents = false;
            foreach (EndpointGenotypingSample sample in dataContainer.Samples)
            {
                this.DataModel.EndpointGenotypingSamples.Add(sample);
            }

            this.DataModel.EndpointGenotypingSamples.RaiseListChangedEvents = true;

            this.DataModel.EndpointGenotypingGenes.RaiseListChangedEvents = false;
            foreach (EndpointGenotypingGene gene in dataContainer.Genes)
            {
                this.DataModel.EndpointGenotypingGenes.Add(gene);
            }

            this.DataModel.EndpointGenotypingGenes.RaiseListChangedEvents = true;

            // The base update runs once samples and genes are in place. The linking loop below
            // walks DataModel.DataSource only after it returns.
            base.UpdateDataModel(dataContainer);

            if (dataContainer.GeneralLoadedData != null)
            {
                this.DataModel.DataSource.RaiseListChangedEvents = false;
                foreach (EndpointGenotypingDataSource item in this.DataModel.DataSource)
                {
                    // Every data source must find gene settings under its gene name, since First
                    // throws InvalidOperationException otherwise. Sample settings are optional,
                    // and a missing match leaves SampleSettings null.
                    item.GeneSettings = this.DataModel.Settings.GeneSettings.First(s => s.GeneName == item.GeneName);
                    item.SampleSettings = this.DataModel.Settings.SampleSettings.FirstOrDefault(s => s.SampleName == item.SampleName);
                }

                this.DataModel.DataSource.RaiseListChangedEvents = true;
            }
        }

        /// <summary>
        /// Builds user configuration model from given settings.
        /// </summary>
        /// <param name="loadedUserConfiguration">Loaded configuration.</param>
        /// <returns>Converted user configuration model data.</returns>
        private UserConfigurationContainer BuildUserConfiguration(layoutConfigurationType loadedUserConfiguration)
        {
            if (loadedUserConfiguration == null)
            {
                throw new ArgumentNullException("loadedUserConfiguration");
            }

            // All four view slots are read whatever NumberOfShownViews says. Each saved slot
            // container must therefore be present, because GetViewUserSettings reads from it
            // directly.
            return new UserConfigurationContainer
            {
                NumberOfShownViews = this.GetViewsCount(loadedUserConfiguration),
                SplitterPositions = this.GetSplitterPositions(loadedUserConfiguration),
                View1UserSettingsContainer = this.GetViewUserSettings(loadedUserConfiguration.view1UserSettingsContainer),
                View2UserSettingsContainer = this.GetViewUserSettings(loadedUserConfiguration.view2UserSettingsContainer),
                View3UserSettingsContainer = this.GetViewUserSettings(loadedUserConfiguration.view3UserSettingsContainer),
                View4UserSettingsContainer = this.GetViewUserSettings(loadedUserConfiguration.view4UserSettingsContainer)
            };
        }

        /// <summary>
        /// Gets views count from loaded layout configuration.
        /// </summary>
        /// <param name="layoutConfiguration">Loaded configuration to read views count from.</param>
        /// <returns>Read views count.</returns>
        private ViewsCount GetViewsCount(layoutConfigurationType layoutConfiguration)
        {
            if (layoutConfiguration == null)
            {
                throw new ArgumentNullException("layoutConfiguration");
            }

            ViewsCount viewsCount;
            // Each saved count maps to the ViewsCount member of the same name; an unknown value
            // throws InvalidOperationException.
            switch (layoutConfiguration.numberOfShownViews)
            {
                case layoutConfigurationTypeNumberOfShownViews.None:
                    viewsCount = ViewsCount.None;
                    break;
                case layoutConfigurationTypeNumberOfShownViews.OneView:
                    viewsCount = ViewsCount.OneView;
                    break;
                case layoutConfigurationTypeNumberOfShownViews.TwoViews:
                    viewsCount = ViewsCount.TwoViews;
                    break;
                case layoutConfigurationTypeNumberOfShownViews.ThreeViews:
                    viewsCount = ViewsCount.ThreeViews;
                    break;
                case layoutConfigurationTypeNumberOfShownViews.FourViews:
                    viewsCount = ViewsCount.FourViews;
                    break;
                default:
                    throw new InvalidOperationException(string.Format(CultureInfo.CurrentCulture, "Unknown views count '{0}'.", layoutConfiguration.numberOfShownViews));
            }

            return viewsCount;
        }

        /// <summary>
        /// Gets previously stored splitter positions from loaded configuration.
        /// </summary>
        /// <param name="layoutConfiguration">Loaded configuration to read splitter positions from.</param>
        /// <returns>Read splitter positions.</returns>
        private SplitterPositions GetSplitterPositions(layoutConfigurationType layoutConfiguration)
        {
            if (layoutConfiguration == null)
            {
                throw new ArgumentNullException("layoutConfiguration");
            }

            // The three ratios are copied unchanged; the saved splitterPosition element must be
            // present.
            return new SplitterPositions
            {
                BottomSplitPositionRatio = layoutConfiguration.splitterPosition.bottomSplitPositionRatio,
                MainSplitPositionRatio = layoutConfiguration.splitterPosition.mainSplitPositionRatio,
                TopSplitPositionRatio = layoutConfiguration.splitterPosition.topSplitPositionRatio
            };
        }

        /// <summary>
        /// Reads view user settings from loaded layout configuration.
        /// </summary>
        /// <param name="viewUserSettings">Loaded user settings.</param>
        /// <returns>Read view user settings.</returns>
        private ViewUserSettingsContainer GetViewUserSettings(viewUserSettingsContainerType viewUserSettings)
        {
            ViewUserSettingsContainer userSettings = new ViewUserSettingsContainer();
            userSettings.ShownViewId = viewUserSettings.shownViewId;

            // The concrete saved type picks the translator. A null userSettings leaves
            // UserSettings unset with only ShownViewId filled, and any other unlisted type throws.
            userSettingsType loadedUserSettings = viewUserSettings.userSettings;
            if (loadedUserSettings is resultViewUserSettingsType)
            {
                userSettings.UserSettings = this.TranslateResultViewUserSettings(loadedUserSettings);
            }
            else if (loadedUserSettings is heatMapUserSettings)
            {
                userSettings.UserSettings = this.TranslateHeatMapUserSettings(loadedUserSettings);
            }
            else if (loadedUserSettings is lcChartUserSettingsType)
            {
                userSettings.UserSettings = this.TranslateLcChartUserSettings(loadedUserSettings);
            }
            else if (loadedUserSettings is gridUserSettingsType)
            {
                userSettings.UserSettings = this.TranslateGridViewUserSettings(loadedUserSettings);
            }
            else if (loadedUserSettings is scatterPlotUserSettingsType)
            {
                userSettings.UserSettings = this.TranslateScatterPlotUserSettings(loadedUserSettings);
            }
            else if (loadedUserSettings != null)
            {
                throw new InvalidOperationException(string.Format(CultureInfo.CurrentCulture, "User settings type '{0}' is not supported.", loadedUserSettings.GetType()));
            }

            return userSettings;
        }

        /// <summary>
        /// Translates scatter plot user settings.
        /// </summary>
        /// <param name="userSettings">Loaded user settings.</param>
        /// <returns>Translated scatter plot user configuration.</returns>
        private ViewUserSettingsBase TranslateScatterPlotUserSettings(userSettingsType userSettings)
        {
            // The cast holds because GetViewUserSettings calls this only after its type test. Only
            // the selected gene is carried over to the scatter plot settings.
            scatterPlotUserSettingsType scatterPlotUserSettings = (scatterPlotUserSettingsType)userSettings;
            return new ScatterPlotUserSettings { SelectedGene = scatterPlotUserSettings.selectedGene };
        }

        /// <summary>
        /// Translates loaded layout configuration to result view settings.
        /// </summary>
        /// <param name="userSettings">Loaded user settings.</param>
        /// <returns>Translated layout configuration.</returns>
        private ResultViewUserSettings TranslateResultViewUserSettings(userSettingsType userSettings)
        {
            resultViewUserSettingsType loadedResultView = (resultViewUserSettingsType)userSettings;
            ResultViewUserSettings resultView = new ResultViewUserSettings();
            resultView.ResultGridUserSettings = new GridUserSettings();
            // Both nested grid settings are required. Their XmlSettings strings are taken as they
            // are, without parsing.
            resultView.ResultGridUserSettings.XmlSettings = loadedResultView.resultGridUserSettings.xmlSettings;

            resultView.StatisticalGridUserSettings = new GridUserSettings();
            resultView.StatisticalGridUserSettings.XmlSettings = loadedResultView.statisticalGridUserSettings.xmlSettings;

            return resultView;
        }

        /// <summary>
        /// Translates loaded layout configuration to heat map settings.
        /// </summary>
        /// <param name="userSettings">Loaded user settings.</param>
        /// <returns>Translated layout configuration.</returns>
        private HeatMapUserSettings TranslateHeatMapUserSettings(userSettingsType userSettings)
        {
            heatMapUserSettings loadedHeatMapView = (heatMapUserSettings)userSettings;
            HeatMapUserSettings heatMapSettings = new HeatMapUserSettings();
            heatMapSettings.ShowLegend = loadedHeatMapView.showLegend;
            heatMapSettings.SelectedDye = loadedHeatMapView.selectedDye;

            // Heat map types map one to one by name; an unknown value throws
            // InvalidOperationException.
            switch (loadedHeatMapView.selectedHeatMapType)
            {
                case heatMapUserSettingsSelectedHeatMapType.Cq:
                    heatMapSettings.SelectedHeatMapType = HeatMapType.Cq;
                    break;
                case heatMapUserSettingsSelectedHeatMapType.Call:
                    heatMapSettings.SelectedHeatMapType = HeatMapType.Call;
                    break;
                case heatMapUserSettingsSelectedHeatMapType.Concentration:
                    heatMapSettings.SelectedHeatMapType = HeatMapType.Concentration;
                    break;
                case heatMapUserSettingsSelectedHeatMapType.Epf:
                    heatMapSettings.SelectedHeatMapType = HeatMapType.Epf;
                    break;
                case heatMapUserSettingsSelectedHeatMapType.Group:
                    heatMapSettings.SelectedHeatMapType = HeatMapType.Group;
                    break;
                case heatMapUserSettingsSelectedHeatMapType.TmCount:
                    heatMapSettings.SelectedHeatMapType = HeatMapType.TmCount;
                    break;
                case heatMapUserSettingsSelectedHeatMapType.Failure:
                    heatMapSettings.SelectedHeatMapType = HeatMapType.Failure;
                    break;
                case heatMapUserSettingsSelectedHeatMapType.CombinedCall:
                    heatMapSettings.SelectedHeatMapType = HeatMapType.CombinedCall;
                    break;
                case heatMapUserSettingsSelectedHeatMapType.Custom:
                    heatMapSettings.SelectedHeatMapType = HeatMapType.Custom;
                    break;
                default:
                    throw new InvalidOperationException(string.Format(CultureInfo.CurrentCulture, "Unknown heat map type '{0}'.", loadedHeatMapView.selectedHeatMapType));
            }

            return heatMapSettings;
        }

        /// <summary>
        /// Translates loaded layout configuration to lc chart configuration.
        /// </summary>
        /// <param name="userSettings">Loaded user settings.</param>
        /// <returns>Translated layout configuration.</returns>
        private LcChartUserSettings TranslateLcChartUserSettings(userSettingsType userSettings)
        {
            lcChartUserSettingsType loadedLcChartView = (lcChartUserSettingsType)userSettings;
            LcChartUserSettings chartSettings = new LcChartUserSettings();
            // Only the dye selection is restored for the chart view.
            chartSettings.SelectedDyes = loadedLcChartView.selectedDyes;
            return chartSettings;
        }

        /// <summary>
        /// Translates loaded layout configuration to grid view settings.
        /// </summary>
        /// <param name="userSettings">Loaded user settings.</param>
        /// <returns>Translated layout configuration.</returns>
        private GridUserSettings TranslateGridViewUserSettings(userSettingsType userSettings)
        {
            gridUserSettingsType loadedStatisticsGridView = (gridUserSettingsType)userSettings;
            GridUserSettings gridViewSettings = new GridUserSettings();
            // Only the XmlSettings string is restored, and it is left unparsed.
            gridViewSettings.XmlSettings = loadedStatisticsGridView.xmlSettings;
            return gridViewSettings;
        }

        /// <summary>
        /// Reads previously stored setting values from xml data.
        /// </summary>
        /// <param name="settings">Data model settings to write in.</param>
        /// <param name="loadedGeneralSettings">Loaded settings to read.</param>
        private void ReadStoredSettings(EndpointGenotypingSettings settings, epgSettingsGeneralType loadedGeneralSettings)
        {
            if (settings == null)
            {
                throw new ArgumentNullException("settings");
            }

            if (loadedGeneralSettings == null)
            {
                throw new ArgumentNullException("loadedGeneralSettings");
            }

            // Stored entries are appended to the model's existing lists, one per saved gene and
            // sample, and duplicates are kept as saved. A missing geneSettings or sampleSettings
            // array makes the foreach throw NullReferenceException.
            foreach (var loadedGeneralGeneSettings in loadedGeneralSettings.geneSettings)
            {
                GeneSettings geneSettings = this.BuildGeneSettings(loadedGeneralGeneSettings);
                settings.GeneSettings.Add(geneSettings);
            }

            foreach (var loadedGeneralSampleSettings in loadedGeneralSettings.sampleSettings)
            {
                SampleSettings sampleSettings = this.BuildSampleSettings(loadedGeneralSampleSettings);
                settings.SampleSettings.Add(sampleSettings);
            }
        }

        /// <summary>
        /// Builds gene settings from loaded general data.
        /// </summary>
        /// <param name="loadedGeneralGeneSettings">Loaded general data.</param>
        /// <returns>Built gene settings.</returns>
        private GeneSettings BuildGeneSettings(geneSettingsGeneralType loadedGeneralGeneSettings)
        {
            // Only the gene name and the removed flag are restored; these settings are later
            // matched to data sources by gene name in UpdateDataModel(container).
            return new GeneSettings
            {
                GeneName = loadedGeneralGeneSettings.geneName,
                Removed = loadedGeneralGeneSettings.removed
            };
        }

        /// <summary>
        /// Builds sample settings from loaded general data.
        /// </summary>
        /// <param name="loadedGeneralSampleSettings">Loaded general data.</param>
        /// <returns>Built sample settings.</returns>
        private SampleSettings BuildSampleSettings(sampleSettingsType loadedGeneralSampleSettings)
        {
            // Only the removed flag and the sample name are restored; data sources look these
            // settings up by sample name, and a missing one leaves their SampleSettings null.
            return new SampleSettings
            {
                Removed = loadedGeneralSampleSettings.removed,
                SampleName = loadedGeneralSampleSettings.sampleName
            };
        }
    }
}
