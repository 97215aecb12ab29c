namespace Telvimex.LabCore.ArchiveViewer.Contracts
{
    using System;
    using System.Collections.ObjectModel;

    /// <summary>
    /// Defines members for the archive metadata entity.
    /// </summary>
    public class ArchiveMetadata
    {
        /// <summary>
        /// Gets or sets the unique Archive identifier.
        /// </summary>
        /// <value> The archive identifier.</value>
        public Guid ArchiveId { get; set; }

        /// <summary>
        /// Gets or sets the name of the Archive.
        /// </summary>
        /// <value> The name of the archive.</value>
        public string ArchiveName { get; set; }

        /// <summary>
        /// Gets or sets the version of the Archive.
        /// </summary>
        /// <value> The archive version.</value>
        public Version ArchiveVersion { get; set; }

        /// <summary>
        /// Gets or sets the timestamp when archiving.
        /// </summary>
        /// <value> The creation date.</value>
        public DateTime CreationDate { get; set; }

        /// <summary>
        /// Gets or sets the starting data time of archiving data.
        /// </summary>
        /// <value> The start date.</value>
        public DateTime StartDate { get; set; }

        /// <summary>
        /// Gets or sets the cutoff data time of archiving data.
        /// </summary>
        /// <value> The cutoff date.</value>
        public DateTime CutoffDate { get; set; }

        /// <summary>
        /// Gets or sets the culture used in the instrument from which this archive is generated.
        /// </summary>
        /// <value> The culture.</value>
        public string Culture { get; set; }

        /// <summary>
        /// Gets or sets the name of the index metadata file.
        /// </summary>
        /// <value> The name of the index file.</value>
        public string IndexFileName { get; set; }

        /// <summary>
        /// Gets or sets the maximum archive file size.
        /// </summary>
        /// <value> The size of the maximum file.</value>
        public decimal MaximumFileSize { get; set; }

        /// <summary>
        /// Gets or sets the total archive parts.
        /// </summary>
        /// <value> The total parts.</value>
        public int TotalParts { get; set; }

        /// <summary>
        /// Gets or sets the information of instrument used.
        /// </summary>
        /// <value> The instrument information.</value>
        public InstrumentInformation InstrumentInformation { get; set; }

        /// <summary>
        /// Gets a collection of information for each entity in the archive.
        /// </summary>
        /// <value>The entities information.</value>
        public Collection<EntityInformation> EntitiesInformation { get; private set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="ArchiveMetadata" /> class.
        /// </summary>
        public ArchiveMetadata()
        {
            // The parameterless constructor gives every field a non-null empty value except
            // ArchiveVersion, so readers must still check the version for null. The identifier is
            // the all-zero Guid and all three dates are DateTime.MinValue.
            this.ArchiveId = new Guid(new byte[16]);
            this.ArchiveName = string.Empty;
            this.ArchiveVersion = null;
            this.CreationDate = new DateTime();
            this.StartDate = new DateTime();
            this.CutoffDate = new DateTime();
            this.Culture = string.Empty;
            this.IndexFileName = string.Empty;
            this.MaximumFileSize = decimal.Zero;
            this.TotalParts = 0;
            this.InstrumentInformation = new InstrumentInformation();
            this.EntitiesInformation = new Collection<EntityInformation>();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ArchiveMetadata" /> class.
        /// </summary>
        /// <param name="archiveId">The unique Archive identifier.</param>
        /// <param name="archiveName">Name of the Archive.</param>
        /// <param name="archiveVersion">The version of the Archive.</param>
        /// <param name="creationDate">The timestamp when archiving.</param>
        /// <param name="startDate">The starting data time of archiving data.</param>
        /// <param name="cutoffDate">The cutoff data time of archiving data.</param>
        /// <param name="culture">The culture used in the instrument from which this archive is generated.</param>
        /// <param name="indexFileName">Name of the index metadata file.</param>
        /// <param name="maximumFileSize">The maximum archive file size.</param>
        /// <param name="totalParts">The total archive parts.</param>
        /// <param name="instrumentInformation">The information of instrument used.</param>
        /// <param name="entitiesInformation">The information of database entities.</param>
        public ArchiveMetadata(Guid archiveId, string archiveName, Version archiveVersion, DateTime creationDate, DateTime startDate, DateTime cutoffDate, string culture, string indexFileName, decimal maximumFileSize, int totalParts, InstrumentInformation instrumentInformation, Collection<EntityInformation> entitiesInformation)
        {
            // The full constructor stores every argument as given with no checks, so null names, a
            // null instrument or a null entity collection can reach readers here. The defaults
            // from the parameterless constructor do not apply on this path.
            this.ArchiveId = archiveId;
            this.ArchiveName = archiveName;
            this.ArchiveVersion = archiveVersion;
            this.CreationDate = creationDate;
            this.StartDate = startDate;
            this.CutoffDate = cutoffDate;
            this.Culture = culture;
            this.IndexFileName = indexFileName;
            this.MaximumFileSize = maximumFileSize;
            this.TotalParts = totalParts;
            this.InstrumentInformation = instrumentInformation;
            // The caller's collection is kept by reference, not copied, so later changes the
            // caller makes to it show through this metadata.
            this.EntitiesInformation = entitiesInformation;
        }
    }
}
