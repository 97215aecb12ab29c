using System;
using System.Xml.Serialization;

namespace Telvimex.LabCore.Security
{
    /// <summary>
    /// The encryption info.
    /// </summary>
    [Serializable]
    [XmlRoot("encryptionInfo")]
    public class EncryptionInfo
    {
        /// <summary>
        /// Gets or sets the version.
        /// </summary>
        /// <value>
        /// The version.
        /// </value>
        [XmlAttribute("version")]
        public string Version { get; set; }

        /// <summary>
        /// Gets or sets the key.
        /// </summary>
        /// <value>
        /// The key.
        /// </value>
        [XmlElement("key")]
        public string Key { get; set; }

        /// <summary>
        /// Gets or sets the salt.
        /// </summary>
        /// <value>
        /// The salt.
        /// </value>
        [XmlElement("salt")]
        public string Salt { get; set; }
    }
}
