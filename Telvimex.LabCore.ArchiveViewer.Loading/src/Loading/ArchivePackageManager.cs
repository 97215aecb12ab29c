/*
 * Reads an archive's metadata from its package file and wraps it in an ArchivePackage for the
 * viewer. GetArchivePackage records the archive's folder, then LoadMetadataPackage opens the file
 * through the injected IPackageManager. It deserializes the metadata part with the injected
 * IGenericDeserialization and closes the package again. Any failure in that read becomes an
 * InvalidPackage result instead of an exception.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using Telvimex.LabCore.ArchiveViewer.ArchiveFileAccess;
using Telvimex.LabCore.ArchiveViewer.Contracts;
using Telvimex.LabCore.ArchiveViewer.Contracts.Readers;
using Telvimex.LabCore.ArchiveViewer.Contracts.Reporting;
using Telvimex.LabCore.IO;
using Telvimex.LabCore.Security;
using Telvimex.LabCore.Security.Signing;
using Telvimex.LabCore.Tracing;

namespace Telvimex.LabCore.ArchiveViewer.Loading {
    [SuppressMessage(
        "Microsoft.Maintainability",
        "CA1506:AvoidExcessiveClassCoupling",
        Justification = "Final implementation - no further inheritance")]
    internal class ArchivePackageManager : IArchivePackageManager {
        #region Public Methods
        [SuppressMessage(
            "Microsoft.Design",
            "CA1062:Validate arguments of public methods",
            MessageId = "0",
            Justification = "The packageManager parameter is validated by the Guard statement.")]
        public ArchivePackageManager(IPackageManager packageManager, IGenericDeserialization<ArchiveMetadataXml> xmlSerialization) {
            Guard.ArgumentIsNotNull(packageManager, () => packageManager);
            Guard.ArgumentIsNotNull(xmlSerialization, () => xmlSerialization);
            this.packageManager = packageManager;
            this.xmlSerialization = xmlSerialization;
        }
        /// <summary>
        /// Metadata read errors of any kind are caught and only recorded as InvalidPackage, so
        /// callers always get a package back, with Metadata left unset when the read fails.
        /// </summary>
        public ArchivePackage GetArchivePackage(string archivePath) {
            // The folder is taken before the try, so for "C:\data\a.arc" LocationFolder becomes
            // "C:\data" even when the metadata read fails; anything GetDirectoryName throws
            // reaches the caller.
            var archivePackage = new ArchivePackage { LocationFolder = Path.GetDirectoryName(archivePath) };
            try {
                archivePackage.Metadata = LoadMetadataPackage(archivePath);
            } catch (Exception) {
                archivePackage.ArchiveValidationResult = ArchiveValidationResult.InvalidPackage;
            }
            return archivePackage;
        }

        private ArchiveMetadata LoadMetadataPackage(string archivePath) {
            // The package is closed whether or not the read succeeds.
            packageManager.OpenPackage(archivePath, FileAccess.Read);
            ArchiveMetadata archiveMetadata;
            // OpenPackage sits outside the try, so ClosePackage is called only once the open has
            // returned.
            try {
                // The part stream is disposed by the using before the finally closes the package,
                // and only the inner ArchiveMetadata of the deserialized XML object is kept.
                using (var metadataFile = packageManager.GetPackagePart(ArchiveMetadataString)) {
                    archiveMetadata = xmlSerialization.Deserialize(metadataFile).ArchiveMetadata;
                }
            } finally {
                packageManager.ClosePackage();
            }
            return archiveMetadata;
        }
        #endregion Public Methods
        #region Private Fields
        /// <summary>
        /// Name of the metadata part looked up in each opened package.
        /// </summary>
        private const string ArchiveMetadataString = "/ArchiveMetadata.xml";
        private readonly IPackageManager packageManager;
        private readonly IGenericDeserialization<ArchiveMetadataXml> xmlSerialization;

        #endregion
    }
}
