using System;
using System.Collections.Generic;
using Telvimex.LC120.Infrastructure.Interface.DomainModel;

namespace Telvimex.LC120.SampleEditor.Model
{
    /// <summary>
    /// A gene (target) of a dye as the editor uses it: a name and the reactions that name it. A
    /// gene read from the experiment keeps its DimGene; a gene typed in by the user gets one when
    /// the samples are saved.
    /// </summary>
    public class GeneAdapter : IGene
    {
        private readonly List<IReaction> reactions = new List<IReaction>();

        private readonly IDyeAdapter dye;

        private string name;

        /// <summary>
        /// Initializes a gene read from the experiment.
        /// </summary>
        public GeneAdapter(DimGene gene, IDyeAdapter dye)
            : this(gene == null ? null : gene.TargetId, dye)
        {
            if (gene == null)
            {
                throw new ArgumentNullException("gene", "Argument can not be null.");
            }

            this.DomainGene = gene;
        }

        /// <summary>
        /// Initializes a gene that is not in the experiment yet.
        /// </summary>
        public GeneAdapter(string name, IDyeAdapter dye)
        {
            this.name = name ?? string.Empty;
            this.dye = dye;
        }

        public IEnumerable<IReaction> AssociatedReactions
        {
            get { return this.reactions; }
        }

        /// <summary>
        /// Gets the dye the gene is measured with.
        /// </summary>
        public IDyeAdapter Dye
        {
            get { return this.dye; }
        }

        /// <summary>
        /// Gets or sets the gene of the experiment, null until a new gene is saved.
        /// </summary>
        public DimGene DomainGene { get; set; }

        /// <summary>
        /// A gene without a name (a cleared well) is not defined.
        /// </summary>
        public bool IsDefined
        {
            get { return !string.IsNullOrEmpty(this.name); }
        }

        public string Name
        {
            get { return this.name; }
            set { this.name = value ?? string.Empty; }
        }

        public bool Equals(IGene other)
        {
            return other != null && string.Equals(this.name, other.Name, StringComparison.Ordinal);
        }

        public bool Equals(string geneTargetId)
        {
            return string.Equals(this.name, geneTargetId ?? string.Empty, StringComparison.Ordinal);
        }

        public override bool Equals(object obj)
        {
            return this.Equals(obj as IGene);
        }

        public override int GetHashCode()
        {
            return this.name.GetHashCode();
        }

        public override string ToString()
        {
            return this.name;
        }

        /// <summary>
        /// Takes the gene out of the experiment (its dye is no longer measured): the gene leaves its
        /// dye and project, and its graphs leave their reactions and runs.
        /// </summary>
        public void RemoveFromDomainModel()
        {
            if (this.DomainGene != null)
            {
                foreach (FactGraph graph in new List<FactGraph>(this.DomainGene.FactGraph))
                {
                    graph.DimReaction = null;
                    graph.DimRun = null;
                    graph.DimGene = null;
                }

                this.DomainGene.DimCategory = null;
                this.DomainGene.DimProject = null;
                this.DomainGene.FactGeneRole.Clear();
                this.DomainGene = null;
            }
        }

        internal void AddReaction(IReaction reaction)
        {
            if (!this.reactions.Contains(reaction))
            {
                this.reactions.Add(reaction);
            }
        }

        internal void RemoveReaction(IReaction reaction)
        {
            this.reactions.Remove(reaction);
        }
    }
}
