/*
 * Keeps a list of dye adapters for each provider, looked up by business key, with each adapter
 * wrapping a dye category and its genes. GetOrCreateDyeAdapter builds an adapter from a category
 * and reuses an existing adapter that has the same key. CreateCopyOfProvider clones adapters in
 * bulk, and the clones carry the name and key but no category or genes. Each adapter forwards its
 * gene collection's ListChanged as GenesChanged, and ClearUnassignedGenesFromAllDyes prunes genes
 * without reactions from every adapter.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace Telvimex.LC120.SampleEditor.Model
{
    public class DyeProvider
    {
        /// <summary>
        /// Private and nested, so only DyeProvider can create adapters; it exposes a dye through
        /// both IDyeAdapter and IDye.
        /// </summary>
        private class DyeAdapter : IDyeAdapter, IDye
        {
            private Telvimex.LC120.Infrastructure.Interface.DomainModel.DimCategory category;

            private GeneCollection genes;

            private string name;

            /// <summary>
            /// Stays -1 when the category has no business key; copies take over whatever key their
            /// source had.
            /// </summary>
            private int bussinessKey = -1;

            private DyeProvider provider;

            /// <summary>
            /// A null QualifierKey is accepted, but a non-null one must be the dye qualifier. The
            /// list-changed handler is attached before the category's genes are wrapped and added.
            /// </summary>
            public DyeAdapter(Telvimex.LC120.Infrastructure.Interface.DomainModel.DimCategory category, DyeProvider provider)
            {
                #region Check if parameters are valid
                if (category == null)
                {
                    throw new ArgumentNullException("category", "Argument can not be null.");
                }

                if (category.QualifierKey != null &&
                    category.QualifierKey.Value != (int)Infrastructure.Interface.Constants.CategoryQualifier.Dye)
                {
                    throw new ArgumentException("Category must have a QualifierKey == CategoryQualifiers.Dyes", "category");
                }
                #endregion
                
                this.provider = provider;
                this.category = category;
                name = this.category.Name;
                if (this.category.BusinessKey != null)
                {
                    bussinessKey = this.category.BusinessKey.Value;
                }
                
                genes = new GeneCollection(this);
                genes.ListChanged += new ListChangedEventHandler(Genes_ListChanged);

                foreach (Telvimex.LC120.Infrastructure.Interface.DomainModel.DimGene gene in category.DimGene)
                {
                    AssociatedGenes.Add(new GeneAdapter(gene, this));
                }                
            }

            /// <summary>
            /// Initializes a new copy instance (copy constructor). Copies the name and the business key; the
            /// genes collection of the copy starts empty.
            /// </summary>
            /// <param name="initAdapter">Class to copy from.</param>
            /// <param name="provider">The data context this copied dye adapter is embedded in.</param>
            public DyeAdapter(IDyeAdapter initAdapter, DyeProvider provider)
            {
                #region Check if parameters are valid
                if (initAdapter == null)
                {
                    throw new ArgumentNullException("initAdapter", "Argument can not be null.");
                }
                #endregion

                this.provider = provider;
                this.category = null;
                this.name = initAdapter.Name;
                this.bussinessKey = initAdapter.BusinessKey;
                
                this.genes = new GeneCollection(this);
                this.genes.ListChanged += new ListChangedEventHandler(Genes_ListChanged);
            }

            public override string ToString()
            {
                return this.Name;
            }

            public GeneCollection AssociatedGenes
            {
                get { return genes; }
            }

            public Telvimex.LC120.Infrastructure.Interface.DomainModel.DimCategory Category
            {
                get { return category; }
            }

            public string DyeName
            {
                get { return Name; }
            }

            /// <summary>
            /// Iterates from the end so that RemoveAt does not shift entries still to be visited;
            /// null entries are kept.
            /// </summary>
            public void ClearUnassignedGenes()
            {
                //Remove all genes that have no reaction
                for (int i = AssociatedGenes.Count - 1; i >= 0; i--)
                {
                    GeneAdapter g = AssociatedGenes[i];
                    if ( g != null && g.AssociatedReactions.Count() == 0)
                    {
                        AssociatedGenes.RemoveAt(i);
                    }
                }                
            }

            /// <summary>
            /// Raised after changing genes and re-throws the genecollections's listchanged event.
            /// </summary>
            public event EventHandler<ListChangedEventArgs> GenesChanged;

            #region IDyeAdapter Members

            public int BusinessKey
            {
                get { return bussinessKey; }
            }

            public IEnumerable<IGene> Genes
            {
                get { return genes; }
            }

            public string Name
            {
                get { return name; }
            }
            #endregion

            /// <summary>
            /// Re-raises the event with the adapter as sender instead of the collection.
            /// </summary>
            private void Genes_ListChanged(object sender, ListChangedEventArgs e)
            {
                if (GenesChanged != null)
                {
                    GenesChanged(this, e);
                }

            }
        }
        
        /// <summary>
        /// Adapters owned by this provider; each one holds a back-reference to the provider that
        /// created it.
        /// </summary>
        private List<DyeAdapter> dyes;

        /// <summary>
        /// Private, so instances come only from CreateCopyOfProvider and GetOrCreateDyeProvider.
        /// </summary>
        private DyeProvider()
        {
            dyes = new List<DyeAdapter>();
        }

        /// <summary>
        /// Copies all standard dye definitions.
        /// </summary>
        /// <param name="provider">DyeProvider used for copy constructor.</param>
        /// <returns>Copy of the dye provider.</returns>
        public static DyeProvider CreateCopyOfProvider(DyeProvider provider)
        {
            #region Check if parameters are valid
            if (provider == null)
            {
                throw new ArgumentNullException("provider", "Argument can not be null.");
            }
            #endregion

            // Copies are added in the source order, so GetAdapter resolves each key to the copy of
            // the source's first matching adapter.
            DyeProvider newInstance = new DyeProvider();

            foreach (DyeAdapter dye in provider.dyes)
            {
                newInstance.dyes.Add(new DyeAdapter(dye, newInstance));
            }

            return newInstance;
        }

        /// <summary>
        /// Returns the presenter's existing provider, or otherwise a new empty one that is only
        /// returned, not stored on the presenter here.
        /// </summary>
        public static DyeProvider GetOrCreateDyeProvider(SampleViewPresenter samplePresenter)
        {
            #region Check if parameters are valid
            if (samplePresenter == null)
            {
                throw new ArgumentNullException("samplePresenter", "Argument can not be null.");
            }
            #endregion

            DyeProvider result = null;

            if (samplePresenter.MyDyeProvider != null)
            {
                result = samplePresenter.MyDyeProvider;
            }
            else
            {
                result = new DyeProvider();
            }

            return result;
        }

        public void ClearUnassignedGenesFromAllDyes()
        {
            foreach (DyeAdapter d in dyes)
            {
                d.ClearUnassignedGenes();
            }
        }


        /// <summary>
        /// Linear search that returns the first adapter with the key, or null when none matches.
        /// </summary>
        public IDyeAdapter GetAdapter(int businessKey)
        {
            return this.dyes.Find((DyeAdapter d) => { return d.BusinessKey == businessKey; });
        }

        public IDyeAdapter GetOrCreateDyeAdapter(Telvimex.LC120.Infrastructure.Interface.DomainModel.DimCategory category)
        {
            #region Check if parameters are valid
            if (category == null)
            {
                throw new ArgumentNullException("category", "Argument can not be null.");
            }

            // Same qualifier rule as the adapter constructor, checked here so that a mismatch
            // fails before the key lookup.
            if (category.QualifierKey != null &&
                category.QualifierKey != (int)Infrastructure.Interface.Constants.CategoryQualifier.Dye)
            {
                throw new ArgumentException("Category's qualifier key is not of type Dye.", "category");
            }

            // Unlike the adapter constructor, this method requires a key, because the key drives
            // the lookup below.
            if (category.BusinessKey == null)
            {
                throw new ArgumentException("Category's business key is not defined.", "category");
            }
            #endregion

            DyeAdapter result = null;
            foreach (DyeAdapter d in dyes)
            {
                if (d.BusinessKey == category.BusinessKey.Value)
                {
                    result = d;
                    break;
                }
            }
                        
            // Only a missing key creates and stores a new adapter, so repeated calls with the same
            // key return the same instance.
            if (result == null)
            {
                result = new DyeAdapter(category, this);
                dyes.Add(result);
            }

            return result;
        }
    }
}
