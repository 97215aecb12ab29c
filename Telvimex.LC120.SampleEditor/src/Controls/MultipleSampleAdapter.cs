/*
 * Presents several samples as one editable item: for each field it holds the single value all
 * samples share, or null plus a "multiple" context string when they differ. Setters and public
 * methods write through to every sample while handleSingleSampleChange mutes the per-sample
 * handler, then rebuild the cached common values with the GetCommon* methods. Edits made to single
 * samples elsewhere come back through SingleSampleChangedHandler, which recomputes the affected
 * cache and raises PropertyChanged. Per-dye gene names and concentrations are cached in
 * dictionaries keyed by dye BusinessKey. Dispose detaches the adapter from the samples' events.
 */
namespace Telvimex.LC120.SampleEditor.Controls
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Globalization;
    using System.Linq;

    using Telvimex.LC120.SampleEditor.Model;
    using Telvimex.LC120.SampleEditor.Utilities;

    /// <summary>
    /// The MultipleSampleAdapter.
    /// </summary>
    public class MultipleSampleAdapter : INotifyPropertyChanged, IDisposable
    {
        #region Fields

        /// <summary>
        /// Value shared by all samples, or null when they differ; name, note, preparationNote and
        /// type follow the same pattern.
        /// </summary>
        private string condition;

        /// <summary>
        /// Paired with condition: noneValueContext when the samples agree, multipleValueContext
        /// when they differ; the other *EmptyValueContext fields work the same way.
        /// </summary>
        private string conditionEmptyValueContext;

        /// <summary>
        /// May be null; every per-dye step is then skipped and the reaction caches stay empty.
        /// </summary>
        private IEnumerable<IDye> detectionFormat;

        /// <summary>
        /// Reactions that all samples share by gene for one dye and whose Gene.IsDefined is true,
        /// at most one per dye.
        /// </summary>
        private List<IReaction> equalReactionsAccordingToGene;

        /// <summary>
        /// Keyed by dye BusinessKey; Value is the shared concentration as a boxed double, or null
        /// when absent or when samples differ.
        /// </summary>
        private Dictionary<int, ValueContextPair> equalReactionsAccordingToGeneAndConcentration;

        private string multipleValueContext;

        private string name;

        private string nameEmptyValueContext;

        private string noneValueContext;
        
        private string note;

        private string noteEmptyValueContext;

        private string preparationNote;

        private string preparationNoteEmptyValueContext;

        /// <summary>
        /// Keyed by dye BusinessKey; Value is the shared gene name string, or null when samples
        /// differ.
        /// </summary>
        private Dictionary<int, ValueContextPair> reactions;

        /// <summary>
        /// Copy of the caller's collection, so later changes to that collection do not reach the
        /// adapter; ReplicateSamples reorders it in place.
        /// </summary>
        private List<ISample> samples;

        private int? type;

        private string typeEmptyValueContext;

        /// <summary>
        /// Cleared while the adapter itself writes to samples, so each write does not rerun
        /// recomputation and raise events; every such block sets it back to true.
        /// </summary>
        private bool handleSingleSampleChange = true;

        #endregion

        #region Constructors and Destructors
        public MultipleSampleAdapter(IEnumerable<ISample> sampleCollection, IEnumerable<IDye> dyes, string noneValueContext, string multipleValueContext)
        {
            if (sampleCollection == null)
            {
                throw new ArgumentNullException("sampleCollection", "Argument can not be null.");
            }

            // Count() walks the whole sequence once before it is copied below.
            if (sampleCollection.Count() == 0)
            {
                throw new ArgumentException("Collection must not be empty.", "sampleCollection");
            }

            this.samples = new List<ISample>(sampleCollection);

            foreach (ISample sample in this.samples)
            {
                // Each sample then holds a reference to this adapter through the handler until
                // Dispose removes it.
                sample.PropertyChanged += this.SingleSampleChangedHandler;
            }

            this.detectionFormat = dyes;
            this.noneValueContext = noneValueContext;
            this.multipleValueContext = multipleValueContext;

            // The caches must exist, and detectionFormat be assigned, before GetCommonReactions
            // runs below.
            this.reactions = new Dictionary<int, ValueContextPair>();
            this.equalReactionsAccordingToGene = new List<IReaction>();
            this.equalReactionsAccordingToGeneAndConcentration = new Dictionary<int, ValueContextPair>();

            this.GetCommonName();
            this.GetCommonType();
            this.GetCommonNote();
            this.GetCommonPrepNote();
            this.GetCommonReactions();
            this.GetCommonCondition();
        }
        #endregion
        #region Public Events

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        #region Public Properties

        public string Condition
        {
            get
            {
                return this.condition;
            }

            set
            {
                this.condition = value;
                // After an explicit set all samples agree, so the context resets to
                // noneValueContext even when value is null.
                this.conditionEmptyValueContext = this.noneValueContext;

                // Muted so the handler does not recompute once per sample; the single event below
                // replaces those.
                this.handleSingleSampleChange = false;
                foreach (var sample in this.samples)
                {
                    sample.Condition = value;
                }

                this.handleSingleSampleChange = true;
                this.RaisePropertyChanged("Condition");
            }
        }

        public string ConditionEmptyValueContext
        {
            get
            {
                return this.conditionEmptyValueContext;
            }
        }

        public string DefaultGeneName { get; set; }

        public IEnumerable<IReaction> EqualReactionsAccordingToGene
        {
            get
            {
                return this.equalReactionsAccordingToGene;
            }
        }

        public string Name
        {
            get
            {
                return this.name;
            }

            set
            {
                this.name = value;
                // Same reset as Condition: an explicit value means the samples now agree.
                this.nameEmptyValueContext = this.noneValueContext;

                this.handleSingleSampleChange = false;
                foreach (var sample in this.samples)
                {
                    sample.Name = value;
                }

                this.handleSingleSampleChange = true;
                this.RaisePropertyChanged("Name");
            }
        }

        public string NameEmptyValueContext
        {
            get
            {
                return this.nameEmptyValueContext;
            }
        }

        public string Note
        {
            get
            {
                return this.note;
            }

            set
            {
                this.note = value;
                // Explicit set makes the samples agree, so the context is noneValueContext.
                this.noteEmptyValueContext = this.noneValueContext;

                this.handleSingleSampleChange = false;
                foreach (var sample in this.samples)
                {
                    sample.Note = value;
                }

                this.handleSingleSampleChange = true;
                this.RaisePropertyChanged("Note");
            }
        }

        public string NoteEmptyValueContext
        {
            get
            {
                return this.noteEmptyValueContext;
            }
        }

        public string PrepNoteEmptyValueContext
        {
            get
            {
                return this.preparationNoteEmptyValueContext;
            }
        }

        public string PreparationNote
        {
            get
            {
                return this.preparationNote;
            }

            set
            {
                this.preparationNote = value;
                // Explicit set makes the samples agree, so the context is noneValueContext.
                this.preparationNoteEmptyValueContext = this.noneValueContext;

                this.handleSingleSampleChange = false;
                foreach (var sample in this.samples)
                {
                    sample.PreparationNote = value;
                }

                this.handleSingleSampleChange = true;
                this.RaisePropertyChanged("PreparationNote");
            }
        }

        public int? SampleType
        {
            get
            {
                return this.type;
            }

            set
            {
                this.type = value;
                this.typeEmptyValueContext = this.noneValueContext;

                this.handleSingleSampleChange = false;
                foreach (var sample in this.samples)
                {
                    // A null value leaves each sample's own Type unchanged, while the adapter's
                    // cached type becomes null.
                    sample.Type = value == null ? sample.Type : value.Value;
                }

                this.handleSingleSampleChange = true;
                // Raised under "Type", the same name the sample handler raises, not under the
                // property name SampleType.
                this.RaisePropertyChanged("Type");
                // After a type change the reaction caches are rebuilt and announced as
                // "Reactions".
                this.GetCommonReactions();
                this.RaisePropertyChanged("Reactions");
            }
        }

        public IEnumerable<ISample> Samples
        {
            get
            {
                return this.samples;
            }
        }

        public string TypeEmptyValueContext
        {
            get
            {
                return this.typeEmptyValueContext;
            }
        }

        #endregion

        #region Public Methods and Operators

        /// <summary>
        /// Blanks name, condition, note and, for each dye, gene and concentration on every sample,
        /// then rebuilds all caches; it raises no PropertyChanged itself.
        /// </summary>
        public void ClearValues()
        {
            this.handleSingleSampleChange = false;
            foreach (ISample sample in this.samples)
            {
                sample.Name = string.Empty;
                // This sets every sample's type to EMPTY (5).
                sample.Type = (int)Constants.SampleType.EMPTY;
                sample.Condition = string.Empty;
                sample.Note = string.Empty;
                if (this.detectionFormat != null)
                {
                    foreach (IDye dye in this.detectionFormat)
                    {
                        sample.SetReaction(dye, string.Empty);
                        sample.SetReactionConcentration(dye, null);
                    }
                }
            }

            // Only after the flag is back on are the caches rebuilt once from the final sample
            // state.
            this.handleSingleSampleChange = true;
            this.GetCommonName();
            this.GetCommonType();
            this.GetCommonNote();
            this.GetCommonPrepNote();
            this.GetCommonReactions();
            this.GetCommonCondition();
        }

        /// <summary>
        /// Returns null both for a dye id not in the cache and when detectionFormat is null;
        /// otherwise noneValueContext or multipleValueContext.
        /// </summary>
        public string GetCommonGeneConcentrationContextForDye(int dyeId)
        {
            string valueContext = null;
            if (this.equalReactionsAccordingToGeneAndConcentration.ContainsKey(dyeId))
            {
                valueContext = this.equalReactionsAccordingToGeneAndConcentration[dyeId].EmptyValueContext;
            }

            return valueContext;
        }

        /// <summary>
        /// Null means no cache entry, samples differ on gene or concentration, or the shared
        /// concentration is null; GetCommonGeneConcentrationContextForDye tells these apart.
        /// </summary>
        public double? GetCommonGeneConcentrationForDye(int dyeId)
        {
            double? concentration = null;
            if (this.equalReactionsAccordingToGeneAndConcentration.ContainsKey(dyeId))
            {
                // The stored boxed double unboxes to double?, and a null Value stays null.
                concentration = this.equalReactionsAccordingToGeneAndConcentration[dyeId].Value as double?;
            }

            return concentration;
        }

        public string GetCommonGeneContextForDye(int dyeId)
        {
            string valueContext = null;
            if (this.reactions.ContainsKey(dyeId))
            {
                valueContext = this.reactions[dyeId].EmptyValueContext;
            }

            return valueContext;
        }

        /// <summary>
        /// Null when the dye has no entry, the samples differ by gene, or the shared reaction is
        /// null.
        /// </summary>
        public string GetCommonGeneNameForDye(int dyeId)
        {
            string name = null;
            if (this.reactions.ContainsKey(dyeId))
            {
                name = this.reactions[dyeId].Value as string;
            }

            return name;
        }

        /// <summary>
        /// Sorts samples with SampleHorizontalPositionComparer, then copies name, condition, type
        /// and each dye's reaction from the first one to all of them. E.g. samples at positions 3,
        /// 1, 2 copy from the one at 1. Note and preparation note are not copied.
        /// </summary>
        public void ReplicateSamples()
        {
            this.handleSingleSampleChange = false;
            // Sorts the adapter's own list, so Samples is in this order afterwards.
            this.samples.Sort(new SampleHorizontalPositionComparer());
            ISample first = this.samples.FirstOrDefault();
            if (first != null)
            {
                foreach (ISample sample in this.samples)
                {
                    sample.Name = first.Name;
                    sample.Condition = first.Condition;
                    sample.Type = first.Type;
                    if (this.detectionFormat == null)
                    {
                        // Without a detection format only name, condition and type are copied.
                        continue;
                    }

                    foreach (IDye dye in this.detectionFormat)
                    {
                        // A dye missing on the first sample clears that dye on every sample
                        // instead of copying.
                        IReaction reaction = first[dye.BusinessKey];
                        if (reaction != null)
                        {
                            sample.SetReaction(dye, reaction.GeneName);
                            sample.SetReactionConcentration(dye, reaction.Concentration);
                            sample.SetReactionColor(dye, reaction.Color);
                        }
                        else
                        {
                            sample.SetReaction(dye, string.Empty);
                            sample.SetReactionConcentration(dye, null);
                        }
                    }
                }
            }

            this.handleSingleSampleChange = true;
            this.GetCommonName();
            this.GetCommonType();
            this.GetCommonNote();
            this.GetCommonPrepNote();
            this.GetCommonReactions();
            this.GetCommonCondition();
        }

        /// <summary>
        /// Writes one concentration for the dye to every sample, then rebuilds the reaction caches
        /// once and raises "Reactions".
        /// </summary>
        public void SetCommonGeneConcentration(IDye dye, double? geneConcentration)
        {
            this.handleSingleSampleChange = false;
            foreach (ISample sample in this.samples)
            {
                sample.SetReactionConcentration(dye, geneConcentration);
            }

            this.handleSingleSampleChange = true;
            this.GetCommonReactions();
            this.RaisePropertyChanged("Reactions");
        }

        /// <summary>
        /// Writes one gene name for the dye to every sample; the concentration caches are also
        /// rebuilt, since they compare gene and concentration.
        /// </summary>
        public void SetCommonReaction(IDye dye, string geneName)
        {
            this.handleSingleSampleChange = false;
            foreach (ISample sample in this.samples)
            {
                sample.SetReaction(dye, geneName);
            }

            this.handleSingleSampleChange = true;
            this.GetCommonReactions();
            this.RaisePropertyChanged("Reactions");
        }

        /// <summary>
        /// Changes only which dyes the caches cover; no sample is modified.
        /// </summary>
        public void SetDetectionFormat(IEnumerable<IDye> dyes)
        {
            this.detectionFormat = dyes;
            this.GetCommonReactions();
            this.RaisePropertyChanged("Reactions");
        }

        /// <summary>
        /// Resets every sample: name "Sample " plus its Number in invariant culture (Number 12
        /// gives "Sample 12"), type Unknown, empty condition and note, and DefaultGeneName with no
        /// concentration for each dye.
        /// </summary>
        public void SetToDefault()
        {
            this.handleSingleSampleChange = false;
            foreach (ISample sample in this.samples)
            {
                sample.Name = "Sample " + sample.Number.ToString(CultureInfo.InvariantCulture);
                sample.Type = (int)Constants.SampleType.Unknown;
                sample.Condition = string.Empty;
                sample.Note = string.Empty;
                if (this.detectionFormat != null)
                {
                    foreach (IDye dye in this.detectionFormat)
                    {                        
                        // DefaultGeneName is passed as it stands, null if never set.
                        sample.SetReaction(dye, this.DefaultGeneName);
                        sample.SetReactionConcentration(dye, null);
                    }
                }
            }
            
            // Caches are rebuilt once at the end; no PropertyChanged is raised here.
            this.handleSingleSampleChange = true;
            this.GetCommonName();
            this.GetCommonType();
            this.GetCommonNote();
            this.GetCommonPrepNote();
            this.GetCommonReactions();
            this.GetCommonCondition();
        }

        #endregion

        #region Methods

        /// <summary>
        /// Distinct values across samples: one gives that value, e.g. "A","A" gives "A"; "A","B"
        /// gives null with multipleValueContext. Samples is never empty, so the count is never
        /// zero.
        /// </summary>
        private void GetCommonCondition()
        {
            var condition = this.samples.Select(s => s.Condition).Distinct();
            // The lazy query is run twice, once by Count() and once by FirstOrDefault().
            if (condition.Count() <= 1)
            {
                this.condition = condition.FirstOrDefault();
                this.conditionEmptyValueContext = this.noneValueContext;
            }
            else
            {
                this.condition = null;
                this.conditionEmptyValueContext = this.multipleValueContext;
            }
        }

        private void GetCommonName()
        {
            var name = this.samples.Select(s => s.Name).Distinct();
            if (name.Count() <= 1)
            {
                this.name = name.FirstOrDefault();
                this.nameEmptyValueContext = this.noneValueContext;
            }
            else
            {
                this.name = null;
                this.nameEmptyValueContext = this.multipleValueContext;
            }
        }

        private void GetCommonNote()
        {
            var note = this.samples.Select(s => s.Note).Distinct();
            if (note.Count() <= 1)
            {
                this.note = note.FirstOrDefault();
                this.noteEmptyValueContext = this.noneValueContext;
            }
            else
            {
                this.note = null;
                this.noteEmptyValueContext = this.multipleValueContext;
            }
        }

        private void GetCommonPrepNote()
        {
            var preparationNote = this.samples.Select(s => s.PreparationNote).Distinct();
            if (preparationNote.Count() <= 1)
            {
                this.preparationNote = preparationNote.FirstOrDefault();
                this.preparationNoteEmptyValueContext = this.noneValueContext;
            }
            else
            {
                this.preparationNote = null;
                this.preparationNoteEmptyValueContext = this.multipleValueContext;
            }
        }

        /// <summary>
        /// Rebuilds all three reaction caches from scratch for each dye in detectionFormat. Two
        /// comparisons run per dye: by gene for the gene-name cache, and by gene plus concentration
        /// for the concentration cache. Dyes must have distinct BusinessKey values, since
        /// Dictionary.Add throws on a repeated key.
        /// </summary>
        private void GetCommonReactions()
        {
            this.reactions.Clear();
            this.equalReactionsAccordingToGene.Clear();
            this.equalReactionsAccordingToGeneAndConcentration.Clear();
            if (this.detectionFormat != null)
            {
                foreach (var dye in this.detectionFormat)
                {
                    // The sample indexer can yield null for a dye, which is kept as its own
                    // distinct value.
                    IEnumerable<IReaction> distinctReactions = this.samples.Select(s => s[dye.BusinessKey]).Distinct(new ReactionComparerBasedOnGene());
                    IReaction first = distinctReactions.FirstOrDefault();
                    if (distinctReactions.Count() <= 1)
                    {
                        // A single distinct reaction that is null still gets an entry, with a null
                        // name and noneValueContext.
                        this.reactions.Add(dye.BusinessKey, new ValueContextPair(first != null ? first.GeneName : null, this.noneValueContext));
                        if (first != null && first.Gene.IsDefined)
                        {
                            this.equalReactionsAccordingToGene.Add(first);
                        }
                    }
                    else
                    {
                        this.reactions.Add(dye.BusinessKey, new ValueContextPair(null, this.multipleValueContext));
                    }

                    // A stricter comparison: same gene with concentrations 1.0 and 2.0 counts as
                    // two, so the gene cache agrees but the concentration cache reports
                    // multipleValueContext.
                    IEnumerable<IReaction> distinctReactionsForConcentration = this.samples.Select(s => s[dye.BusinessKey]).Distinct(new ReactionComparerBasedOnGeneAndConcentration());
                    IReaction firstForConcentration = distinctReactionsForConcentration.FirstOrDefault();
                    if (distinctReactionsForConcentration.Count() <= 1)
                    {
                        if (firstForConcentration != null)
                        {
                            this.equalReactionsAccordingToGeneAndConcentration.Add(dye.BusinessKey, new ValueContextPair(firstForConcentration.Concentration, this.noneValueContext));
                        }
                        else
                        {
                            // All samples lack this reaction, so the concentration is recorded as
                            // null with noneValueContext.
                            this.equalReactionsAccordingToGeneAndConcentration.Add(dye.BusinessKey, new ValueContextPair(null, this.noneValueContext));
                        }
                    }
                    else
                    {
                        this.equalReactionsAccordingToGeneAndConcentration.Add(dye.BusinessKey, new ValueContextPair(null, this.multipleValueContext));
                    }
                }
            }
        }

        private void GetCommonType()
        {
            var type = this.samples.Select(s => s.Type).Distinct();
            if (type.Count() <= 1)
            {
                this.type = type.FirstOrDefault();
                this.typeEmptyValueContext = this.noneValueContext;
            }
            else
            {
                this.type = null;
                this.typeEmptyValueContext = this.multipleValueContext;
            }
        }

        /// <summary>
        /// Copying nothing: the handler is checked for subscribers and invoked on the calling
        /// thread.
        /// </summary>
        private void RaisePropertyChanged(string propertyName)
        {
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Recomputes only the cache matching the changed property name and forwards the event
        /// under the same name, while handleSingleSampleChange is true.
        /// </summary>
        private void SingleSampleChangedHandler(object sender, PropertyChangedEventArgs e)
        {
            if (this.handleSingleSampleChange)
            {
                switch (e.PropertyName)
                {
                    // "Replicate" changes need no recomputation and raise nothing.
                    case "Replicate":
                        break;

                    case "Name":
                        {
                            this.GetCommonName();
                            this.RaisePropertyChanged("Name");
                            break;
                        }

                    case "Type":
                        {
                            this.GetCommonType();
                            this.RaisePropertyChanged("Type");
                            break;
                        }

                    case "Note":
                        {
                            this.GetCommonNote();
                            this.RaisePropertyChanged("Note");
                            break;
                        }

                    case "PreparationNote":
                        {
                            this.GetCommonPrepNote();
                            this.RaisePropertyChanged("PreparationNote");
                            break;
                        }

                    case "Condition":
                        {
                            this.GetCommonCondition();
                            this.RaisePropertyChanged("Condition");
                            break;
                        }

                    case "Reactions":
                        {
                            this.GetCommonReactions();
                            this.RaisePropertyChanged("Reactions");
                            break;
                        }

                    // Any other name, including a null or empty name, rebuilds every cache but
                    // raises no event.
                    default:
                        {
                            this.GetCommonName();
                            this.GetCommonType();
                            this.GetCommonNote();
                            this.GetCommonPrepNote();
                            this.GetCommonReactions();
                            this.GetCommonCondition();
                            break;
                        }
                }
            }
        }

        #endregion

        #region IDisposable members

        /// <summary>
        /// Releases all resources used by this instance.
        /// </summary>
        public void Dispose()
        {
            // See http://msdn.microsoft.com/en-us/library/fs2xkftw.aspx for information about IDisposable.
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Releases unmanaged and - optionally - managed resources
        /// </summary>
        /// <param name="disposing"><c>true</c> to release both managed and unmanaged resources; <c>false</c> to release only unmanaged resources.</param>
        protected virtual void Dispose(bool disposing)
        {
            // Removing the handler lets samples stop holding a reference to this adapter; nothing
            // is released when disposing is false.
            if (disposing)
            {
                foreach (var sample in this.samples)
                {
                    sample.PropertyChanged -= this.SingleSampleChangedHandler;
                }
            }
        }

        #endregion

        /// <summary>
        /// Cached value with its context text: Value is a gene name string or a boxed double
        /// concentration, EmptyValueContext is noneValueContext or multipleValueContext.
        /// </summary>
        private struct ValueContextPair
        {
            #region Constructors and Destructors

            public ValueContextPair(object value, string emptyValueContext)
            {
                this.Value = value;
                this.EmptyValueContext = emptyValueContext;
            }

            #endregion

            #region Public Properties
            public string EmptyValueContext;
            public object Value;

            #endregion
        }
    }
}
