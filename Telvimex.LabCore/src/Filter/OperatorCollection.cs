using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.Serialization;

namespace Telvimex.LabCore.Filter
{
    /// <summary>
    /// Represents a collection of <see cref="BinaryOperator" /> objects.
    /// </summary>
    [CollectionDataContract]
    public class OperatorCollection : Collection<BinaryOperator>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="OperatorCollection" /> class.
        /// </summary>
        public OperatorCollection()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="OperatorCollection" /> class.
        /// </summary>
        /// <param name="collection">The collection whose elements are copied to the new list.</param>
        public OperatorCollection(IEnumerable<BinaryOperator> collection)
            : base(collection.ToList())
        {
        }
    }
}
