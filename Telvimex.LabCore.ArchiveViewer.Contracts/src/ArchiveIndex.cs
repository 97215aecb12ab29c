namespace Telvimex.LabCore.ArchiveViewer.Contracts
{
    using System;

    /// <summary>
    /// Defines members for the archive index entity.
    /// </summary>
    public class ArchiveIndex
    {
        /// <summary>
        /// Gets the accepted package from which the archive index resides.
        /// </summary>
        /// <value> The archive package.</value>
        public ArchivePackage ArchivePackage { get; private set; }

        /// <summary>
        /// Gets the contained archive file path.
        /// </summary>
        /// <value> The file name.</value>
        public string FileName { get; private set; }

        /// <summary>
        /// Gets the contained file part number.
        /// </summary>
        /// <value> The part number.</value>
        public int PartNumber { get; private set; }

        /// <summary>
        /// Gets the contained file unique lookup identifier.
        /// </summary>
        /// <value> The lookup identifier.</value>
        public string LookupId { get; private set; }

        /// <summary>
        /// Gets the contained specific file timestamp.
        /// </summary>
        /// <value>The time stamp.</value>
        public DateTime Timestamp { get; private set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="ArchiveIndex"/> class.
        /// </summary>
        /// <param name="archivePackage"> The archive package.</param>
        /// <param name="fileName"> The file name.</param>
        /// <param name="partNumber"> The part number.</param>
        /// <param name="lookupId"> The lookup identifier.</param>
        /// <param name="timestamp"> The time stamp.</param>
        public ArchiveIndex(ArchivePackage archivePackage, string fileName, int partNumber, string lookupId, DateTime timestamp)
        {
            // Package, file name and lookup identifier are required and are checked before any
            // field is set, so a failed check leaves no half-built index. The part number and
            // timestamp are not checked, so zero and the default DateTime are accepted.
            Guard.ArgumentIsNotNull(archivePackage, () => archivePackage);
            Guard.ArgumentIsNotNull(fileName, () => fileName);
            Guard.ArgumentIsNotNull(lookupId, () => lookupId);

            this.ArchivePackage = archivePackage;
            this.FileName = fileName;
            this.PartNumber = partNumber;
            this.LookupId = lookupId;
            this.Timestamp = timestamp;
        }
    }
}
