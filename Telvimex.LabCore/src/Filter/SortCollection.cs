using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.Serialization;

namespace Telvimex.LabCore.Filter
{
    /// <summary>
    /// Represents a collection of <see cref="SortField" />s.
    /// </summary>
    [CollectionDataContract(Name = "SortCollection")]
    public class SortCollection : Collection<SortField>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SortCollection" /> class.
        /// </summary>
        public SortCollection()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SortCollection" /> class.
        /// </summary>
        /// <param name="collection">The collection whose elements are copied to the new list.</param>
        public SortCollection(IEnumerable<SortField> collection)
            : base(collection.ToList())
        {
        }
    }
}
