namespace Telvimex.LabCore.ArchiveViewer.Reporting
{
    using System;
    using System.Xml.Serialization;

    /// <summary>
    /// The laboratory data printed in the header of every archive viewer report, read from the
    /// archive viewer settings file.
    /// </summary>
    [Serializable]
    [XmlRoot("ArchiveViewerSettings")]
    public class ArchiveViewerSettings
    {
        [XmlElement("LabName")]
        public string LabName { get; set; }

        [XmlElement("Address1")]
        public string Address1 { get; set; }

        [XmlElement("Address2")]
        public string Address2 { get; set; }

        [XmlElement("Address3")]
        public string Address3 { get; set; }

        [XmlElement("Address4")]
        public string Address4 { get; set; }

        [XmlElement("Contact")]
        public string Contact { get; set; }

        /// <summary>
        /// Gets or sets the path of the laboratory logo printed in the report header.
        /// </summary>
        [XmlElement("CompanyLogo")]
        public string CompanyLogo { get; set; }

        /// <summary>
        /// Gets or sets the system identifier and version printed in the report footer.
        /// </summary>
        [XmlElement("SystemIdAndVersion")]
        public string SystemIdAndVersion { get; set; }
    }
}
