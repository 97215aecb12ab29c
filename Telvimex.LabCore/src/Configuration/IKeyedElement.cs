using System.Configuration;

namespace Telvimex.LabCore.Configuration
{
    /// <summary>
    /// Defines a keyed custom configuration element.
    /// </summary>
    public interface IKeyedElement
    {
        /// <summary>
        /// Gets the unique key that can be used to index this element inside an element collection.
        /// </summary>
        object Key { get; }
    }
}
