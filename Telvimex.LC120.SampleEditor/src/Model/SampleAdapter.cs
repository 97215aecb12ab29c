/*
 * Turns one reaction of the experiment, found at one plate position, into an editable sample and
 * writes it back on request. The main constructor reads the reaction's graphs into
 * ReactionAdapters keyed by dye business key, and adds default-gene reactions for the other dyes
 * of the detection format. Property setters and the Set/Remove methods change only the adapter and
 * raise PropertyChanged. ToXml/FromXml and CreateMemento/RestoreFromMemento carry that state as
 * text or as a memento. SaveToDomainModelObject copies it into the reaction, its graphs for one
 * run, its genes and its condition, and Draw renders the well for both the screen and print.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;
using DevExpress.XtraPrinting;
using log4net;
using Telvimex.LC120.Core;
using Telvimex.LC120.Infrastructure.Interface.DomainModel;
using Telvimex.LC120.Infrastructure.Interface.Services;
using Telvimex.LC120.SampleEditor.Configuration;
using Telvimex.LC120.SampleEditor.Constants;

namespace Telvimex.LC120.SampleEditor.Model
{
    /// <summary>
    /// A sample of the plate: the reaction of the experiment at one position with its reactions
    /// per dye. Edits stay in the adapter until SaveToDomainModelObject writes them to the
    /// experiment, so they can be undone or discarded. A copy (see the copy constructor) belongs
    /// to no experiment and is only used to preview changes.
    /// </summary>
    public class SampleAdapter : ISample
    {
        private static readonly ILog log = LogManager.GetLogger(typeof(SampleAdapter));

        /// <summary>
        /// The reaction of the experiment this sample edits; null in a copy, which is why saving a
        /// copy throws and saving only the colours of a copy does nothing.
        /// </summary>
        private readonly DimReaction reaction;

        private readonly IEnumerable<SampleTypeAdapter> sampleTypes;

        /// <summary>
        /// Supplies the dye adapters; their gene collections are shared by all samples built on the
        /// same provider, so gene adapters (and the domain genes bound to them) are shared as well.
        /// </summary>
        private readonly DyeProvider dyeProvider;

        private readonly IColorResolvers colorResolvers;

        private readonly string defaultGeneName;

        private readonly string position;

        private readonly int number;

        private readonly int rowIndex;

        private readonly int columnIndex;

        /// <summary>
        /// Reactions by the business key of their dye, in dye key order.
        /// </summary>
        private readonly SortedDictionary<int, ReactionAdapter> reactions = new SortedDictionary<int, ReactionAdapter>();

        private string name;

        private int type;

        private string condition;

        private string note;

        private string preparationNote;

        private ISample replicate;

        /// <summary>
        /// Initializes a new instance over a reaction of the experiment. Dyes of the detection
        /// format the reaction has no graph for get a reaction with the default gene, unless the
        /// well is cleared.
        /// </summary>
        public SampleAdapter(DimReaction reaction, IEnumerable<SampleTypeAdapter> sampleTypes, DyeProvider dyeProvider, IColorResolvers colorResolvers, PlateConfigAdapter plateConfiguration, string defaultGeneName, Size plateSize)
        {
            // Checks run before any field is set, so a failing call leaves no half-built sample
            // behind.
            if (reaction == null)
            {
                throw new ArgumentNullException("reaction", "Argument can not be null.");
            }

            if (reaction.DimPosition == null)
            {
                throw new ArgumentException("The reaction has no position.", "reaction");
            }

            if (dyeProvider == null)
            {
                throw new ArgumentNullException("dyeProvider", "Argument can not be null.");
            }

            this.reaction = reaction;
            this.sampleTypes = sampleTypes ?? new SampleTypeAdapter[0];
            this.dyeProvider = dyeProvider;
            this.colorResolvers = colorResolvers;
            this.SampleDisplayConfiguration = plateConfiguration;
            this.defaultGeneName = defaultGeneName;

            // The position name must be an integer in invariant text, else int.Parse throws; the
            // same number is used in the default name and passed to the default-colour lookup.
            this.number = int.Parse(reaction.DimPosition.Name, CultureInfo.InvariantCulture);
            this.position = NumberToPositionConverter.Convert(reaction.DimPosition.Name, plateSize);
            Point point = PositionStringToPointConverter.Convert(this.position);
            // The point from the converter is stored with X as row and Y as column.
            this.rowIndex = point.X;
            this.columnIndex = point.Y;

            // Text fields are never null after construction, so the Length checks in IsDefault and
            // Draw can rely on them.
            this.name = reaction.SampleDescription ?? string.Empty;
            this.note = reaction.Note ?? string.Empty;
            this.preparationNote = reaction.PreparationNote ?? string.Empty;
            this.condition = reaction.DimCondition != null ? reaction.DimCondition.Name ?? string.Empty : string.Empty;
            // A reaction without a category, or whose category has no key, is read as Unknown.
            this.type = reaction.DimCategory != null && reaction.DimCategory.BusinessKey.HasValue ? reaction.DimCategory.BusinessKey.Value : (int)SampleType.Unknown;

            foreach (FactGraph graph in reaction.FactGraph)
            {
                // Graphs without a gene, or whose gene has no dye category, give no dye key to
                // file the reaction under and are passed over.
                if (graph.DimGene == null || graph.DimGene.DimCategory == null || !graph.DimGene.DimCategory.BusinessKey.HasValue)
                {
                    continue;
                }

                int dyeKey = graph.DimGene.DimCategory.BusinessKey.Value;
                IDyeAdapter dye = this.dyeProvider.GetAdapter(dyeKey);
                // Graphs of dyes out of the detection format and of further runs are not edited.
                if (dye == null || this.reactions.ContainsKey(dyeKey))
                {
                    continue;
                }

                // The dye's gene adapter that is already bound to this domain gene is reused
                // first, so another sample that read the same domain gene shares its adapter.
                GeneAdapter gene = dye.AssociatedGenes.FirstOrDefault(g => g.DomainGene == graph.DimGene);
                if (gene == null)
                {
                    // Otherwise the gene is found or made by its target id, and bound to this
                    // domain gene only when it has no domain gene yet, so a gene adapter keeps the
                    // first domain gene bound to it.
                    gene = dye.AssociatedGenes.GetOrCreate(graph.DimGene.TargetId);
                    if (gene.DomainGene == null)
                    {
                        gene.DomainGene = graph.DimGene;
                    }
                }

                var reactionAdapter = new ReactionAdapter(dye, gene.Name, graph.GeneConcentration, this.ReadColor(graph));
                this.reactions.Add(dyeKey, reactionAdapter);
            }

            // Emptied wells get no default reactions, so they remain empty; with no experiment
            // there is no detection format to fill from.
            if (this.type != (int)SampleType.EMPTY && reaction.DimExperiment != null)
            {
                foreach (FactDetectionFormat format in reaction.DimExperiment.FactDetectionFormat)
                {
                    if (format.DimCategory != null && format.DimCategory.BusinessKey.HasValue && !this.reactions.ContainsKey(format.DimCategory.BusinessKey.Value))
                    {
                        IDyeAdapter dye = this.dyeProvider.GetAdapter(format.DimCategory.BusinessKey.Value);
                        if (dye != null)
                        {
                            // Filed under dye.BusinessKey, which for the provider's adapter is
                            // expected to equal the format's key that ContainsKey checked; there
                            // is no concentration and the colour comes from the position.
                            this.reactions.Add(dye.BusinessKey, new ReactionAdapter(dye, defaultGeneName, null, this.GetDefaultColor()));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Initializes a copy of a sample whose reactions use the dyes (and genes) of another dye
        /// provider. The copy belongs to no experiment.
        /// </summary>
        public SampleAdapter(SampleAdapter sample, IEnumerable<SampleTypeAdapter> sampleTypes, DyeProvider dyeProvider, PlateConfigAdapter plateConfiguration, Size plateSize)
        {
            if (sample == null)
            {
                throw new ArgumentNullException("sample", "Argument can not be null.");
            }

            if (dyeProvider == null)
            {
                throw new ArgumentNullException("dyeProvider", "Argument can not be null.");
            }

            // The copy shares the colour resolvers and scalar fields of the original but has no
            // reaction of the experiment, and its replicate link and display configuration are not
            // taken over.
            this.sampleTypes = sampleTypes ?? new SampleTypeAdapter[0];
            this.dyeProvider = dyeProvider;
            this.colorResolvers = sample.colorResolvers;
            this.SampleDisplayConfiguration = plateConfiguration;
            this.defaultGeneName = sample.defaultGeneName;
            this.number = sample.number;
            this.position = sample.position;
            this.rowIndex = sample.rowIndex;
            this.columnIndex = sample.columnIndex;
            this.name = sample.name;
            this.type = sample.type;
            this.condition = sample.condition;
            this.note = sample.note;
            this.preparationNote = sample.preparationNote;

            foreach (ReactionAdapter original in sample.reactions.Values)
            {
                // ResolveDye maps each dye to this copy's own provider, so the new reactions find
                // or add their genes in that provider's gene collections rather than in the
                // original's.
                IDyeAdapter dye = this.ResolveDye(original.Dye);
                this.reactions.Add(dye.BusinessKey, new ReactionAdapter(dye, original.GeneName, original.Concentration, original.Color));
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        #region ISample properties

        public int ColumnIndex
        {
            get { return this.columnIndex; }
        }

        public string Condition
        {
            get { return this.condition; }
            // Null is stored as empty text; SetField raises the event only when the stored text
            // actually changes.
            set { this.SetField(ref this.condition, value ?? string.Empty, "Condition"); }
        }

        public string Name
        {
            get { return this.name; }
            set { this.SetField(ref this.name, value ?? string.Empty, "Name"); }
        }

        public string Note
        {
            get { return this.note; }
            set { this.SetField(ref this.note, value ?? string.Empty, "Note"); }
        }

        public int Number
        {
            get { return this.number; }
        }

        public string Position
        {
            get { return this.position; }
        }

        public string PreparationNote
        {
            get { return this.preparationNote; }
            set { this.SetField(ref this.preparationNote, value ?? string.Empty, "PreparationNote"); }
        }

        public ISample Replicate
        {
            get
            {
                return this.replicate;
            }

            set
            {
                // Compared by reference, so setting the same sample again raises no event.
                if (this.replicate != value)
                {
                    this.replicate = value;
                    this.RaisePropertyChanged("Replicate");
                }
            }
        }

        public int RowIndex
        {
            get { return this.rowIndex; }
        }

        /// <summary>
        /// Gets or sets what the plate shows of the sample.
        /// </summary>
        public ISampleInPlateConfig SampleDisplayConfiguration { get; set; }

        public int Type
        {
            get
            {
                return this.type;
            }

            set
            {
                if (this.type != value)
                {
                    this.type = value;
                    this.RaisePropertyChanged("Type");
                }
            }
        }

        /// <summary>
        /// Returns null, rather than throwing, when the sample has no reaction for the dye key.
        /// </summary>
        public IReaction this[int dyeId]
        {
            get
            {
                ReactionAdapter result;
                this.reactions.TryGetValue(dyeId, out result);
                return result;
            }
        }

        #endregion

        #region ISample methods

        public IEnumerable<IReaction> GetAllReactions()
        {
            // A snapshot array, so callers may add or remove reactions while walking the result.
            return this.reactions.Values.ToArray();
        }

        /// <summary>
        /// A sample without a reaction naming a gene (a cleared well) is empty.
        /// </summary>
        public bool IsEmpty()
        {
            // Any reaction whose gene IsDefined makes the sample non-empty; a sample with no
            // reactions at all counts as empty.
            return !this.reactions.Values.Any(r => r.Gene.IsDefined);
        }

        /// <summary>
        /// True when the sample is as "Set to default" leaves it: the default name, the unknown
        /// type, no condition or notes, and for every dye the default gene without a
        /// concentration (and the default colour, when one is given).
        /// </summary>
        public bool IsDefault(string defaultGeneName, Color? defaultColor)
        {
            // For number 7 the expected name is the configured default sample name followed by "
            // 7".
            string defaultName = Properties.Settings.Default.DefaultSampleName + " " + this.number.ToString(CultureInfo.InvariantCulture);
            return this.name == defaultName
                && this.type == (int)SampleType.Unknown
                && this.condition.Length == 0
                && this.note.Length == 0
                && this.preparationNote.Length == 0
                && this.reactions.Values.All(r => r.Gene.Equals(defaultGeneName) && !r.Concentration.HasValue && (!defaultColor.HasValue || r.Color.ToArgb() == defaultColor.Value.ToArgb()));
        }

        /// <summary>
        /// Samples are replicates when neither is empty and they agree in name, type, condition
        /// and, for every dye, gene and concentration.
        /// </summary>
        public bool IsReplicateOf(ISample sample)
        {
            // Empty samples are never replicates, even of each other.
            if (sample == null || this.IsEmpty() || sample.IsEmpty())
            {
                return false;
            }

            if (this.name != sample.Name || this.type != sample.Type || this.condition != sample.Condition)
            {
                return false;
            }

            IEnumerable<IReaction> others = sample.GetAllReactions();
            // Equal counts plus finding every other reaction here means both samples have
            // reactions for the same set of dyes.
            if (others.Count() != this.reactions.Count)
            {
                return false;
            }

            foreach (IReaction other in others)
            {
                IReaction own = this[other.Dye.BusinessKey];
                // Nullable comparison: two missing concentrations match, while a missing one never
                // matches a value.
                if (own == null || own.GeneName != other.GeneName || own.Concentration != other.Concentration)
                {
                    return false;
                }
            }

            return true;
        }

        public bool RemoveReaction(int dyeId)
        {
            ReactionAdapter removed;
            if (this.reactions.TryGetValue(dyeId, out removed))
            {
                // The reaction lets go of its gene before leaving the dictionary, so the gene no
                // longer lists a reaction of this sample.
                removed.Release();
                this.reactions.Remove(dyeId);
                this.RaisePropertyChanged("Reactions");
                return true;
            }

            return false;
        }

        public IReaction SetReaction(IDye dye, string geneName)
        {
            IDyeAdapter dyeAdapter = this.ResolveDye(dye);
            // A null gene name falls back to the sample's default gene, then to empty text.
            string gene = geneName ?? this.defaultGeneName ?? string.Empty;
            ReactionAdapter result;
            if (this.reactions.TryGetValue(dyeAdapter.BusinessKey, out result))
            {
                // An existing reaction keeps its concentration and colour; only the gene is
                // swapped, and only when its name differs.
                if (result.GeneName != gene)
                {
                    result.SetGene(gene);
                    this.RaisePropertyChanged("Reactions");
                }
            }
            else
            {
                // A new reaction starts with no concentration and the position's default colour.
                result = new ReactionAdapter(dyeAdapter, gene, null, this.GetDefaultColor());
                this.reactions.Add(dyeAdapter.BusinessKey, result);
                this.RaisePropertyChanged("Reactions");
            }

            return result;
        }

        public bool SetReactionColor(IDye dye, Color color)
        {
            // Returns false when the sample has no reaction for the dye; unlike SetReaction, it
            // never adds one.
            IReaction result = dye == null ? null : this[dye.BusinessKey];
            if (result == null)
            {
                return false;
            }

            if (result.Color != color)
            {
                result.Color = color;
                // The colour change is raised as TemplateColor, not Reactions, so listeners can
                // tell a colour-only change apart.
                this.RaisePropertyChanged("TemplateColor");
            }

            return true;
        }

        public bool SetReactionConcentration(IDye dye, double? geneConcentration)
        {
            IReaction result = dye == null ? null : this[dye.BusinessKey];
            if (result == null)
            {
                return false;
            }

            // Nullable comparison, so setting null over null raises nothing, while clearing a
            // value counts as a change.
            if (result.Concentration != geneConcentration)
            {
                result.Concentration = geneConcentration;
                this.RaisePropertyChanged("Reactions");
            }

            return true;
        }

        public string ToXml()
        {
            // The position is written but FromXml does not read it back, so text from one well can
            // be applied to another.
            var sample = new XElement(
                "sample",
                new XAttribute("position", this.position),
                new XAttribute("name", this.name),
                new XAttribute("type", this.type),
                new XAttribute("condition", this.condition),
                new XAttribute("note", this.note),
                new XAttribute("preparationNote", this.preparationNote));
            foreach (ReactionAdapter r in this.reactions.Values)
            {
                var element = new XElement(
                    "reaction",
                    new XAttribute("dye", r.Dye.BusinessKey),
                    new XAttribute("gene", r.GeneName),
                    new XAttribute("color", ColorToStringConverter.Convert(r.Color)));
                if (r.Concentration.HasValue)
                {
                    // Round-trip "R" format in invariant culture, so the double reads back
                    // unchanged on any locale; the attribute is left out for a missing
                    // concentration.
                    element.Add(new XAttribute("concentration", r.Concentration.Value.ToString("R", CultureInfo.InvariantCulture)));
                }

                sample.Add(element);
            }

            return sample.ToString();
        }

        /// <summary>
        /// Takes the name, type, condition, notes and reactions from text written by ToXml. The
        /// position stays. Reactions of dyes this sample does not know are left out.
        /// </summary>
        public void FromXml(string sampleXml)
        {
            // Parse throws on malformed text; nothing is changed before that point.
            XElement sample = XElement.Parse(sampleXml);
            // Missing text attributes cast to null, which the setters store as empty text; a
            // missing type becomes Unknown.
            this.Name = (string)sample.Attribute("name");
            this.Type = (int?)sample.Attribute("type") ?? (int)SampleType.Unknown;
            this.Condition = (string)sample.Attribute("condition");
            this.Note = (string)sample.Attribute("note");
            this.PreparationNote = (string)sample.Attribute("preparationNote");
            // Reactions are only added or updated, never removed: a dye this sample has but the
            // XML lacks keeps its reaction.
            foreach (XElement element in sample.Elements("reaction"))
            {
                // The dye attribute is required; casting a missing one to int throws.
                IDyeAdapter dye = this.dyeProvider.GetAdapter((int)element.Attribute("dye"));
                if (dye != null)
                {
                    // A missing gene attribute passes null, so SetReaction uses the default gene;
                    // a missing concentration clears it.
                    this.SetReaction(dye, (string)element.Attribute("gene"));
                    this.SetReactionConcentration(dye, (double?)element.Attribute("concentration"));
                    this.SetReactionColor(dye, ColorToStringConverter.ConvertBack((string)element.Attribute("color")));
                }
            }
        }

        #endregion

        #region Undo

        public SampleMemento CreateMemento()
        {
            // Copies gene name, concentration and colour per dye key into new objects, so later
            // edits of this sample do not change the memento.
            var reactionMementoes = this.reactions.ToDictionary(r => r.Key, r => new ReactionMemento(r.Value.GeneName, r.Value.Concentration, r.Value.Color));
            return new SampleMemento(this.position, this.name, this.type, this.note, this.preparationNote, this.condition, reactionMementoes);
        }

        /// <summary>
        /// Brings the sample back to the state of the memento; reactions the memento does not hold
        /// are removed.
        /// </summary>
        public void RestoreFromMemento(SampleMemento memento, string defaultGene)
        {
            if (memento == null)
            {
                throw new ArgumentNullException("memento", "Argument can not be null.");
            }

            // Restoring goes through the public setters, so each field that actually changes
            // raises PropertyChanged as a normal edit would.
            this.Name = memento.Name;
            this.Type = memento.Type;
            this.Condition = memento.Condition;
            this.Note = memento.Notes;
            this.PreparationNote = memento.PrepNotes;

            // Removal comes first and runs over an array, since RemoveReaction changes the
            // dictionary being compared.
            foreach (int dyeId in this.reactions.Keys.Except(memento.DyeIds).ToArray())
            {
                this.RemoveReaction(dyeId);
            }

            foreach (int dyeId in memento.DyeIds)
            {
                ReactionMemento reactionMemento = memento.GetReaction(dyeId);
                IDyeAdapter dye = this.dyeProvider.GetAdapter(dyeId);
                if (dye != null)
                {
                    // SetReaction may create the reaction with the default colour; the following
                    // SetReactionColor then puts back the memento's colour.
                    this.SetReaction(dye, reactionMemento.GeneName ?? defaultGene);
                    this.SetReactionConcentration(dye, reactionMemento.Concentration);
                    this.SetReactionColor(dye, reactionMemento.Color);
                }
            }
        }

        #endregion

        #region Domain model

        /// <summary>
        /// Writes the sample to its reaction in the experiment: name, notes, condition, type and,
        /// for each dye of the detection format, the graph of the run with gene, concentration and
        /// colour. Graphs of dyes the sample has no reaction for are taken out.
        /// </summary>
        public void SaveToDomainModelObject(IEnumerable<IDyeAdapter> dyes, DimRun run, DimProject project, string defaultGene)
        {
            // Only a sample built over a reaction of the experiment can be saved.
            if (this.reaction == null)
            {
                throw new InvalidOperationException("A copy of a sample can not be saved.");
            }

            if (dyes == null)
            {
                throw new ArgumentNullException("dyes", "Argument can not be null.");
            }

            // One timestamp is used for every edit date written in this save.
            DateTime now = DateTime.Now;
            this.reaction.SampleDescription = this.name;
            this.reaction.Note = this.note;
            this.reaction.PreparationNote = this.preparationNote;
            this.reaction.LastEditDate = now;
            this.SaveCondition();

            // The category is changed only when the type's key is found among the known sample
            // types; otherwise the reaction keeps its old category.
            SampleTypeAdapter sampleType = this.sampleTypes.FirstOrDefault(t => t.BusinessKey == this.type);
            if (sampleType != null)
            {
                this.reaction.DimCategory = (DimCategory)sampleType.Value;
            }

            foreach (IDyeAdapter dye in dyes)
            {
                // Only graphs of the given run whose gene belongs to this dye are touched; graphs
                // of other runs stay as they are.
                List<FactGraph> graphs = this.GetGraphs(dye.BusinessKey, run).ToList();
                ReactionAdapter reactionAdapter;
                if (!this.reactions.TryGetValue(dye.BusinessKey, out reactionAdapter))
                {
                    // The sample has no reaction for this dye, so its graphs for the run lose
                    // their links to reaction, run and gene.
                    foreach (FactGraph graph in graphs)
                    {
                        graph.DimReaction = null;
                        graph.DimRun = null;
                        graph.DimGene = null;
                    }

                    continue;
                }

                // Colours are stored as the signed ARGB integer in invariant text, e.g. opaque red
                // 0xFFFF0000 is written as -65536; ReadColor parses this form back.
                string color = reactionAdapter.Color.ToArgb().ToString(CultureInfo.InvariantCulture);
                if (graphs.Count == 0)
                {
                    // With no graph yet for this dye and run, one is created tied to this reaction
                    // and run; it gets its gene in the loop below.
                    graphs.Add(new FactGraph
                    {
                        CreationDate = now,
                        Color = color,
                        DimReaction = this.reaction,
                        DimRun = run,
                        IsExcluded = false
                    });
                }

                // Because the gene adapter is shared per dye, every sample naming the same gene
                // for the dye ends up pointing to one domain gene.
                DimGene gene = GetOrCreateDomainGene((GeneAdapter)reactionAdapter.Gene, dye, project, defaultGene);
                foreach (FactGraph graph in graphs)
                {
                    graph.DimGene = gene;
                    graph.GeneConcentration = reactionAdapter.Concentration;
                    graph.TemplateColor = color;
                    graph.LastEditDate = now;
                }
            }
        }

        /// <summary>
        /// Writes only the colours of the reactions to the graphs of the run.
        /// </summary>
        public void SaveTemplateColorToDomainModelObject(IEnumerable<IDyeAdapter> dyes, DimRun run, DimProject project, string defaultGene)
        {
            if (this.reaction == null || dyes == null)
            {
                return;
            }

            foreach (IDyeAdapter dye in dyes)
            {
                ReactionAdapter reactionAdapter;
                if (this.reactions.TryGetValue(dye.BusinessKey, out reactionAdapter))
                {
                    foreach (FactGraph graph in this.GetGraphs(dye.BusinessKey, run))
                    {
                        graph.TemplateColor = reactionAdapter.Color.ToArgb().ToString(CultureInfo.InvariantCulture);
                    }
                }
            }
        }

        private static DimGene GetOrCreateDomainGene(GeneAdapter gene, IDyeAdapter dye, DimProject project, string defaultGene)
        {
            // A domain gene already bound and carrying a dye category is reused, with only its
            // defined flag brought up to date.
            if (gene.DomainGene != null && gene.DomainGene.DimCategory != null)
            {
                gene.DomainGene.IsDefined = gene.IsDefined;
                return gene.DomainGene;
            }

            string targetId = gene.Name;
            // Next an existing gene of the project with the same target id and dye is looked for,
            // so saving does not duplicate project genes.
            DimGene domainGene = project.DimGene.FirstOrDefault(g => g.TargetId == targetId && g.DimCategory != null && g.DimCategory.BusinessKey == dye.BusinessKey);
            if (domainGene == null)
            {
                domainGene = new DimGene
                {
                    CreationDate = DateTime.Now,
                    LastEditDate = DateTime.Now,
                    TargetId = targetId,
                    IsDefined = gene.IsDefined,
                    DimCategory = dye.Category,
                    DimProject = project
                };
                // Logged only when a new gene is built, not when one is found.
                log.DebugFormat(CultureInfo.InvariantCulture, "Gene '{0}' added for dye '{1}'.", targetId, dye.Name);
            }

            // Binding the domain gene to the adapter lets later saves of other samples sharing
            // this adapter take the fast path above.
            gene.DomainGene = domainGene;
            return domainGene;
        }

        private IEnumerable<FactGraph> GetGraphs(int dyeKey, DimRun run)
        {
            // Materialized as an array, so the set of graphs stays fixed while the callers change
            // their links.
            return this.reaction.FactGraph.Where(g => g.DimRun == run && g.DimGene != null && g.DimGene.DimCategory != null && g.DimGene.DimCategory.BusinessKey == dyeKey).ToArray();
        }

        /// <summary>
        /// Samples of the experiment with the same condition name share one condition.
        /// </summary>
        private void SaveCondition()
        {
            // An unchanged condition name keeps the condition object the reaction already has.
            if (this.reaction.DimCondition != null && this.reaction.DimCondition.Name == this.condition)
            {
                return;
            }

            DimCondition shared = null;
            if (this.reaction.DimExperiment != null)
            {
                // Any reaction of the experiment with a condition of the same name supplies the
                // one to share; the comparison is exact, so names differing only in case get
                // separate conditions.
                shared = this.reaction.DimExperiment.DimReaction
                    .Select(r => r.DimCondition)
                    .FirstOrDefault(c => c != null && c.Name == this.condition);
            }

            // With no match a new condition is created, even for empty text.
            this.reaction.DimCondition = shared ?? new DimCondition { Name = this.condition };
        }

        #endregion

        #region Drawing

        public void DrawItem(Graphics graphic, Rectangle drawingArea, Font font, bool isSelected)
        {
            if (graphic == null)
            {
                throw new ArgumentNullException("graphic");
            }

            // The clip is narrowed to the well so long text cannot spill into neighbours, and
            // restored in finally even if drawing throws.
            Region clip = graphic.Clip;
            graphic.SetClip(drawingArea);
            try
            {
                this.Draw(
                    (color, rectangle) =>
                    {
                        // Screen brushes are disposed right after each fill.
                        using (var brush = new SolidBrush(color))
                        {
                            graphic.FillRectangle(brush, rectangle);
                        }
                    },
                    (text, textFont, brush, rectangle, format) => graphic.DrawString(text, textFont, brush, rectangle, format),
                    drawingArea,
                    font);
            }
            finally
            {
                graphic.Clip = clip;
            }
        }

        public void PrintItem(IGraphics graphic, RectangleF drawingArea, Font font)
        {
            if (graphic == null)
            {
                throw new ArgumentNullException("graphic");
            }

            // The printing graphics draws later, so the brushes stay undisposed.
            this.Draw(
                (color, rectangle) => graphic.FillRectangle(new SolidBrush(color), rectangle),
                (text, textFont, brush, rectangle, format) => graphic.DrawString(text, textFont, brush, rectangle, format),
                drawingArea,
                font);
        }

        /// <summary>
        /// Draws the well: a band in the colour of the sample type (with its name), then the lines
        /// the display configuration asks for: sample name, condition, replicate group and, per
        /// dye, a mark in the reaction colour with gene and, for standards, concentration.
        /// A cleared well stays blank.
        /// </summary>
        private void Draw(Action<Color, RectangleF> fill, Action<string, Font, Brush, RectangleF, StringFormat> drawString, RectangleF area, Font font)
        {
            // A cleared well, or a call without a font, draws nothing.
            if (this.type == (int)SampleType.EMPTY || font == null)
            {
                return;
            }

            ISampleInPlateConfig config = this.SampleDisplayConfiguration;
            // Every row is the font height plus one pixel; e.g. a 13-pixel font gives 14-pixel
            // rows and a 10-pixel square dye mark.
            float lineHeight = font.GetHeight() + 1;
            var format = new StringFormat(StringFormatFlags.NoWrap) { Trimming = StringTrimming.EllipsisCharacter };
            float top = area.Top + 1;

            Color typeColor = this.GetTypeColor(config);
            // Without a display configuration the type band and the sample name are drawn and
            // nothing else.
            if (config == null || config.UseColorCoding)
            {
                fill(typeColor, new RectangleF(area.Left + 1, top, area.Width - 2, lineHeight));
            }

            if (config != null && config.IsSampleTypeVisible)
            {
                SampleTypeAdapter sampleType = this.sampleTypes.FirstOrDefault(t => t.BusinessKey == this.type);
                // On a colour-coded band the type name turns white when the band colour's
                // brightness is below 0.6, to stay readable on dark colours.
                Brush typeBrush = config.UseColorCoding && typeColor.GetBrightness() < 0.6 ? Brushes.White : Brushes.Black;
                drawString(sampleType != null ? sampleType.Name : string.Empty, font, typeBrush, new RectangleF(area.Left + 2, top, area.Width - 4, lineHeight), format);
            }

            // The band takes the first row whether or not it was filled, so the other lines always
            // start on the second row.
            top += lineHeight;
            var lines = new List<string>();
            if (config == null || config.IsSampleNameVisible)
            {
                lines.Add(this.name);
            }

            if (config != null && config.IsSampleConditionVisible && this.condition.Length > 0)
            {
                lines.Add(this.condition);
            }

            if (config != null && config.IsSampleReplicateVisible && this.replicate != null)
            {
                // The replicate is shown by its position in brackets, e.g. "[B3]".
                lines.Add("[" + this.replicate.Position + "]");
            }

            foreach (string line in lines)
            {
                drawString(line, font, Brushes.Black, new RectangleF(area.Left + 2, top, area.Width - 4, lineHeight), format);
                top += lineHeight;
            }

            if (config == null)
            {
                return;
            }

            foreach (ReactionAdapter reactionAdapter in this.reactions.Values)
            {
                IReactionInPlateConfig reactionConfig = config.GetReactionConfiguration(reactionAdapter.Dye);
                string text = reactionConfig.IsGeneVisible && reactionAdapter.Gene.IsDefined ? reactionAdapter.GeneName : string.Empty;
                if (reactionConfig.IsConcentrationVisible && this.type == (int)SampleType.Standard && reactionAdapter.Concentration.HasValue)
                {
                    // Concentrations are shown for standards only, in one-decimal scientific form,
                    // e.g. 15000 becomes "1.5E+4".
                    text += " " + reactionAdapter.Concentration.Value.ToString("0.0E+0", CultureInfo.InvariantCulture);
                }

                // A reaction with nothing to show gets no row and no mark, so later reactions move
                // up.
                if (text.Trim().Length == 0)
                {
                    continue;
                }

                // The mark is inset 2 pixels from the row's top and left, and the text starts 2
                // pixels to the right of it.
                float mark = lineHeight - 4;
                fill(reactionAdapter.Color, new RectangleF(area.Left + 2, top + 2, mark, mark));

                drawString(text.Trim(), font, Brushes.Black, new RectangleF(area.Left + mark + 4, top, area.Width - mark - 6, lineHeight), format);
                top += lineHeight;
            }
        }

        private Color GetTypeColor(ISampleInPlateConfig config)
        {
            SampleTypeAdapter sampleType = this.sampleTypes.FirstOrDefault(t => t.BusinessKey == this.type);
            // A sample type's own colour wins; an empty colour there falls back to the
            // configuration, then to light gray without one.
            if (sampleType != null && !sampleType.TypeColor.IsEmpty)
            {
                return sampleType.TypeColor;
            }

            return config != null ? config.GetSampleTypeColor(this.type) : Color.LightGray;
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Finds this sample's own adapter of a dye (the sample may belong to a copied dye
        /// provider while the dye comes from the editor's list).
        /// </summary>
        private IDyeAdapter ResolveDye(IDye dye)
        {
            if (dye == null)
            {
                throw new ArgumentNullException("dye", "Argument can not be null.");
            }

            // The provider's adapter with the same key comes first, so a copy uses its own dyes
            // even when handed a dye of the original; a dye the provider lacks is used as given
            // only if it is itself an adapter.
            IDyeAdapter result = this.dyeProvider.GetAdapter(dye.BusinessKey) ?? dye as IDyeAdapter;
            if (result == null)
            {
                throw new ArgumentException("The dye is not part of the detection format.", "dye");
            }

            return result;
        }

        private Color GetDefaultColor()
        {
            // The default colour is looked up by the sample's number as text; with no resolvers it
            // is Color.Empty.
            return this.colorResolvers != null
                ? this.colorResolvers.GetDefaultColorForPosition(this.number.ToString(CultureInfo.InvariantCulture))
                : Color.Empty;
        }

        private Color ReadColor(FactGraph graph)
        {
            int argb;
            // The graph's TemplateColor wins over its Color; text that is missing or not an
            // integer falls through to the next source and finally to the default.
            if (!string.IsNullOrEmpty(graph.TemplateColor) && int.TryParse(graph.TemplateColor, NumberStyles.Integer, CultureInfo.InvariantCulture, out argb))
            {
                return Color.FromArgb(argb);
            }

            if (!string.IsNullOrEmpty(graph.Color) && int.TryParse(graph.Color, NumberStyles.Integer, CultureInfo.InvariantCulture, out argb))
            {
                return Color.FromArgb(argb);
            }

            return this.GetDefaultColor();
        }

        private void SetField(ref string field, string value, string propertyName)
        {
            // Ordinal string comparison; no event is raised when the value is unchanged.
            if (field != value)
            {
                field = value;
                this.RaisePropertyChanged(propertyName);
            }
        }

        private void RaisePropertyChanged(string propertyName)
        {
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion
    }
}
