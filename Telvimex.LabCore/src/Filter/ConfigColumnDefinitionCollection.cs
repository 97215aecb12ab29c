using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.Serialization;

namespace Telvimex.LabCore.Filter
{
    /// <summary>
    /// A collection of column definitions.
    /// </summary>
    [CollectionDataContract]
    public class ConfigColumnDefinitionCollection : Collection<ConfigColumnDefinition>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ConfigColumnDefinitionCollection">ConfigColumnDefinitionCollection</see> class.
        /// </summary>
        public ConfigColumnDefinitionCollection() : base()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ConfigColumnDefinitionCollection">ConfigColumnDefinitionCollection</see> class.
        /// </summary>
        /// <param name="collection">The collection.</param>
        public ConfigColumnDefinitionCollection(IEnumerable<ConfigColumnDefinition> collection)
            : base(collection.ToList())
        {
        }
    }
}
