using System;
using System.Drawing;

namespace Telvimex.LC120.SampleEditor.Model
{
    /// <summary>
    /// The reaction of a sample for one dye: its gene, the gene concentration (for standards) and
    /// the colour its curves are drawn in.
    /// </summary>
    public class ReactionAdapter : IReaction
    {
        private readonly IDyeAdapter dye;

        private GeneAdapter gene;

        public ReactionAdapter(IDyeAdapter dye, string geneName, double? concentration, Color color)
        {
            if (dye == null)
            {
                throw new ArgumentNullException("dye", "Argument can not be null.");
            }

            this.dye = dye;
            this.Concentration = concentration;
            this.Color = color;
            this.SetGene(geneName);
        }

        public Color Color { get; set; }

        public double? Concentration { get; set; }

        public IDye Dye
        {
            get { return this.dye; }
        }

        public string DyeName
        {
            get { return this.dye.Name; }
        }

        public IGene Gene
        {
            get { return this.gene; }
        }

        public string GeneName
        {
            get { return this.gene.Name; }
        }

        /// <summary>
        /// Names the gene of the reaction; the dye's gene of that name is used, or added.
        /// </summary>
        public void SetGene(string geneName)
        {
            GeneAdapter newGene = this.dye.AssociatedGenes.GetOrCreate(geneName ?? string.Empty);
            if (this.gene != newGene)
            {
                if (this.gene != null)
                {
                    this.gene.RemoveReaction(this);
                }

                this.gene = newGene;
                this.gene.AddReaction(this);
            }
        }

        /// <summary>
        /// Lets go of the gene when the reaction is removed from its sample.
        /// </summary>
        internal void Release()
        {
            if (this.gene != null)
            {
                this.gene.RemoveReaction(this);
            }
        }
    }
}
