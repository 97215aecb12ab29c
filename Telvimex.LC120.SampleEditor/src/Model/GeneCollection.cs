using System.ComponentModel;
using System.Linq;

namespace Telvimex.LC120.SampleEditor.Model
{
    /// <summary>
    /// The genes of one dye. Reactions find their gene here by name, so samples naming the same
    /// gene for a dye share one gene.
    /// </summary>
    public class GeneCollection : BindingList<GeneAdapter>
    {
        private readonly IDyeAdapter dye;

        public GeneCollection(IDyeAdapter dye)
        {
            this.dye = dye;
        }

        /// <summary>
        /// Gets the gene with the given name, adding a new one when the dye has none.
        /// </summary>
        public GeneAdapter GetOrCreate(string geneName)
        {
            GeneAdapter gene = this.FirstOrDefault(g => g.Equals(geneName));
            if (gene == null)
            {
                gene = new GeneAdapter(geneName, this.dye);
                this.Add(gene);
            }

            return gene;
        }
    }
}
