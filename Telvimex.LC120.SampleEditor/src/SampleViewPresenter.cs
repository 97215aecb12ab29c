namespace Telvimex.LC120.SampleEditor
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data.Objects.DataClasses;
    using System.Diagnostics.CodeAnalysis;
    using System.Drawing;
    using System.Globalization;
    using System.IO;
    using System.Drawing.Imaging;
    using System.Linq;
    using System.Text;
    using System.Windows.Forms;
    using System.Xml;
    using System.Xml.Serialization;

    using log4net;

    using Microsoft.Practices.CompositeUI;
    using Microsoft.Practices.CompositeUI.Commands;
    using Microsoft.Practices.CompositeUI.EventBroker;

    using Telvimex.LC120.Core;
    using Telvimex.LC120.Infrastructure.Interface;
    using Telvimex.LC120.Infrastructure.Interface.BusinessEntities;
    using Telvimex.LC120.Infrastructure.Interface.Constants;
    using Telvimex.LC120.Infrastructure.Interface.DomainModel;
    using Telvimex.LC120.Infrastructure.Interface.Services;
    using Telvimex.LC120.Reports.Interface;
    using Telvimex.LC120.SampleEditor.Model;
    using Telvimex.LC120.SampleEditor.Utilities;
    using Telvimex.LC120.SampleEditor.Configuration;
    using Telvimex.LC120.SampleEditor.Controls;
    using Telvimex.LC120.SampleEditor.Properties;

    /// <summary>SampleViewPresenter is a class that handles all SampleEditor actions.</summary>
    public class SampleViewPresenter : Presenter<ISampleView>
    {
        #region Private fields
        private static readonly ILog log = LogManager.GetLogger(typeof(SampleViewPresenter));

        private IColorResolvers colorResolvers;
        private List<string> concetrations;
        private EntityCollection<FactDetectionFormat> detectionFormat;
        private DimExperiment dimExperiment;
        private DimProject dimProject;
        private DimRun dimRun;
        private DomainModelContainer domainModelContainer;
        private PredefinedStringComparer dyeComparer;
        private DyeProvider dyeProvider;
        private List<IDyeAdapter> dyes;
        private ControlledWorkItem<ExperimentWorkItemController> experimentWorkItem;
        private FailureConstraint failureConstraints;
        private IGlobalConfigurationService globalConfig;
        private bool isDirty;
        private moduleData moduleConfiguration;
        private DimPlate plate;
        private PlateAdapter plateAdapter;
        private PlateConfigAdapter plateConfiguration;
        /// <summary>
        /// This value is used until SetupExperiment replaces it from the run.
        /// </summary>
        private Size plateSize = new Size(8, 16);
        private List<List<ISample>> replicateGroups;
        private BindingList<SampleAdapter> sampleAdapters;
        /// <summary>
        /// Every edit, paste, import and plate change pushes one SampleViewMemento here.
        /// </summary>
        private SampleMemory sampleMemory = new SampleMemory(Settings.Default.UndoStepsCount);
        private List<string> sampleConditions;
        private List<string> sampleNames;
        private BindingList<SampleTypeAdapter> sampleTypes;

        #endregion

        #region Services

        private IShellInformationProviderService shellInformationProviderService;

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of SampleViewPresenter class.
        /// </summary>
        /// <param name="shellInformationProviderService">Service which provides information about application shell.</param>
        /// <param name="colResolver">Resolvers of the default colors.</param>
        /// <exception cref="System.ArgumentNullException">shellInformationProviderService or colResolver is NULL.</exception>
        public SampleViewPresenter([ServiceDependency] IShellInformationProviderService shellInformationProviderService, [ServiceDependency] IColorResolvers colResolver)
        {
            if (shellInformationProviderService == null)
            {
                throw new ArgumentNullException("shellInformationProviderService");
            }

            if (colResolver == null)
            {
                throw new ArgumentNullException("colResolver");
            }
            this.shellInformationProviderService = shellInformationProviderService;

            this.colorResolvers = colResolver;

            this.sampleAdapters = new BindingList<SampleAdapter>();
            // Sample list changes drive the dirty flag through SamplesChanged.
            this.sampleAdapters.ListChanged += this.SamplesChanged;
            this.sampleTypes = new BindingList<SampleTypeAdapter>();
            this.sampleTypes.ListChanged += this.SampleTypesChanged;
            this.dyeProvider = DyeProvider.GetOrCreateDyeProvider(this);

            this.dyes = new List<IDyeAdapter>();
            this.sampleNames = new List<string>();
            this.sampleConditions = new List<string>();
            this.concetrations = new List<string>();
            this.replicateGroups = new List<List<ISample>>();
        }
        #endregion

        #region Properties

        /// <summary>
        /// Gets the collection of cofigured ColorResolvers
        /// </summary>
        public IColorResolvers ColorResolvers
        {
            get { return this.colorResolvers; }
        }

        /// <summary>
        /// Gets the collection of dyes to be used for detection.
        /// </summary>
        public IEnumerable<IDyeAdapter> DetectionFormat
        {
            get
            {
                return this.dyes;
            }
        }

        /// <summary>
        /// Gets module configuration.
        /// </summary>
        public moduleData ModuleConfiguration
        {
            get
            {
                return this.moduleConfiguration;
            }
        }

        /// <summary>
        /// Gets dye provider associated with this presenter.
        /// </summary>
        public DyeProvider MyDyeProvider
        {
            get
            {
                return this.dyeProvider;
            }
        }
        
        /// <summary>
        /// Gets sample types in presenter's sampleTypes collection.
        /// </summary>
        public IEnumerable<ISampleType> SampleTypes
        {
            get
            {
                return this.sampleTypes;
            }
        }

        /// <summary>
        /// Gets samples in presenter's samples collection.
        /// </summary>
        public BindingList<SampleAdapter> Samples
        {
            get
            {
                return this.sampleAdapters;
            }
        }

        #endregion

        #region Event handlers

        /// <summary>
        /// Handle changes in sample memory.
        /// Activate/deactivate Undo command.
        /// </summary>
        /// <param name="sender">Object that raised event.</param>
        /// <param name="e">SampleMemento which was changed.</param>
        private void SampleMemoryChanged(object sender, MemoryChangedEventArgs e)
        {
            // Undo is enabled only while the history holds at least one entry.
            if (e.Count > 0)
            {
                this.WorkItem.Commands["Undo"].Status = CommandStatus.Enabled;
            }
            else
            {
                this.WorkItem.Commands["Undo"].Status = CommandStatus.Disabled;
            }
        }
        #endregion

        #region Private methods
        /// <summary>
        /// Each sample in sample adapter list has reaction for each detection format dye.
        /// This method will fill the remaining plate positions with samples and reaction.
        /// </summary>
        /// <param name="plateMap">Map of the plate which represents occupied sample positions.</param>
        /// <param name="experiment">Experiment which owns this samples.</param>
        /// <param name="pltSize">Size of the plate.</param>
        /// <param name="sampleTypeCategories">Sample type categories.</param>
        private void AddDefaultSamplesToFillPlate(bool[][] plateMap, DimExperiment experiment, Size pltSize, IEnumerable<DimCategory> sampleTypeCategories)
        {
            for (int row = 0; row < pltSize.Height; row++)
            {
                for (int col = 0; col < pltSize.Width; col++)
                {
                    // The map is indexed [row][column] and must be built for the same plate size.
                    // Only positions with no existing reaction get a default sample, named "Sample
                    // " plus the position name.
                    if (!plateMap[row][col])
                    {
                        // reaction
                        var reaction = new DimReaction
                        {
                            SampleDescription = string.Concat("Sample ", NumberToPositionConverter.ConvertBack(row, col, pltSize)),
                            DimPosition = new DimPosition
                            {
                                Name = NumberToPositionConverter.ConvertBack(row, col, pltSize),
                                CreationDate = DateTime.Now,
                                LastEditDate = DateTime.Now
                            },
                            Note = string.Empty,
                            CreationDate = DateTime.Now,
                            LastEditDate = DateTime.Now,
                            DimCondition = new DimCondition
                            {
                                Name = string.Empty  //Samples condition is loaded from experiment definition data, so for default sample condition should be set to empty string.
                            },
                            DimPlate = experiment.DimPlate,
                        };

                        // This picks the category whose BusinessKey is 0 out of the QualifierKey 1
                        // categories. If there is none, the reaction's DimCategory stays null. The
                        // query does not depend on the position, yet it runs again for every empty
                        // one.
                        var sampleType = sampleTypeCategories.Where(t => t.BusinessKey == (int)Constants.SampleType.Unknown).FirstOrDefault();
                        reaction.DimCategory = sampleType;

                        experiment.DimReaction.Add(reaction);

                        // graph
                        foreach (FactDetectionFormat format in experiment.FactDetectionFormat)
                        {
                            // Every filled position gets one graph for each detection format and
                            // each run. With 2 dyes and 1 run, each new position gets 2 graphs.
                            foreach (DimRun run in experiment.DimRun)
                            {
                                var dimGenes = format.DimCategory.DimGene;
                                var dimGene = dimGenes
                                    .Where(x => x.TargetId.Equals(this.globalConfig.GetGlobalConfiguration().SampleEditorConstraintConfiguration.DefaultGeneName, StringComparison.Ordinal)).FirstOrDefault();
                                // A gene created here is attached to format.DimCategory. The
                                // lookup above therefore finds it on the next run of the loop for
                                // the same dye, so each dye gets one default gene rather than one
                                // per run.
                                if (dimGene == null)
                                {
                                    dimGene = new DimGene
                                                  {
                                                      CreationDate = DateTime.Now,
                                                      LastEditDate = DateTime.Now,
                                                      DimCategory = format.DimCategory,
                                                      DimProject = experiment.DimProject,
                                                      TargetId = this.globalConfig.GetGlobalConfiguration().SampleEditorConstraintConfiguration.DefaultGeneName,
                                                      IsDefined = true
                                                  };
                                }

                                // color
                                string color = this.colorResolvers.GetDefaultColorForPosition(reaction.DimPosition.Name).ToArgb().ToString(CultureInfo.InvariantCulture);

                                // Nothing keeps a local reference to this graph. It stays
                                // reachable only through the reaction, run and gene it is attached
                                // to. Color and TemplateColor start equal and hold the ARGB value
                                // as an invariant-culture integer string; for example, opaque red
                                // gives "-65536".
                                new FactGraph
                                {
                                    CreationDate = DateTime.Now,
                                    LastEditDate = DateTime.Now,
                                    Color = color,
                                    TemplateColor = color,
                                    DimReaction = reaction,
                                    DimRun = run,
                                    IsExcluded = false,
                                    DimGene = dimGene
                                };
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Gets dye's genes names list.
        /// </summary>
        /// <param name="dye">Dye whose genes name list will be returned.</param>
        /// <returns>Enumeration of gene names for given dye.</returns>
        private IEnumerable<string> GetGenesNameList(IDye dye)
        {
            IEnumerable<string> genesNamesList = null;
            if (this.dyeProvider != null && dye != null)
            {
                // This runs on the provider before the lookup, on every call. That includes the
                // per-dye loops in SetupExperiment and FactDetectionFormatAssociationChanged.
                this.dyeProvider.ClearUnassignedGenesFromAllDyes();
                IDyeAdapter dyeAdapter = this.dyeProvider.GetAdapter(dye.BusinessKey);
                // The gene query is deferred, so it reflects the dye's genes at the time the view
                // enumerates it.
                if (dyeAdapter != null)
                {
                    // for dealing gene name conditions when editing a gene name for the dye
                    genesNamesList = dyeAdapter.AssociatedGenes.Where(genes => genes.IsDefined).Select(genes => genes.Name);
                }
            }

            // Null is returned when the provider, the dye or its adapter is missing.
            return genesNamesList;
        }

        /// <summary>
        /// Builds the map of the plate positions occupied by the experiment's samples.
        /// </summary>
        /// <param name="experiment">Experiment object which owns this samples.</param>
        /// <param name="plateSize">Current size of the plate.</param>
        /// <returns>bool[][] Map of the plate which occupied sample positions.</returns>
        private bool[][] GetSamplesPositionMap(DimExperiment experiment, Size plateSize)
        {
            bool[][] plateMap = new bool[plateSize.Height][];
            for (int row = 0; row < plateSize.Height; row++)
            {
                plateMap[row] = new bool[plateSize.Width];
            }

            foreach (DimReaction reaction in experiment.DimReaction)
            {
                // Every reaction must have a position, otherwise setup stops.
                if (reaction.DimPosition == null)
                {
                    throw new InvalidOperationException(string.Format(CultureInfo.CurrentCulture, "Sample with id : '{0}' has no position defined.", reaction.ID));
                }
                string position = NumberToPositionConverter.Convert(reaction.DimPosition.Name, plateSize);
                Point p = PositionStringToPointConverter.Convert(position);
                try
                {
                    // Writing a position twice just sets true again; duplicates are not reported.
                    // An index outside the map is logged and rethrown as
                    // InvalidOperationException.
                    plateMap[p.X][p.Y] = true;
                }
                catch (IndexOutOfRangeException ex)
                {
                    log.Error(ex);
                    throw new InvalidOperationException(string.Format(CultureInfo.CurrentCulture, "Sample position '{0}' is out of range of the plate.", reaction.DimPosition.Name), ex);
                }
            }

            return plateMap;
        }

        /// <summary>
        /// Selects the categories of the given category type.
        /// </summary>
        /// <param name="allCategories">All DimCategory objects of experiment's project.</param>
        /// <param name="categoryType">The category type which will be returned.</param>
        /// <returns>Specific categories.</returns>
        private IEnumerable<DimCategory> GetSpecificCategories(DimCategory[] allCategories, int categoryType)
        {
            IEnumerable<DimCategory> dimSpecificCategories;

            if (allCategories != null)
            {
                // The query is deferred and is enumerated again at each use. Null entries are
                // skipped.
                dimSpecificCategories = allCategories.Where(category => category != null && category.QualifierKey == categoryType);
            }
            else
            {
                dimSpecificCategories = new List<DimCategory>();
            }

            return dimSpecificCategories;
        }

        /// <summary>
        /// Handle sample selection changes in plate.
        /// </summary>
        /// <param name="selectedSamples">Currently selected samples.</param>
        private void HandleSampleSelectionInPlate(IEnumerable<ISample> selectedSamples)
        {
            // A null selection or a single sample clears the group name and turns replication off.
            if (selectedSamples != null && selectedSamples.Count() > 1)
            {
                // Sorting makes the pivot the first selected sample in horizontal-position order.
                selectedSamples = selectedSamples.OrderBy(s => s, new SampleHorizontalPositionComparer());
                var pivot = selectedSamples.FirstOrDefault();
                // Each group is checked against its first sample. If every selected sample is a
                // replicate of it, the counts decide the outcome and the loop stops. If not, the
                // replication flag is set from the pivot and the next group is checked, so the
                // last group checked wins.
                if (replicateGroups.Count > 0)
                {
                    foreach (List<ISample> repGroup in replicateGroups)
                    {
                        var pivotSample = repGroup.FirstOrDefault();
                        if (pivotSample != null)
                        {
                            var nonReplicates = selectedSamples.Where(s => !pivotSample.IsReplicateOf(s));
                            if (nonReplicates.Count() == 0)
                            {
                                // A selection exactly the size of the group selects that group's
                                // name. With a group of 3, selecting all 3 shows its name, and
                                // selecting 2 shows none.
                                if (selectedSamples.Count() == repGroup.Count)
                                {
                                    this.View.SelectReplicateGroupName(pivotSample.Position);
                                    this.View.EnableSampleReplication = false;
                                    break;
                                }
                                else if (selectedSamples.Count() < repGroup.Count)
                                {
                                    this.View.SelectReplicateGroupName(string.Empty);
                                    this.View.EnableSampleReplication = false;
                                    break;
                                }
                                this.View.SelectReplicateGroupName(string.Empty);
                                if (pivot != null && !pivot.IsEmpty())
                                {
                                    this.View.EnableSampleReplication = true;
                                    break;
                                }
                                this.View.EnableSampleReplication = false;
                                break;
                            }
                            else
                            {
                                this.View.SelectReplicateGroupName(string.Empty);
                                if (pivot != null && !pivot.IsEmpty())
                                {
                                    this.View.EnableSampleReplication = true;
                                }
                                else
                                {
                                    this.View.EnableSampleReplication = false;
                                }
                            }
                        }
                    }
                }
                else
                {
                    if (pivot != null && !pivot.IsEmpty())
                    {
                        this.View.EnableSampleReplication = true;
                    }
                    else
                    {
                        this.View.EnableSampleReplication = false;
                    }
                }
            }
            else
            {
                this.View.SelectReplicateGroupName(string.Empty);
                this.View.EnableSampleReplication = false;
            }
        }

        /// <summary>
        /// Initializes the concentration list based on the combined list of all concentration values in the experiment.
        /// </summary>
        private void InitializeConcentrationsList()
        {
            this.concetrations.Clear();
            if (this.sampleAdapters != null)
            {
                // Values are formatted as "0.000E+0", so 0.00125 becomes "1.250E-3". Values that
                // match to four significant digits collapse into one entry.
                var distinctConcentrations = from s in this.sampleAdapters
                                             from allReaction in s.GetAllReactions()
                                             let reaction = allReaction
                                             where reaction.Concentration != null
                                             select reaction.Concentration.Value.ToString("0.000E+0", CultureInfo.InvariantCulture);

                // The field gets a new list instance here. The view must be handed the list again
                // after every rebuild, as at 1025 and 1482.
                this.concetrations = new List<string>(distinctConcentrations.Distinct());
            }
            // This is a string sort, not a numeric one: "1.000E+1" comes before "2.000E-3".
            this.concetrations.Sort();
        }

        /// <summary>
        /// Initializes the sample conditions list based on the combined list of all conditions in the experiment.
        /// </summary>
        private void InitializeSampleConditionsList()
        {
            this.sampleConditions.Clear();
            if (this.sampleAdapters != null)
            {
                var distinctDictinonary = from s in this.sampleAdapters
                                          where !string.IsNullOrWhiteSpace(s.Condition)
                                          select s.Condition;
                // Distinct and the sort compare exactly, so "Dog" and "dog" are both kept.
                // Whitespace-only conditions are left out.
                this.sampleConditions = new List<string>(distinctDictinonary.Distinct());
            }
            this.sampleConditions.Sort();
        }

        /// <summary>
        /// Initializes the sample names list based on the combined list of all unique samples names in the experiment.
        /// </summary>
        private void InitializeSampleNamesList()
        {
            this.sampleNames.Clear();
            if (this.sampleAdapters != null)
            {
                var distinctDictinonary = from s in this.sampleAdapters
                                          where !string.IsNullOrWhiteSpace(s.Name)
                                          select s.Name;
                this.sampleNames = new List<string>(distinctDictinonary.Distinct());
            }
            this.sampleNames.Sort();
        }

        /// <summary>Reads dyes from domain model experiment data holder.</summary>
        /// <param name="detecFormat">Detection format collection.</param>
        private void SetDetectionFormat(EntityCollection<FactDetectionFormat> detecFormat)
        {
            // The old collection is unhooked first, so repeated setups do not add a second
            // handler.
            if (this.detectionFormat != null)
            {
                this.detectionFormat.AssociationChanged -= new CollectionChangeEventHandler(FactDetectionFormatAssociationChanged);
            }

            this.detectionFormat = detecFormat;
            this.dyes.Clear();

            if (this.detectionFormat != null)
            {
                // Dyes follow the order of the detection format. The view gets them sorted by
                // dyeComparer instead.
                foreach (var categoryDye in this.detectionFormat)
                {
                    this.dyes.Add(this.dyeProvider.GetOrCreateDyeAdapter(categoryDye.DimCategory));
                }
            }

            if (this.detectionFormat != null)
            {
                this.detectionFormat.AssociationChanged += new CollectionChangeEventHandler(FactDetectionFormatAssociationChanged);
            }
        }

        /// <summary>
        /// Builds replicate groups collection.
        /// </summary>
        private void SetReplicateGroups()
        {
            this.replicateGroups.Clear();
            List<List<ISample>> tmpReplicateGroups = new List<List<ISample>>();
            if (this.sampleAdapters != null)
            {
                foreach (SampleAdapter sampleAdapter in sampleAdapters)
                {
                    if (!sampleAdapter.IsEmpty())
                    {
                        bool found = false;
                        foreach (var group in tmpReplicateGroups)
                        {
                            var pivot = group.FirstOrDefault();
                            // Each sample is compared only with the first member of each temporary
                            // group, never with the other members.
                            if (pivot != null && sampleAdapter.IsReplicateOf(pivot))
                            {
                                group.Add(sampleAdapter);
                                found = true;
                            }
                        }

                        if (!found)
                        {
                            var newGroup = new List<ISample>();
                            newGroup.Add(sampleAdapter);
                            tmpReplicateGroups.Add(newGroup);
                        }
                    }
                    else
                    {
                        sampleAdapter.Replicate = null;
                    }
                }
            }

            // group samples to valid groups (more than 1 sample)
            // for single sample group unset replicate
            foreach (var group in tmpReplicateGroups)
            {
                // A group of one is not a replicate group, and its sample's Replicate is cleared.
                if (group.Count > 1)
                {
                    this.replicateGroups.Add(group);
                }
                else
                {
                    foreach (var sample in group)
                    {
                        sample.Replicate = null;
                    }
                }
            }

            List<string> groupNames = new List<string>();
            foreach (var group in this.replicateGroups)
            {
                group.Sort(new SampleHorizontalPositionComparer());
                var repGroupPivot = group.FirstOrDefault();
                if (repGroupPivot != null)
                {
                    // The group is named after the Position of its first sample in
                    // SampleHorizontalPositionComparer order. View_ReplicateNameSelectionChanged
                    // finds groups by this name.
                    groupNames.Add(repGroupPivot.Position);
                    foreach (var sample in group)
                    {
                        // The pivot's Replicate points to itself as well.
                        sample.Replicate = repGroupPivot;

                        foreach (IDyeAdapter dyeAdapter in this.dyes)
                        {
                            // Every member takes the pivot's color for each dye. Dyes must
                            // therefore be set up before this runs.
                            sample[dyeAdapter.BusinessKey].Color = repGroupPivot[dyeAdapter.BusinessKey].Color;
                        }
                    }
                }
            }

            this.View.SetReplicateGroupNames(groupNames);

            // check/uncheck sample replication option, enable/disable checkbox if needed
            HandleSampleSelectionInPlate(this.View.GetSamplesSelectedInPlate());
        }

        /// <summary>
        /// Configures ModuleViewConfiguration and passes the plate configuration to the view.
        /// </summary>
        /// <param name="moduleConfig">Deserialized xml configuration.</param>
        /// <param name="associatedDyes">Dyes associated with experiment.</param>
        /// <param name="associatedTypes">Sample types associated with experiment.</param>
        private void SetupConfiguration(moduleData moduleConfig, IEnumerable<IDye> associatedDyes, IEnumerable<ISampleType> associatedTypes)
        {
            // After this, ModuleConfiguration and its plateView are never null.
            if (moduleConfig == null)
            {
                moduleConfig = new moduleData();
            }

            if (moduleConfig.plateView == null)
            {
                moduleConfig.plateView = new plateViewConfig();
            }

            this.moduleConfiguration = moduleConfig;
            this.plateConfiguration = new PlateConfigAdapter(moduleConfig.plateView, associatedDyes, associatedTypes);
            this.View.SetPlateConfiguration(this.plateConfiguration);
        }

        /// <summary>
        /// Creates new SampleAdapter instances based on the current sampleAdapters collection.
        /// This method is used in paste operation to provide samples for field value checks.
        /// Samples are checked for errors in the context of value changes.
        /// </summary>
        /// <returns>Checked SampleAdapter objects, reflecting the original sampleAdapters collection.</returns>
        private IList<SampleAdapter> GetSamplesCopies()
        {
            // Create dye provider copy.  It is used as the provider of dyes for the samples copies.
            DyeProvider dyeProviderCopy = DyeProvider.CreateCopyOfProvider(this.dyeProvider);

            // Create list of copyes samples.
            // Caution - configuration shouldn't be reassigned.  Original configuratiuon is good for copies.
            return ((from item in this.sampleAdapters select new SampleAdapter(item, this.sampleTypes, dyeProviderCopy, this.plateConfiguration, this.plateSize)).ToList());
        }

        /// <summary>
        /// Creates sample rows from the samples in the destination and applies
        /// the changed values of the samples in source on them.
        /// </summary>
        /// <param name="destination">Destination collection where source will be applied to.</param>
        /// <param name="source">The samples that will applied on the destination collection.</param>
        /// <returns>Sample rows of the destination with the source values applied.</returns>
        private IEnumerable<ISampleRow> MergeSamples(ref BindingList<SampleAdapter> destination, IEnumerable<ISampleRow> source)
        {
            List<ISampleRow> newSampleRows = new List<ISampleRow>();
            if (destination != null)
            {
                foreach (SampleAdapter sample in destination)
                {
                    newSampleRows.AddRange(SampleRowAdapter.CreateSampleRows(sample, this.dyes, true));
                }

                foreach (ISampleRow sample in source)
                {
                    // Updating sample properties
                    var sampleRows = newSampleRows.Where(dr => dr.Position == sample.Position);
                    var destinationSample = destination.Where(d => d.Position == sample.Position).FirstOrDefault();
                    // A null source field is left as it is, while an empty string is still
                    // applied. Sample-level fields go to every dye row at that position. A
                    // position missing from the destination changes nothing.
                    if (sample.Name != null && destinationSample != null && destinationSample.Name != sample.Name)
                    {
                        foreach (var resultRow in sampleRows)
                        {
                            resultRow.Name = sample.Name;
                        }
                    }

                    // A negative Type counts as not given and is not applied.
                    if (sample.Type >= 0 && destinationSample != null && destinationSample.Type != sample.Type)
                    {
                        foreach (var resultRow in sampleRows)
                        {
                            resultRow.Type = sample.Type;
                        }
                    }

                    if (sample.Condition != null && destinationSample != null && destinationSample.Condition != sample.Condition)
                    {
                        foreach (var resultRow in sampleRows)
                        {
                            resultRow.Condition = sample.Condition;
                        }
                    }

                    if (sample.Note != null && destinationSample != null && destinationSample.Note != sample.Note)
                    {
                        foreach (var resultRow in sampleRows)
                        {
                            resultRow.Note = sample.Note;
                        }
                    }

                    if (sample.PreparationNote != null && destinationSample != null && destinationSample.PreparationNote != sample.PreparationNote)
                    {
                        foreach (var resultRow in sampleRows)
                        {
                            resultRow.PreparationNote = sample.PreparationNote;
                        }
                    }

                    // Updating sample reactions properties
                    var resultReaction = sampleRows.Where(r => r.Dye.BusinessKey == sample.Dye.BusinessKey).FirstOrDefault();
                    // Color, gene and concentration are applied only to the row for the source
                    // row's dye.
                    if (resultReaction != null)
                    {
                        if (sample.IsColorDefined && sample.ColorCode != resultReaction.ColorCode)
                        {
                            resultReaction.ColorCode = sample.ColorCode;
                        }

                        if (sample.GeneName != null && sample.GeneName != resultReaction.GeneName)
                        {
                            resultReaction.GeneName = sample.GeneName;
                        }

                        // The concentration is copied only when the merged row's Type is 1 and its
                        // gene name is not blank. It is read after the gene name above has been
                        // applied.
                        if (resultReaction.Type == (int)Constants.SampleType.Standard && !string.IsNullOrWhiteSpace(resultReaction.GeneName))
                        {
                            if (sample.GeneConcentration.HasValue)
                            {
                                if (resultReaction.GeneConcentration != sample.GeneConcentration)
                                {
                                    resultReaction.GeneConcentration = sample.GeneConcentration;
                                }
                            }
                        }
                    }
                }
            }

            return newSampleRows;
        }

        /// <summary>
        /// Receives data from e.Text and parses the clipboard into a sample collection.
        /// Then updated existing samples with parsed content and appends new samples.
        /// </summary>
        /// <param name="sender">Object which steered operation execution.</param>
        /// <param name="e">Input text and PropertyOrder.</param>
        private void PasteOperationExecuted(object sender, PasteEventArgs e)
        {
            List<string> parserErrors = new List<string>();

            IEnumerable<ISampleRow> newSamplesList = ClipboardSamplesParser.Parse(e.PropertyOrder, this.sampleTypes, this.dyes, this.plateSize, globalConfig.GetGlobalConfiguration().SampleEditorConstraintConfiguration.DefaultGeneName, ref parserErrors);

            if (newSamplesList.Count() > 0)
            {
                // Create the new samples and their replicates
                var newSamples = new BindingList<SampleAdapter>(GetSamplesCopies());

                // The preview merge works on copies bound to a copied dye provider. The live
                // samples are changed only after the user confirms.
                if (this.View.ConfirmImportOperation(MergeSamples(ref newSamples, newSamplesList), parserErrors))
                {
                    List<SampleMemento> mementoes = new List<SampleMemento>();
                    foreach (SampleAdapter adapter in this.sampleAdapters)
                    {
                        mementoes.Add(adapter.CreateMemento());
                    }

                    // The snapshot of all samples and the plate is pushed before the live merge,
                    // so one undo returns to the state before the paste.
                    sampleMemory.Push(new SampleViewMemento(mementoes, plateAdapter.CreateMemento()));
                    // The second merge repeats the same source rows on the live list. Its returned
                    // rows are not used.
                    MergeSamples(ref this.sampleAdapters, newSamplesList);
                }
            }
            else
            {
                this.View.DisplayMessage("No valid samples rows found in clipboard. \n   •   Check for inconsistencies in the header line. \n   •   Check spelling in the Position and Dye Columns.", "Paste Sample List", MessageBoxIcon.Asterisk);
            }
        }

        /// <summary>
        /// Gets experiment filename from shell information provider service.
        /// </summary>
        /// <returns>Experiment Filename.</returns>
        public string GetExperimentFileName()
        {
            return this.shellInformationProviderService.GetExperimentName(this.shellInformationProviderService.ActiveExperimentId);
        }

        /// <summary>
        /// Gets the plate ID. If plate.PlateId is null or empty the default plate ID from the settings will be returned.
        /// </summary>
        /// <returns>Plate Id.</returns>
        public string GetPlateId()
        {
            // This throws before SetupExperiment has run and after OnCloseView.
            if (this.plate == null)
            {
                throw new InvalidOperationException("Unable to retrieve plate id. Plate is not set.");
            }

            if (string.IsNullOrEmpty(this.plate.PlateId))
            {
                return Settings.Default.DefaultPlateId;
            }

            return this.plate.PlateId;
        }

        /// <summary>
        /// Gets the software version number ("1.0.0.0") of the running LC120 software
        /// </summary>
        /// <returns>Software version number.</returns>
        public string GetSoftwareVersion()
        {
            // This is the version of the assembly holding this presenter, not of the host
            // executable.
            return System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString();
        }

        #endregion

        #region Overriden methods

        /// <summary>
        /// Dispose memory. When view is closed, method makes sure that resources are disposed before
        /// presenter object destruction.
        /// </summary>
        public override void OnCloseView()
        {
            // removing event handlers from the view
            this.View.SampleNamesListChanged -= this.View_SampleNamesListChanged;
            this.View.SampleConditionsListChanged -= this.View_SampleConditionsListChanged;
            this.View.SampleConcentrationsListChanged -= this.View_SampleConcentrationsListChanged;
            this.View.GeneEdited -= this.View_GeneEdited;
            this.View.SamplesEdited -= this.View_SamplesEdited;
            this.View.ReplicateNameSelectionChanged -= this.View_ReplicateNameSelectionChanged;
            this.View.PlateSamplesSelectionChanged -= this.View_Plate_SamplesSelectionChanged;
            this.View.PasteCommandExecuted -= this.PasteOperationExecuted;
            this.View.ImportDelimitedTextExecuted -= this.ImportDelimitedTextExecuted;
            this.View.SamplesEditing -= this.SamplesEditing;

            this.detectionFormat.AssociationChanged -= this.FactDetectionFormatAssociationChanged;
            this.detectionFormat = null;

            // The subscriptions are removed so the broker does not call handlers on a presenter
            // whose fields are cleared below.
            this.WorkItem.EventTopics["topic://ExperimentSaving"].RemoveSubscription(this, "ExperimentSavingHandler");
            this.WorkItem.EventTopics["topic://LosingFocus"].RemoveSubscription(this, "LosingFocusHandler");

            // After this, most members throw NullReferenceException. sampleMemory is left as it
            // is.
            this.sampleAdapters.Clear();
            this.sampleAdapters = null;
            this.sampleTypes.Clear();
            this.sampleTypes = null;
            this.plate = null;
            this.dyeProvider = null;
            this.dyes.Clear();
            this.dyes = null;
            this.detectionFormat = null;
            this.moduleConfiguration = null;
            this.plateConfiguration = null;
            this.dimExperiment = null;
            this.dimProject = null;
            this.dimRun = null;
            this.replicateGroups = null;
            this.experimentWorkItem = null;

            this.CloseView();
        }

        /// <summary>
        /// Called when view is loaded and ready to use.  Set UI state upon load.
        /// </summary>
        public override void OnViewReady()
        {
            // set event handlers
            this.View.SampleNamesListChanged += this.View_SampleNamesListChanged;
            this.View.SampleConditionsListChanged += this.View_SampleConditionsListChanged;
            this.View.SampleConcentrationsListChanged += this.View_SampleConcentrationsListChanged;
            this.View.GeneEdited += this.View_GeneEdited;
            this.View.SamplesEdited += this.View_SamplesEdited;
            this.View.ReplicateNameSelectionChanged += this.View_ReplicateNameSelectionChanged;
            this.View.PlateSamplesSelectionChanged += this.View_Plate_SamplesSelectionChanged;
            this.View.PasteCommandExecuted += this.PasteOperationExecuted;
            this.View.ImportDelimitedTextExecuted += this.ImportDelimitedTextExecuted;
            this.View.SamplesEditing += this.SamplesEditing;

            // This is null when the parent is not an experiment work item; the dirty and change
            // notifications check for that.
            this.experimentWorkItem = this.WorkItem.Parent as ControlledWorkItem<ExperimentWorkItemController>;
            // Undo starts disabled, and SampleMemoryChanged keeps it in step with the history from
            // here on.
            this.WorkItem.Commands["Undo"].Status = CommandStatus.Disabled;
            sampleMemory.Changed += this.SampleMemoryChanged;
            
            base.OnViewReady();
        }

        #endregion

        /// <summary>
        /// Reload editor with original data.
        /// </summary>
        public void Reset()
        {
            // The sample type categories held now are passed as allCategories. Only those whose
            // QualifierKey is 1 get through the filter in SetupExperiment.
            if (this.sampleTypes != null && this.dimProject != null)
            {
                IEnumerable<DimCategory> sampleTypeCategories = from st in this.sampleTypes select st.Value as DimCategory;
                SetupExperiment(this.domainModelContainer, this.globalConfig, sampleTypeCategories.ToArray(), this.moduleConfiguration);
                // The history is cleared after the reload, so undo cannot go back past a reset.
                sampleMemory.Clear();
            }
        }

        /// <summary>
        /// Populates GUI objects with data.
        /// </summary>
        /// <param name="domainModelContainer">DomainModel container.</param>
        /// <exception cref="System.ArgumentNullException">domainModelContainer is NULL or globalConfigService or is NULL.</exception>
        [SuppressMessage("Microsoft.Performance", "CA1804:RemoveUnusedLocals", MessageId = "samplesCount", Justification = "Variable needed for overflow check of the multiplication.")]
        public void SetupExperiment(DomainModelContainer domainModelContainer, IGlobalConfigurationService globalConfigService, DimCategory[] allCategories, moduleData moduleConfig)
        {
            if (domainModelContainer == null)
            {
                throw new ArgumentNullException("domainModelContainer");
            }

            this.domainModelContainer = domainModelContainer;

            this.dyeComparer = new PredefinedStringComparer(this.domainModelContainer.GetDyeOrderDefinition().ToList());

            // This throws when the study has no project.
            this.dimProject = this.domainModelContainer.DimStudy.DimProject.First();
            if (this.dimProject.DimExperiment == null || this.dimProject.DimExperiment.FirstOrDefault() == null)
            {
                throw new InvalidOperationException("Can not setup sample editor - Experiment is missing == null.");
            }

            this.dimExperiment = this.dimProject.DimExperiment.First();

            if (this.dimExperiment.DimRun == null || this.dimExperiment.DimRun.FirstOrDefault() == null)
            {
                throw new InvalidOperationException("Can not setup sample editor - Run object is missing == null.");
            }

            this.dimRun = this.dimExperiment.DimRun.First();

            if (globalConfigService == null)
            {
                throw new ArgumentNullException("globalConfigService", "Argument can not be null.");
            }

            this.globalConfig = globalConfigService;
            this.View.SetDefaultGeneName(this.globalConfig.GetGlobalConfiguration().SampleEditorConstraintConfiguration.DefaultGeneName);

            // Width holds the run's columns and Height its rows, as the map and fill loops expect.
            this.plateSize = new Size(this.dimRun.PlateColumnsCount, this.dimRun.PlateRowsCount);

            if (plateSize.Height < 0 || plateSize.Width < 0)
            {
                throw new ArgumentException("Plate size can not have negative values.", "plateSize");
            }

            try
            {
                checked
                {
                    // Nothing reads samplesCount; the checked multiplication is there only to
                    // throw when columns × rows overflows an int. For example, 46341 × 46341 =
                    // 2,147,488,281 is past int.MaxValue and throws, while 46340 × 46340 =
                    // 2,147,395,600 fits.
                    int samplesCount = plateSize.Width * plateSize.Height;
                }
            }
            catch (OverflowException oex)
            {
                log.Error(oex);
                throw new ArgumentException("Maximum number of samples exceeded by using plate of given size.", "plateSize", oex);
            }

            // Sample types are the categories whose QualifierKey is 1.
            IEnumerable<DimCategory> dimSpecificCategories = GetSpecificCategories(allCategories, 1);
            bool[][] plateMap = GetSamplesPositionMap(this.dimExperiment, this.plateSize);

            // The map has to be built before filling, because filling adds reactions to
            // experiment.DimReaction. Afterwards every plate position has a reaction, so the
            // adapters created below cover the whole plate.
            AddDefaultSamplesToFillPlate(plateMap, this.dimExperiment, this.plateSize, dimSpecificCategories);
            if (this.dimExperiment.DimPlate == null)
            {
                throw new InvalidOperationException("Can not setup sample editor's plate - Plate object is missing == null.");
            }

            this.plate = this.dimExperiment.DimPlate;

            if (plateAdapter != null)
            {
                plateAdapter.PropertyChanging -= PlatePropertyChanging;
                plateAdapter.PropertyChanged -= PlatePropertyChanged;
            }

            // The old adapter's handlers are removed above before it is replaced. The new one is
            // hooked only after the view has received it.
            this.plateAdapter = new PlateAdapter(plate);
            this.View.SetupPlate(this.plateAdapter);

            if (plateAdapter != null)
            {
                plateAdapter.PropertyChanging += PlatePropertyChanging;
                plateAdapter.PropertyChanged += PlatePropertyChanged;
            }

            // Dyes must be filled before they are given to the view and to SetupConfiguration.
            SetDetectionFormat(this.dimExperiment.FactDetectionFormat);

            this.View.SetDyes(this.dyes.OrderBy(d => d.Name, this.dyeComparer));

            // Sample types must be filled before SetupConfiguration runs and before the
            // SampleAdapter instances are built from them.
            this.sampleTypes.Clear();
            foreach (DimCategory type in dimSpecificCategories)
            {
                this.sampleTypes.Add(new SampleTypeAdapter(type));
            }

            this.View.SetSampleTypes(this.sampleTypes);

            this.View.SetupPlateView(this.plateSize);

            this.SetupConfiguration(moduleConfig, this.dyes, this.sampleTypes);
            
            if (failureConstraints != null)
            {
                failureConstraints.PropertyChanged -= FailureConstraints_PropertyChanged;
            }

            // The old constraint's handler is removed above, so only the current one marks the
            // editor dirty.
            failureConstraints = new FailureConstraint(this.dimExperiment);
            failureConstraints.PropertyChanged += FailureConstraints_PropertyChanged;
            this.View.SetFailureConstraints(failureConstraints);
            
            sampleAdapters.Clear();
            // With events off, adding one adapter per reaction does not run SamplesChanged for
            // each add. Turning them back on does not raise a reset by itself, so the view gets
            // the loaded list through SetDataSource further down.
            sampleAdapters.RaiseListChangedEvents = false;
            
            foreach (DimReaction reaction in this.dimExperiment.DimReaction)
            {
                var sample = new SampleAdapter(reaction, this.sampleTypes, this.dyeProvider, this.colorResolvers, this.plateConfiguration, globalConfig.GetGlobalConfiguration().SampleEditorConstraintConfiguration.DefaultGeneName, plateSize);
                
                this.sampleAdapters.Add(sample);
            }

            sampleAdapters.RaiseListChangedEvents = true;
            this.isDirty = false;
            this.sampleAdapters.OrderBy(s => s.Position);
            this.InitializeSampleNamesList();
            this.InitializeSampleConditionsList();
            this.InitializeConcentrationsList();
            // This runs after dyes and adapters are loaded because it copies dye colors and reads
            // the view's current selection.
            this.SetReplicateGroups();
            this.View.SetDataSource(this.sampleAdapters, this.dyeComparer);
            this.View.SetSampleNamesList(this.sampleNames);
            this.View.SetSampleConditionsList(this.sampleConditions);
            this.View.SetSampleConcentrationsList(this.concetrations);

            foreach (IDyeAdapter dyeAdapter in this.dyes)
            {
                this.View.SetGenesList(dyeAdapter, GetGenesNameList(dyeAdapter));
            }
        }

        /// <summary>
        /// Raise a SamplesEditing event whenever Plate properties change.
        /// </summary>
        /// <param name="sender">The plate which was changed.</param>
        /// <param name="e">The Plate PropertyChanging arguments.</param>
        private void PlatePropertyChanging(object sender, PropertyChangingEventArgs e)
        {
            // An empty affected list makes SamplesEditing snapshot every sample together with the
            // plate. The undo entry is pushed before the plate property changes.
            this.SamplesEditing(sender, new SamplesEditEventArgs(new List<ISample>()));
        }

        /// <summary>
        /// Updates the enclosing experiment's DirtyFlag on every change in plate properties.
        /// </summary>
        /// <param name="sender">The plate which was changed.</param>
        /// <param name="e">The Plate PropertyChanged arguments.</param>
        private void PlatePropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            this.isDirty = true;
            
            if (this.experimentWorkItem != null)
            {
                this.experimentWorkItem.Controller.SetDirtyFlag("SampleEditor", true);
            }
        }

        /// <summary>
        /// Updates DomainModel samples and sample types objects.
        /// </summary>
        public DimProject UpdateDomainModel()
        {
            foreach (SampleAdapter sampleAdapter in this.sampleAdapters)
            {
                sampleAdapter.SaveToDomainModelObject(this.dyes, this.dimRun, this.dimProject, globalConfig.GetGlobalConfiguration().SampleEditorConstraintConfiguration.DefaultGeneName);
            }

            foreach (SampleTypeAdapter sampleTypeAdapter in this.sampleTypes)
            {
                sampleTypeAdapter.SaveToDomainModel();
            }

            // Removal of unused genes.
            for (int g = dimProject.DimGene.Count - 1; g >= 0; g--)
            {
                // The loop counts down because clearing DimProject can take the gene out of
                // dimProject.DimGene. That way the indexes of genes not yet visited stay valid.
                DimGene gene = dimProject.DimGene.ElementAt(g);
                // Genes of dyes still in use are detached only when no graph refers to them. Genes
                // of dyes no longer in use are detached along with every graph link to them.
                if (this.dyes.Exists(d => d.BusinessKey == gene.DimCategory.BusinessKey))
                {
                    if (gene.FactGraph.Count == 0)
                    {
                        gene.DimCategory = null;
                        gene.DimProject = null;
                        gene.FactGeneRole.Clear();
                        gene.FactGraph.Clear();
                    }
                }
                else
                {
                    if (gene.FactGraph.Count > 0)
                    {
                        foreach (FactGraph graph in gene.FactGraph.ToList())
                        {
                            graph.DimReaction = null;
                            graph.DimRun = null;
                            graph.DimGene = null;
                        }
                    }

                    gene.DimCategory = null;
                    gene.DimProject = null;
                    gene.FactGeneRole.Clear();
                    gene.FactGraph.Clear();
                }
            }

            this.failureConstraints.SaveToDomainModel();
            // After a save the undo history is dropped, so undo cannot step back across it. The
            // controller's dirty flag is not cleared here.
            this.sampleMemory.Clear();
            this.isDirty = false;
            return this.dimProject;
        }

        /// <summary>
        /// Updates the color value in DomainModel samples objects for the template color.
        /// </summary>
        public DimProject UpdateDomainModelWithTemplateColor()
        {
            foreach (SampleAdapter sampleAdapter in this.sampleAdapters)
            {
                sampleAdapter.SaveTemplateColorToDomainModelObject(this.dyes, this.dimRun, this.dimProject, globalConfig.GetGlobalConfiguration().SampleEditorConstraintConfiguration.DefaultGeneName);
            }

            return this.dimProject;
        }

        /// <summary>
        /// Reports current sample and plate layout in HTML format to be shown within results view.
        /// </summary>
        /// <param name="path">The Path where the report HTML file will be saved.</param>
        /// <param name="name">The name of the HTML report file.</param>
        /// <returns>NavigationItem defining the HTML file with report.</returns>
        public INavigationItem ReportAsHtml(string path, string name)
        {
            if (path == null)
            {
                throw new ArgumentNullException("path", "Argument can not be null.");
            }

            if (name == null)
            {
                throw new ArgumentNullException("name", "Argument can not be null.");
            }

            // For the report, a throwaway configuration shows every field. It is applied to all
            // samples and then set back to plateConfiguration below.
            PlateConfigAdapter conf = new PlateConfigAdapter(new plateViewConfig(), this.dyes, this.sampleTypes);
            conf.IsSampleReplicateVisible = true;
            conf.IsSampleNameVisible = true;
            conf.IsSampleConditionVisible = true;
            conf.IsSampleTypeVisible = true;

            foreach (IReactionInPlateConfig config in conf.ReactionsConfiguration)
            {
                config.IsConcentrationVisible = true;
                config.IsGeneVisible = true;
            }

            foreach (SampleAdapter sa in this.Samples)
            {
                sa.SampleDisplayConfiguration = conf;
            }

            using (PlateOnlyReport plateReport = new PlateOnlyReport(this.plateSize, this.Samples))
            {
                using (MemoryStream plateImageStream = new MemoryStream())
                {
                    // The plate image is rendered first and then read back from the stream as the
                    // report's bitmap.
                    plateReport.ExportToImage(plateImageStream, ImageFormat.MemoryBmp);

                    using (SampleEditorReport report = new SampleEditorReport())
                    {
                        // Type 5 samples are left out of the report data but still appear in the
                        // plate image.
                        var samples = Samples.Where(s => s.Type != (int)Constants.SampleType.EMPTY);

                        var adapter = new ReportContext(samples, this.dyes)
                        {
                            PlateId = GetPlateId()
                        };

                        report.SetDataSource(adapter);
                        report.SetPlateImage(new Bitmap(plateImageStream));
                        report.ExportToHtml(Path.Combine(path, name));
                    }
                }
            }

            // Samples go back to the editor's own display configuration.
            foreach (SampleAdapter sa in this.Samples)
            {
                sa.SampleDisplayConfiguration = this.plateConfiguration;
            }

            // An absolute Uri requires path to be rooted, otherwise a UriFormatException is
            // thrown.
            return new NavigationItem("Samples", new Uri(Path.Combine(path, name), UriKind.Absolute));
        }

        /// <summary>
        /// Persists the changes of the experiment to the Domain Model on experiment save. 
        /// This is necessary for unloaded editors (not active/visible editors) which haven't updated the Domain Model.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The argument which holds the name of the experiment to be saved.</param>
        [EventSubscription("topic://ExperimentSaving")]
        public void ExperimentSavingHandler(object sender, Infrastructure.Interface.EventArgs<string> e)
        {
            // An unchanged editor still writes template colors on every save.
            if (this.isDirty)
            {
                UpdateDomainModel();
                if (experimentWorkItem != null)
                {
                    experimentWorkItem.Controller.DomainModelChanged(this.WorkItem, ScopeOfChanges.Any);
                }
            }
            else
            {
                UpdateDomainModelWithTemplateColor();
            }
        }

        /// <summary>
        /// Handles losing focus to other parts of the application.
        /// When the experiment's raw data was recorded and analysis was done the user can keep or discard changes made on the Sample editor.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The LosingFocusEventArgs e which contains the Cancel property and the option for invoking the save as dialog.
        /// Parameter is NULL when switching from the sample editor to another module (diagnostics or results).</param>
        [EventSubscription("topic://LosingFocus")]
        public void LosingFocusHandler(object sender, LosingFocusEventArgs e)
        {
            this.View.HandleLoosingFocus();
            // A null argument means a switch to another module. Then only the view's focus
            // handling runs and nothing is written.
            if (e != null)
            {
                if (this.isDirty)
                {
                    // The user is asked only when the experiment has raw data and at least one
                    // analysis. Otherwise the edits are saved without asking.
                    if (this.dimExperiment.HasRawData && this.dimExperiment.DimProject.DimAnalysis.Any())
                    {
                        // If the editor is in dirty state and there exists at least one analysis for this experiment 
                        // we must inform user about sample/plate layout changes and invalidation of analyses all together. 
                        // The layout change must be later reflected on results view.
                        switch (this.View.AskUserSampleLayoutChanged())
                        {
                            case SampleLayoutChanged.Recalculate: // Update the domain model.
                                UpdateDomainModel();
                                if (this.experimentWorkItem != null)
                                {
                                    this.experimentWorkItem.Controller.DomainModelChanged(this.WorkItem, ScopeOfChanges.Any);
                                }

                                break;
                            case SampleLayoutChanged.RecalculateAndSaveAsNew: // Update the domain model and move the layout to a new experiment.
                                UpdateDomainModel();
                                if (this.experimentWorkItem != null)
                                {
                                    this.experimentWorkItem.Controller.DomainModelChanged(this.WorkItem, ScopeOfChanges.Any);
                                }

                                e.InvokeSaveAsDialog = true;
                                break;
                            // The template colors are written first. Reset then reloads from the
                            // domain model, which drops the edits and the undo history.
                            case SampleLayoutChanged.Discard:
                                UpdateDomainModelWithTemplateColor();
                                this.Reset();
                                break;
                            case SampleLayoutChanged.Cancel: // Cancel of the operation. Return to edit state.
                                e.Cancel = true;
                                break;
                            // Any SampleLayoutChanged value not listed here throws.
                            default:
                                throw new InvalidOperationException("Unknown case for SampleLayoutChanged switch statement.");
                        }
                    }
                    else
                    {
                        UpdateDomainModel();
                        if (this.experimentWorkItem != null)
                        {
                            this.experimentWorkItem.Controller.DomainModelChanged(this.WorkItem, ScopeOfChanges.Any);
                        }
                    }
                }
                else
                {
                    UpdateDomainModelWithTemplateColor();
                }
            }
        }

        #region Event subscriptions

        /// <summary>
        /// Handles detection format association changes from DomainModel object.
        /// Old dyes which aren't connected anymore will be removed (from samples and from dyes).
        /// New dyes will be added and set to the samples which lack a reaction for them.
        /// </summary>
        /// <param name="sender">Must be sender of type EntityConnection</param>
        /// <param name="e">CollectionChangeEventArgs which is empty</param>
        private void FactDetectionFormatAssociationChanged(object sender, CollectionChangeEventArgs e)
        {
            // The loop counts down because dyes.Remove shrinks the list during the loop. Index i
            // still points at the dye being checked.
            for (int i = dyes.Count - 1; i >= 0; i--)
            {
                var formats = detectionFormat.Where(df => df.DimCategory != null && df.DimCategory.BusinessKey == dyes[i].BusinessKey);
                if (!formats.Any())
                {
                    // remove dye from samples
                    foreach (SampleAdapter sample in sampleAdapters)
                    {
                        sample.RemoveReaction(dyes[i].BusinessKey);
                    }

                    // remove dye from dye provider
                    foreach (GeneAdapter genes in dyes[i].AssociatedGenes)
                    {
                        genes.RemoveFromDomainModel();
                    }

                    dyes[i].AssociatedGenes.Clear();
                    dyes.Remove(dyes[i]);
                }
            }

            // if format contains new dye and this dye isn't in collection add it to it
            //   and add it to it to all samples
            foreach (var format in detectionFormat)
            {
                var founds = dyes.Where(dye =>
                                        {
                                            return format.DimCategory != null && format.DimCategory.BusinessKey != null && format.DimCategory.BusinessKey == dye.BusinessKey;
                                        });
                if (!founds.Any())
                {
                    dyes.Add(this.dyeProvider.GetOrCreateDyeAdapter(format.DimCategory));
                }
            }

            // Set reaction default values.
            foreach (SampleAdapter sample in sampleAdapters)
            {
                foreach (IDyeAdapter dye in dyes)
                {
                    // A new dye gets a default reaction only on samples that have none for it.
                    // Samples of Type 5 are skipped.
                    if (sample[dye.BusinessKey] == null && sample.Type != (int)Constants.SampleType.EMPTY)
                    {
                        sample.SetReaction(dye, this.globalConfig.GetGlobalConfiguration().SampleEditorConstraintConfiguration.DefaultGeneName);
                    }
                }
            }

            this.View.SetDyes(this.dyes.OrderBy(d => d.Name, this.dyeComparer));
            this.View.SetDataSource(this.sampleAdapters, this.dyeComparer);
            foreach (IDyeAdapter dyeAdapter in this.dyes)
            {
                this.View.SetGenesList(dyeAdapter, GetGenesNameList(dyeAdapter));
            }

            // set model to dirty also
            // needs to update experiment data
            UpdateDomainModel();
            // By this point UpdateDomainModel has written every sample, cleared the undo history
            // and reset isDirty. A change of detection format therefore cannot be undone from the
            // editor.
            if (experimentWorkItem != null)
            {
                experimentWorkItem.Controller.DomainModelChanged(this.WorkItem, ScopeOfChanges.Any);
            }
        }

        /// <summary>
        /// Handles property change for view to events for updating model content.
        /// </summary>
        /// <param name="sender">Must be sender of type FailureConstraint</param>
        /// <param name="e">System.ComponentModel.PropertyChangedEventArgs</param>
        private void FailureConstraints_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            this.isDirty = true;
            if (this.experimentWorkItem != null)
            {
                this.experimentWorkItem.Controller.SetDirtyFlag("SampleEditor", true);
            }
        }

        /// <summary>
        /// Handles that the sample type color has changed.
        /// </summary>
        /// <param name="sender">Must be sender of type BindingList[SampleTypeAdapter].</param>
        /// <param name="e">Must be sender of type System.ComponentModel.ListChangedEventArgs</param>
        private void SampleTypesChanged(object sender, ListChangedEventArgs e)
        {
            //// Note that changing a color of a sample type results a property change of all sample type!!!
            if (e.PropertyDescriptor != null && e.PropertyDescriptor.Name == "TypeColor")
            {
                // Only TypeColor changes mark the editor dirty. The Clear and Add in
                // SetupExperiment therefore do not.
                this.isDirty = true;
                if (this.experimentWorkItem != null)
                {
                    this.experimentWorkItem.Controller.SetDirtyFlag("SampleEditor", true);
                }
            }
        }

        /// <summary>
        /// Handles property change for view to events for updating model content.
        /// PropertyDescriptor can be null if the ListChanged event isn't about replacing a sample, changing a sample or removing a sample.
        /// So a value of PropertyDescriptor equal to null refers to one of these cases and not to the addition of a sample (another cause for ListChanged event to occur).
        /// PropertyDescriptor can be of type sampleAdapter.Replicate, which will not cause case 1, because replicate row is not saved on the domainModelAdapter
        /// and is not needed to be saved (file content needs not to be changed when opening editor).
        /// </summary>
        /// <param name="sender">Must be sender of type BindingList[SampleAdapter].</param>
        /// <param name="e">Must be sender of type System.ComponentModel.ListChangedEventArgs</param>
        private void SamplesChanged(object sender, ListChangedEventArgs e)
        {
            //// 1. Removal of a sample. SamplesModified event must be raised.
            ////    It is handled as well by the plate samples in the view and by the selected samples.
            //// 2. A sample/reaction property change or sample replication change (PropertyDescriptor != null, but different then Replicate). SamplesModified event must be raised.
            ////    It is handled as well by the plate samples in the view and by the selected samples.
            //// 3. A sample is replaced by other sample on the same position. This is raised as PropertyDescriptor == null event so SamplesModified event must be raised.
            //// 4. No event is raised when the samples are sorted in their list (only the positions indexes are swaped, so the behavior of BindingList). We don't handle that case, since it is assured that always the sorting will be applied after the list is sorted.
            //// 5. A sample is added to the samples collection. This is raised as PropertyDescriptor == null event so SamplesModified event must be raised as well.
            //// 6. The TemplateColor is changed (it is a individual property for the samples, although the Dye property is the same). No event is raised nor a change in the domain model; since it is not persisted yet.

            if (e.PropertyDescriptor != null && e.PropertyDescriptor.Name != "Replicate" && e.PropertyDescriptor.Name != "TemplateColor" ||
                e.PropertyDescriptor == null)
            {
                // Properties have changed for at least one sample and at least one reaction
                this.isDirty = true;
                // Any change except Replicate and TemplateColor marks both the presenter and the
                // controller dirty. This includes the adds, removes and resets that come with a
                // null descriptor. Replicate changes, which SetReplicateGroups makes, mark
                // nothing.
                if (this.experimentWorkItem != null)
                {
                    this.experimentWorkItem.Controller.SetDirtyFlag("SampleEditor", true);
                }
            }
            
            // A TemplateColor change sets only the controller's flag, not isDirty. Save and focus
            // loss then take the template-color-only path.
            if (e.PropertyDescriptor != null && e.PropertyDescriptor.Name == "TemplateColor")
            {
                if (this.experimentWorkItem != null)
                {
                    this.experimentWorkItem.Controller.SetDirtyFlag("SampleEditor", true);
                }
            }
        }

        /// <summary>
        /// View's gene edited event handle.
        /// </summary>
        /// <param name="sender">Object that raised the event.</param>
        /// <param name="e">Edited gene.</param>
        private void View_GeneEdited(object sender, GeneEditedEventArgs e)
        {
            this.View.SetGenesList(e.Dye, GetGenesNameList(e.Dye));
        }

        /// <summary>
        /// Handle samples selection changes in the plate.
        /// </summary>
        /// <remarks>Sent when selection in plate is changed.</remarks>
        /// <param name="sender">Event source. Must be sender type of type AccessiblePlateView</param>
        /// <param name="e">Current list of selected samples.</param>
        private void View_Plate_SamplesSelectionChanged(object sender, SamplesSelectionChangedEventArgs e)
        {
            if (e != null)
            {
                HandleSampleSelectionInPlate(e.SelectedSamples);
            }
        }

        /// <summary>
        /// Handles replicate group name clicks in specific view.
        /// </summary>
        /// <param name="sender">Object that raised an event.</param>
        /// <param name="e">Replicate group name which selects replicate group.</param>
        private void View_ReplicateNameSelectionChanged(object sender, ReplicateNameSelectionChangedEventArgs e)
        {
            IEnumerable<ISample> selectedSamples = null;
            if (e != null && !string.IsNullOrWhiteSpace(e.ReplicateGroupName))
            {
                foreach (List<ISample> repGroup in this.replicateGroups)
                {
                    ISample repGroupPivot = repGroup.FirstOrDefault();
                    // A blank or unknown name leaves the selection null, which clears the view's
                    // selection.
                    if (repGroupPivot != null && repGroupPivot.Position == e.ReplicateGroupName)
                    {
                        // The view gets the live group list, not a copy.
                        selectedSamples = repGroup;
                        break;
                    }
                }
            }

            this.View.SelectSamples(selectedSamples);
        }

        /// <summary>
        /// View's concentrations list change event handle.
        /// </summary>
        /// <param name="sender">Object that raised the event.</param>
        /// <param name="e">Event arguments.</param>
        private void View_SampleConcentrationsListChanged(object sender, SamplePropertyValuesListChangedEventArgs<double> e)
        {
            this.InitializeConcentrationsList();
            this.View.SetSampleConcentrationsList(this.concetrations);
        }

        /// <summary>
        /// View's sample conditions list change event handle.
        /// </summary>
        /// <param name="sender">Object that raised the event.</param>
        /// <param name="e">Event arguments.</param>
        private void View_SampleConditionsListChanged(object sender, SamplePropertyValuesListChangedEventArgs<string> e)
        {
            this.InitializeSampleConditionsList();
            this.View.SetSampleConditionsList(this.sampleConditions);
        }

        /// <summary>
        /// View's sample names list change event handle.
        /// </summary>
        /// <param name="sender">Object that raised the event.</param>
        /// <param name="e">Event arguments.</param>
        private void View_SampleNamesListChanged(object sender, SamplePropertyValuesListChangedEventArgs<string> e)
        {
            this.InitializeSampleNamesList();
            this.View.SetSampleNamesList(this.sampleNames);
        }

        /// <summary>
        /// Samples edit event handle.
        /// </summary>
        /// <param name="sender">Object that raised the event.</param>
        /// <param name="e">Event arguments.</param>
        private void View_SamplesEdited(object sender, SamplesEditEventArgs e)
        {
            // Groups are rebuilt after every edit, because any field may change which samples are
            // replicates.
            this.SetReplicateGroups();
        }

        /// <summary>
        /// Saves the samples to the memory to be undone(past change) later.
        /// It uses the arguments list if its null then all samples are saved on memento.
        /// </summary>
        /// <param name="sender">Object which steered operation execution.</param>
        /// <param name="e">Selected samples list.</param>
        private void SamplesEditing(object sender, SamplesEditEventArgs e)
        {
            List<SampleMemento> mementoes = new List<SampleMemento>();
            if (e.AffectedSamples != null && e.AffectedSamples.Any())
            {
                //add the selected samples
                foreach (ISample item in e.AffectedSamples)
                {
                    // Samples are matched by Position, and affected samples with no match are not
                    // saved.
                    SampleAdapter adapter = this.sampleAdapters.Where(s => s.Position == item.Position).FirstOrDefault();
                    if (adapter != null)
                    {
                        mementoes.Add(adapter.CreateMemento());
                    }
                }
            }
            else
            {
                // e.AffectedSamples list is NULL or empty
                // so add all samples
                foreach (SampleAdapter adapter in this.sampleAdapters)
                {
                    mementoes.Add(adapter.CreateMemento());
                }
            }

            // The plate is always included, even when only some samples are saved.
            sampleMemory.Push(new SampleViewMemento(mementoes, this.plateAdapter.CreateMemento()));
        }

        /// <summary>
        /// Receives data from e.Text and parses the textual input into a sample collection.
        /// Then updated existing samples with parsed content and appends new samples.
        /// </summary>
        /// <param name="sender">Object which steered operation execution.</param>
        /// <param name="e">Input text and delimiter type.</param>
        private void ImportDelimitedTextExecuted(object sender, ImportDelimitedTextEventArgs e)
        {
            List<string> parserErrors = new List<string>();

            IEnumerable<ISampleRow> newSamplesList = new List<ISampleRow>();

            try
            {
                // A type other than Tab or Comma leaves the list empty and leads to the "no valid
                // rows" message.
                if (e.Type == DelimitedTextType.Tab)
                {
                    newSamplesList = DelimitedTextSamplesParser.ParseTabDelimitedText(e.Text, e.PropertyOrder, this.sampleTypes, this.dyes, this.plateSize, globalConfig.GetGlobalConfiguration().SampleEditorConstraintConfiguration.DefaultGeneName, ref parserErrors);
                }
                else if (e.Type == DelimitedTextType.Comma)
                {
                    newSamplesList = DelimitedTextSamplesParser.ParseCsvText(e.Text, e.PropertyOrder, this.sampleTypes, this.dyes, this.plateSize, globalConfig.GetGlobalConfiguration().SampleEditorConstraintConfiguration.DefaultGeneName, ref parserErrors);
                }
            }
            catch (Exception ex)
            {
                // Any parse exception is logged and reported, and nothing is changed.
                log.Error("Error occured while parsing sample list from the file.", ex);
                this.View.DisplayMessage("Error occured while parsing sample list from the file.", "Import Sample List", MessageBoxIcon.Hand);
                return;
            }

            if (newSamplesList.Any())
            {
                // Create the new samples and their replicates
                var newSamples = new BindingList<SampleAdapter>(GetSamplesCopies());

                if (this.View.ConfirmImportOperation(MergeSamples(ref newSamples, newSamplesList), parserErrors))
                {
                    List<SampleMemento> mementoes = new List<SampleMemento>();
                    foreach (SampleAdapter adapter in this.sampleAdapters)
                    {
                        mementoes.Add(adapter.CreateMemento());
                    }

                    sampleMemory.Push(new SampleViewMemento(mementoes, plateAdapter.CreateMemento()));
                    MergeSamples(ref this.sampleAdapters, newSamplesList);
                }
            }
            else
            {
                this.View.DisplayMessage("No valid samples rows found in imported text. \n   •   Check for inconsistencies in the header line. \n   •   Check spelling in the Position and Dye Columns.", "Import Sample List", MessageBoxIcon.Asterisk);
            }
        }

        /// <summary>
        /// Undo last command.
        /// </summary>
        private void Undo()
        {
            if (sampleMemory.Any)
            {
                SampleViewMemento memento = this.sampleMemory.Pop();
                if (memento != null)
                {
                    // The plate is restored first, then each saved sample by Position. A saved
                    // position with no current sample is skipped.
                    this.plateAdapter.RestoreFromMemento(memento.PlateId);
                    if (memento.SampleMementoes != null)
                    {
                        foreach (SampleMemento item in memento.SampleMementoes)
                        {
                            SampleAdapter sampleAdapter = this.sampleAdapters.Where(s => s.Position == item.Position).FirstOrDefault();
                            if (sampleAdapter != null)
                            {
                                sampleAdapter.RestoreFromMemento(item, globalConfig.GetGlobalConfiguration().SampleEditorConstraintConfiguration.DefaultGeneName);
                            }

                            SetReplicateGroups();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Updates the domain data with module configuration xml.
        /// </summary>
        internal void UpdateConfiguration()
        {
            StringBuilder builder = new StringBuilder();
            XmlSerializer ser = new XmlSerializer(typeof(moduleData));
            XmlWriter writer = XmlWriter.Create(builder);
            
            try
            {
               ser.Serialize(writer, this.moduleConfiguration);
               writer.Flush();
            }
            catch (InvalidOperationException ioex)
            {
                // A serialization failure is logged, not rethrown, and LoadXml below gets whatever
                // text was written.
                log.Error("Error while serializing sample editor module data.", ioex);
            }
            finally
            {
                writer.Close();
            }

            XmlDocument doc = new XmlDocument();
            doc.LoadXml(builder.ToString());

            ControlledWorkItem<ExperimentWorkItemController> experimentWorkItemRef = this.WorkItem.Parent as ControlledWorkItem<ExperimentWorkItemController>;

            // The "SampleEditor" key is the same one used with SetDirtyFlag.
            experimentWorkItemRef.Controller.SetModuleData("SampleEditor", new ModuleData() { GeneralData = new XmlElement[] { doc.DocumentElement } });

            this.experimentWorkItem.Controller.SetDirtyFlag("SampleEditor", true);
        }
        #endregion

        #region Command targets

        /// <summary>
        /// Called when the undo command is executed.
        /// </summary>
        /// <param name="sender">Object that raised the event.</param>
        /// <param name="e">Event arguments.</param>
        [CommandHandler("Undo")]
        public void UndoCommandHandler(object sender, EventArgs e)
        {
            this.Undo();
        }
        #endregion
    }
}
