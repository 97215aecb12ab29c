namespace Telvimex.LabCore.ArchiveViewer.ArchiveFileAccess
{
    using System;
    using System.Collections.ObjectModel;
    using System.Globalization;
    using System.Xml.Serialization;

    using Telvimex.LabCore.ArchiveViewer.Contracts;
    using Telvimex.LabCore.Collections;

    /// <summary>
    /// The Archive Metadata XML.
    /// </summary>
    [Serializable]
    [XmlRoot("ArchiveMetadata")]
    public class ArchiveMetadataXml
    {
        /// <summary>
        /// The same pattern the searcher uses for file names, so the XML dates and the file-name
        /// dates share one format.
        /// </summary>
        private const String CreationDatePattern = "yyyyMMddTHHmmss";

        /// <summary>
        /// Backing object that every XML property reads and writes directly. NonSerialized affects
        /// binary serialization only; XmlSerializer ignores private fields anyway.
        /// </summary>
        [NonSerialized]
        private readonly ArchiveMetadata archiveMetadata;

        /// <summary>
        /// Gets or sets a value indicating the Id of the metadata generated for the archive.
        /// </summary>
        [XmlElement("ArchiveId")]
        public Guid ArchiveId
        {
            get { return this.archiveMetadata.ArchiveId; }

            set
            {
                this.archiveMetadata.ArchiveId = value;
            }
        }

        /// <summary>
        /// Gets or sets the archive name.
        /// </summary>
        [XmlElement("ArchiveName")]
        public string ArchiveName
        {
            get
            {
                return this.archiveMetadata.ArchiveName;
            }

            set
            {
                this.archiveMetadata.ArchiveName = value;
            }
        }

        /// <summary>
        /// Gets or sets the archive version.
        /// </summary>
        [XmlElement("ArchiveVersion")]
        public string ArchiveVersionString
        {
            get
            {
                return this.archiveMetadata.ArchiveVersion.ToString();
            }

            set
            {
                // Version.Parse throws on null or malformed text, so a bad ArchiveVersion element
                // fails deserialization.
                this.archiveMetadata.ArchiveVersion = Version.Parse(value);
            }
        }

        /// <summary>
        /// Gets or sets the creation date of the archive.
        /// </summary>
        [XmlElement("CreationDate")]
        public string CreationDateString
        {
            get
            {
                return this.archiveMetadata.CreationDate
                    .ToString(CreationDatePattern, CultureInfo.InvariantCulture);
            }

            set
            {
                // The text must match the pattern exactly, in invariant culture, or an exception
                // is thrown. For example, "20200131T235959" parses but "2020-01-31" does not.
                this.archiveMetadata.CreationDate = DateTime.ParseExact(value, CreationDatePattern, CultureInfo.InvariantCulture);
            }
        }

        /// <summary>
        /// Gets or sets the start date of the archive.
        /// </summary>
        [XmlElement("StartDate")]
        public string StartDateString
        {
            get
            {
                return this.archiveMetadata.StartDate
                    .ToString(CreationDatePattern, CultureInfo.InvariantCulture);
            }

            set
            { 
                this.archiveMetadata.StartDate = DateTime.ParseExact(value, CreationDatePattern, CultureInfo.InvariantCulture);
            }
        }

        /// <summary>
        /// Gets or sets the cutoff date of the archive.
        /// </summary>
        [XmlElement("CutOffDate")]
        public string CutoffDateString
        {
             get
            {
                return this.archiveMetadata.CutoffDate
                    .ToString(CreationDatePattern, CultureInfo.InvariantCulture);
            }

            set
            { 
                this.archiveMetadata.CutoffDate = DateTime.ParseExact(value,CreationDatePattern, CultureInfo.InvariantCulture);
            }
        }

        /// <summary>
        /// Gets or sets the culture of the archive's entities.
        /// </summary>
        [XmlElement("Culture")]
        public string Culture
        {
            get
            {
                return this.archiveMetadata.Culture;
            }

            set
            {
                this.archiveMetadata.Culture = value;
            }
        }

        /// <summary>
        /// Gets or sets the name of the archive index file. This is the file listing all archive files.
        /// </summary>
        [XmlElement("IndexFileName")]
        public string IndexFileName
        {
            get
            {
                return this.archiveMetadata.IndexFileName;
            }

            set
            {
                this.archiveMetadata.IndexFileName = value;
            }
        }

        /// <summary>
        /// Gets or sets the maximum file size of an archive file (.archpart).
        /// </summary>
        [XmlElement("MaximumFileSize")]
        public Decimal MaximumFileSize
        {
            get
            {
                return this.archiveMetadata.MaximumFileSize;
            }

            set
            {
                this.archiveMetadata.MaximumFileSize = value;
            }
        }

        /// <summary>
        /// Gets or sets the total number of parts for this archive.
        /// </summary>
        [XmlElement("TotalParts")]
        public int TotalParts
        {
            get
            {
                return this.archiveMetadata.TotalParts;
            }

            set
            {
                this.archiveMetadata.TotalParts = value;
            }
        }

        /// <summary>
        /// Gets or sets the instrument information.
        /// </summary>
        [XmlElement("InstrumentInformation")]
        public InstrumentInformationXml InstrumentInformationXml { get; set; }

        /// <summary>
        /// Gets or sets the collection of EntityInformation in which the archive contains.
        /// </summary>
        [XmlArray("EntitiesInformation")]
        [XmlArrayItem("EntityInformation")]
        public Collection<EntityInformationXml> EntitiesInformationXml { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="ArchiveMetadataXml"/> class.
        /// </summary>
        public ArchiveMetadataXml()
        {
            // Created here so that the property setters, which XmlSerializer calls after
            // construction, have a target.
            this.archiveMetadata = new ArchiveMetadata();
        }

        /// <summary>
        /// Gets ArchiveMetadata <see cref="ArchiveMetadata"/> object.
        /// </summary>
        public ArchiveMetadata ArchiveMetadata
        {
            get
            {
                // Throws if InstrumentInformation or EntitiesInformation was absent from the XML
                // and left null.
                this.archiveMetadata.InstrumentInformation = this.InstrumentInformationXml.InstrumentInformation;
                // Rebuilt on every read, so reading this property twice yields the same entity
                // entries.
                this.archiveMetadata.EntitiesInformation.Clear();
                EntitiesInformationXml.ForEach(x => this.archiveMetadata.EntitiesInformation.Add(x.EntityInformation));
                return this.archiveMetadata;
            }
        }
    }
}
