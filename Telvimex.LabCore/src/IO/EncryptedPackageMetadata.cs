using System;
using System.Collections.ObjectModel;
using System.Xml.Serialization;

namespace Telvimex.LabCore.IO
{
    /// <summary>
    /// Contains metadata about encrypted items in a package.
    /// </summary>
    [Serializable]
    public class EncryptedPackageMetadata
    {
        /// <summary>
        /// Gets or sets the hexadecimal salt value.
        /// </summary>
        /// <value>
        /// The salt value in hexadecimal.
        /// </value>
        [XmlAttribute]
        public string Salt { get; set; }

        /// <summary>
        /// Gets or sets the hexadecimal initialization vector.
        /// </summary>
        /// <value>
        /// The initialization vector in hexadecimal.
        /// </value>
        [XmlAttribute(AttributeName = "IV")]
        public string InitializationVector { get; set; }

        /// <summary>
        /// Gets or sets the key iteration count.
        /// </summary>
        /// <value>
        /// The key iteration count.
        /// </value>
        [XmlAttribute]
        public int IterationCount { get; set; }

        /// <summary>
        /// Gets or sets the encrypted parts.
        /// </summary>
        /// <value>
        /// The encrypted parts.
        /// </value>
        [XmlAttribute]
        public Collection<string> EncryptedParts { get; set; }
    }
}
