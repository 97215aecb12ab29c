namespace Telvimex.LabCore.ArchiveViewer.Contracts
{
    using System.IO;
    using Telvimex.LabCore.Security;

    /// <summary>
    /// Defines members for the archiving content package.
    /// </summary>
    public class ArchivePackage
    {
        /// <summary>
        /// Gets or sets the archive package metadata.
        /// </summary>
        /// <value> The metadata.</value>
        public ArchiveMetadata Metadata { get; set; }

        /// <summary>
        /// Gets or sets the location folder path of this given archive package.
        /// </summary>
        /// <value>The location folder path.</value>
        public string LocationFolder { get; set; }

        /// <summary>
        /// Gets or sets the archive package total fingerprint.
        /// </summary>
        /// <value>The fingerprint.</value>
        public string Fingerprint { get; set; }

        /// <summary>
        /// Gets or sets the archive package validation result containing reason, status and the corrupted archives.
        /// </summary>
        /// <value>The Archive validation result.</value>
        public ArchiveValidationResult ArchiveValidationResult { get; set; }

        /// <summary>
        /// Gets or sets the archive package verification result containing reason and status.
        /// </summary>
        /// <value>The Archive verification result.</value>
        public VerifyResult ArchiveVerificationResult { get; set; }

        /// <summary>
        /// Initializes the specified archive metadata.
        /// </summary>
        /// <param name="archiveMetadata">The archive metadata.</param>
        public void Initialize(ArchiveMetadata archiveMetadata)
        {
            this.Metadata = archiveMetadata;
        }

        /// <summary>
        /// Gets a value indicating whether the archive package enclosed is equal to the current instance object based on lookup identifier.
        /// </summary>
        /// <param name="obj"> Another object to compare to the current instance.</param>
        /// <returns> True or false Whether the archive package enclosed is equal to the current instance object. </returns>
        public override bool Equals(object obj)
        {
            var target = obj as ArchivePackage;
            if (target == null)
            {
                return false;
            }

            // A package whose metadata could not be read has no name to compare; it equals only itself.
            if (target.Metadata == null || Metadata == null)
            {
                return ReferenceEquals(this, target);
            }

            // Comparison is based on location folder and archive name (equivalent to lookupId) 
            return string.Equals(Path.Combine(target.LocationFolder, target.Metadata.ArchiveName, ".archive"), Path.Combine(LocationFolder, Metadata.ArchiveName, ".archive"));
        }

        /// <summary>
        /// Get the hash code of the object as a unique numeric identifier. 
        /// </summary>
        /// <returns> The hash code of the object as a unique numeric identifier.</returns>
        public override int GetHashCode()
        {
            // Get instance hash code based on archive name
            return this.Metadata != null ? this.Metadata.ArchiveName.GetHashCode() : 0;
        }
    }
}
