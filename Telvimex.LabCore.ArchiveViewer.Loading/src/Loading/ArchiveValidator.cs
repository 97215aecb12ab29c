/*
 * Decides whether a loaded archive package can be opened, and writes the outcome into the
 * package's ArchiveValidationResult, ArchiveVerificationResult and Fingerprint. VerifyArchive
 * stores the package and the caller's per-type entity totals in fields. It then runs the
 * compatibility checks in a fixed order, where the first failure sets the result and is traced.
 * Next comes the entity limit check. Last, if the result is still Supported, it verifies the
 * signatures of the metadata file and the part files. The private helpers read the shared fields
 * rather than parameters, so they depend on VerifyArchive having set them first.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.IO;
using System.Linq;
using Telvimex.LabCore.ArchiveViewer.Contracts;
using Telvimex.LabCore.IO;
using Telvimex.LabCore.Security;
using Telvimex.LabCore.Security.Signing;
using Telvimex.LabCore.Tracing;

namespace Telvimex.LabCore.ArchiveViewer.Loading {
    [SuppressMessage(
        "Microsoft.Maintainability",
        "CA1506:AvoidExcessiveClassCoupling",
        Justification = "Final implementation - no further inheritance")]
    internal class ArchiveValidator : IArchiveValidator {
        #region Constructors, Destructors, Cleanup
        [SuppressMessage(
            "Microsoft.Design",
            "CA1062:Validate arguments of public methods",
            MessageId = "0",
            Justification = "The parameters are validated by the Guard statement.")]
        public ArchiveValidator(IFileSystemAdapter fileSystemAdapter, IPackageManager packageManager, IContainerSigning containerSigning, ITracer tracer) {
            Guard.ArgumentIsNotNull(fileSystemAdapter, () => fileSystemAdapter);
            Guard.ArgumentIsNotNull(packageManager, () => packageManager);
            Guard.ArgumentIsNotNull(containerSigning, () => containerSigning);
            Guard.ArgumentIsNotNull(tracer, () => tracer);
            this.fileSystemAdapter = fileSystemAdapter;
            this.packageManager = packageManager;
            this.containerSigning = containerSigning;
            this.tracer = tracer;
        }
        #endregion Constructors, Destructors, Cleanup

        #region Public Methods
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = "The parameters are validated by the Guard statement.")]
        public void VerifyArchive(ArchivePackage archivePackageToVerify, IEnumerable<EntityInformation> currentAmountOfEntities) {
            Guard.ArgumentIsNotNull(archivePackageToVerify, () => archivePackageToVerify);
            Guard.ArgumentIsNotNull(currentAmountOfEntities, () => currentAmountOfEntities);

            // State is kept in fields between calls, so one instance must not validate two
            // archives at the same time.
            // A package whose metadata could not be read keeps the result the package manager gave it.
            if (archivePackageToVerify.Metadata == null) {
                // No field is assigned on this path, so the fields still hold whatever the
                // previous call left in them.
                return;
            }

            // These fields are overwritten on each call and read by every helper below, so they
            // must be set before CheckArchiveCompatibility runs.
            this.archivePackage = archivePackageToVerify;
            this.amountOfEntities = currentAmountOfEntities;
            CheckArchiveCompatibility();

            // The entity check runs whatever the compatibility outcome, so an archive that already
            // failed, for example with InvalidArchiveVersion, is relabelled MaximumEntities if it
            // also overflows a type total.
            CountAmmountOfEntitiesInArchive();

            // Signatures are checked only when every compatibility check passed and no entity
            // total overflowed.
            if (this.archivePackage.ArchiveValidationResult == ArchiveValidationResult.Supported) {
                VerifyArchiveContainer();
            }
        }
        #endregion Public Methods

        /// <summary>
        /// Sets ArchiveValidationResult to the first failing check, in the order location, version,
        /// age, index, parts against metadata, maximum parts, minimum parts; once one check fails,
        /// the later ones are skipped.
        /// </summary>
        private void CheckArchiveCompatibility() {
            // Parts are counted before the location is checked; GetFiles is called even for an
            // empty or missing folder.
            this.numberOfArchiveParts = this.fileSystemAdapter.GetFiles(this.archivePackage.LocationFolder, this.archivePackage.Metadata.ArchiveName + ArchivePartFileFilter).Count();
            if (!CheckArchiveLocation()) {
                this.archivePackage.ArchiveValidationResult = ArchiveValidationResult.InvalidArchiveLocationFolder;
                return;
            }
            if (!CheckArchiveVersion()) {
                this.archivePackage.ArchiveValidationResult = ArchiveValidationResult.InvalidArchiveVersion;
                TraceErrorWithArchiveFullPath("The archive package version is not valid. The minimum supported version is {0}, while the archive package version is {1}", MinimumArchiveVersion, this.archivePackage.Metadata.ArchiveVersion.Major);
                return;
            }
            if (!CheckArchiveAge()) {
                this.archivePackage.ArchiveValidationResult = ArchiveValidationResult.InvalidArchiveAge;
                TraceErrorWithArchiveFullPath("The archive package age is greater than {0}. It may not be supported.", MaximumArchiveAgeYears);
                return;
            }
            if (!CheckArchiveIndex()) {
                this.archivePackage.ArchiveValidationResult = ArchiveValidationResult.IndexFileNameDoesNotMatch;
                TraceErrorWithArchiveFullPath("The archive package index is not equal with the metadata file.");
                return;
            }
            if (!CheckArchivePartsMetadata()) {
                this.archivePackage.ArchiveValidationResult = ArchiveValidationResult.InvalidParts;
                TraceErrorWithArchiveFullPath("The archive package number of parts does not match metadata parts.");
                return;
            }
            // The part count must be from 1 to 99 and must also equal TotalParts in the metadata,
            // which is checked first.
            if (!CheckArchivePartsLessThanMaximum()) {
                this.archivePackage.ArchiveValidationResult = ArchiveValidationResult.MaximumParts;
                TraceErrorWithArchiveFullPath("The archive package has more part files than the maximum accepted number {0}.", NumberOfMaxParts);
                return;
            }
            if (!CheckArchivePartsMoreThanMinimum()) {
                this.archivePackage.ArchiveValidationResult = ArchiveValidationResult.MinimumParts;
                TraceErrorWithArchiveFullPath("The archive package has less part files than the minimum accepted number {0}.", MinimumNumberOfParts);
                return;
            }

            // Supported is set only here, after all seven checks pass; VerifyArchive relies on it
            // to decide whether signatures are verified.
            this.archivePackage.ArchiveValidationResult = ArchiveValidationResult.Supported;
            return;
        }
        /// <summary>
        /// The message is formatted with the invariant culture, then prefixed with the folder and
        /// archive name joined as a path; null parts become empty strings so Path.Combine does not
        /// throw while an error is being reported.
        /// </summary>
        private void TraceErrorWithArchiveFullPath([Localizable(false)]string message, params Object[] arguments) {
            var errorMessage = string.Format(CultureInfo.InvariantCulture, message, arguments);
            var archiveFullPath = Path.Combine(this.archivePackage.LocationFolder ?? string.Empty, this.archivePackage.Metadata.ArchiveName ?? string.Empty);
            var tracingMessage = string.Format(CultureInfo.InvariantCulture, "The archive '{0}' could not be loaded. {1}", archiveFullPath, errorMessage);
            this.tracer.Error(tracingMessage);
        }
        /// <summary>
        /// The metadata file is the archive name plus ".archive" in the location folder; for an
        /// archive named Run1, Run1.archive is verified first, then the files matching Run1.part*.
        /// </summary>
        private void VerifyArchiveContainer() {
            var archiveMetadataPath = Path.Combine(this.archivePackage.LocationFolder, this.archivePackage.Metadata.ArchiveName + MetadataFileExtension);
            // Unsigned packages are accepted. When there is no certificate, any result other than
            // Revoked is reported as NotSigned.
            var verificationOptions = new SignatureVerificationOptions { AllowUnsigned = true, SkipCertificateVerification = false };
            var verifyPackageResult = this.packageManager.VerifyPackage(archiveMetadataPath, verificationOptions);

            if (verifyPackageResult.Certificate != null) {
                // The thumbprint comes from a separate certificate lookup through container
                // signing, not from the verification result object.
                var certificate = this.containerSigning.RetrieveCertificate(archiveMetadataPath);
                this.archivePackage.Fingerprint = certificate.Thumbprint;
            }
            else if (verifyPackageResult.VerifyResult != VerifyResult.Revoked) {
                verifyPackageResult.VerifyResult = VerifyResult.NotSigned;
            }

            var allPartsPattern = this.archivePackage.Metadata.ArchiveName + ArchivePartFileFilter;
            // Parts are verified only when the metadata file carried a certificate, so for an
            // unsigned metadata file the parts are never checked.
            foreach (var allArchivePartPath in this.fileSystemAdapter.GetFiles(this.archivePackage.LocationFolder, allPartsPattern).ToList()) {
                if (verifyPackageResult.Certificate != null) {
                    var partVerifyPackageResult = this.packageManager.VerifyPackage(allArchivePartPath, verificationOptions);
                    AccumulateVerification(verifyPackageResult, partVerifyPackageResult);
                }
            }
            this.archivePackage.ArchiveVerificationResult = verifyPackageResult.VerifyResult;
        }

        /// <summary>
        /// A null or empty folder fails before the file system is asked whether the directory
        /// exists; both failures are traced here, so the caller sets the result without tracing
        /// again.
        /// </summary>
        private bool CheckArchiveLocation() {
            if (string.IsNullOrEmpty(this.archivePackage.LocationFolder)) {
                TraceErrorWithArchiveFullPath("The archive package location folder is empty.");
                return false;
            }
            if (!this.fileSystemAdapter.DirectoryExists(this.archivePackage.LocationFolder)) {
                TraceErrorWithArchiveFullPath("The archive package directory doesn't exists.");
                return false;
            }
            return true;
        }

        /// <summary>
        /// Only the major version is compared, so 1.9 fails and 2.0 passes against the minimum of
        /// 2.
        /// </summary>
        private bool CheckArchiveVersion() {
            return this.archivePackage.Metadata.ArchiveVersion.Major >= MinimumArchiveVersion;
        }

        private bool CheckArchiveAge() {
            // An archive is too old when it was created 15 or more years before the current local
            // time; for example, with a current date of 1 June 2030, anything created on or before
            // 1 June 2015 fails.
            return (this.archivePackage.Metadata.CreationDate > DateTime.Now.AddYears(-MaximumArchiveAgeYears));
        }

        /// <summary>
        /// The index file name from the metadata is used as the search pattern in the location
        /// folder; string.Equals compares ordinally, so a found file whose name differs only in
        /// letter case fails.
        /// </summary>
        private bool CheckArchiveIndex() {
            var indexFileName = GetIndexFilename(this.archivePackage.LocationFolder, this.archivePackage.Metadata.IndexFileName);
            // The first file that matches the index file name, used as a search pattern, must have
            // exactly that name; if there is no match the name is null and the check fails.
            return this.archivePackage.Metadata.IndexFileName.Equals(indexFileName);
        }

        /// <summary>
        /// Because the metadata check runs first, this fails only when TotalParts is itself above
        /// 99, for example 120 listed in the metadata and 120 files found.
        /// </summary>
        private bool CheckArchivePartsLessThanMaximum() {
            return (this.numberOfArchiveParts <= NumberOfMaxParts);
        }

        /// <summary>
        /// Likewise, this fails only when no part files exist and TotalParts is 0.
        /// </summary>
        private bool CheckArchivePartsMoreThanMinimum() {
            return (this.numberOfArchiveParts >= MinimumNumberOfParts);
        }

        /// <summary>
        /// The count comes from the archive name plus ".part*" search made at the start of
        /// CheckArchiveCompatibility.
        /// </summary>
        private bool CheckArchivePartsMetadata() {
            return (this.archivePackage.Metadata.TotalParts.Equals(this.numberOfArchiveParts));
        }

        /// <summary>
        /// Each type is checked on its own against the caller's total for it, and the limit is
        /// inclusive, so exactly 1,000,000 passes. The first overflowing type stops the loop. The
        /// held totals are only read here, never changed. SingleOrDefault throws if the held totals
        /// list a type twice.
        /// </summary>
        private void CountAmmountOfEntitiesInArchive() {
            foreach (var entityInformation in this.archivePackage.Metadata.EntitiesInformation) {
                var amountOfEntities = this.amountOfEntities.SingleOrDefault(aoe => aoe.EntityType.Equals(entityInformation.EntityType));
                // A type's total is the amount already held, or zero for a new type, plus the
                // archive's amount; for example, 999,000 held plus 2,000 new gives 1,001,000,
                // which overflows.
                if (((amountOfEntities != null ? amountOfEntities.EntityCount : 0) + entityInformation.EntityCount) > MaximumAmountOfEntities) {
                    this.archivePackage.ArchiveValidationResult = ArchiveValidationResult.MaximumEntities;
                    TraceErrorWithArchiveFullPath("The archive package has more entities than the the maximum accepted number {0}.", MaximumAmountOfEntities);
                    return;
                }
            }
        }

        /// <summary>
        /// Path.GetFileName strips the folder from the first match and returns null when there is
        /// no match, which makes CheckArchiveIndex fail.
        /// </summary>
        private string GetIndexFilename(string locationFolder, string archiveIndexFileExtension) {
            return Path.GetFileName(this.fileSystemAdapter.GetFiles(locationFolder, archiveIndexFileExtension).FirstOrDefault());
        }

        /// <summary>
        /// The precedence is NotSigned over Revoked over Invalid over a certificate mismatch. A
        /// part signed with a different certificate is reported as Revoked and clears the
        /// certificate, so the other parts are no longer verified.
        /// </summary>
        private static void AccumulateVerification(VerifyPackageResult globalVerification, VerifyPackageResult partVerification) {
            // NotSigned from any part wins at once, even over a Revoked or Invalid result already
            // recorded.
            if (partVerification.VerifyResult == VerifyResult.NotSigned) {
                globalVerification.VerifyResult = VerifyResult.NotSigned;
                return;
            }
            if (globalVerification.VerifyResult == VerifyResult.Revoked || partVerification.VerifyResult == VerifyResult.Revoked) {
                globalVerification.VerifyResult = VerifyResult.Revoked;
                return;
            }
            // Once Invalid is recorded, it stays unless a later part is NotSigned or Revoked.
            if (globalVerification.VerifyResult == VerifyResult.Invalid || partVerification.VerifyResult == VerifyResult.Invalid) {
                globalVerification.VerifyResult = VerifyResult.Invalid;
                return;
            }
            if (!globalVerification.Certificate.Equals(partVerification.Certificate)) {
                globalVerification.VerifyResult = VerifyResult.Revoked;
                globalVerification.Certificate = null;
            }

        }

        #region Private Fields

        /// <summary>
        /// Limits used by the compatibility and entity checks; the two file strings are appended to
        /// the archive name from the metadata to build the metadata file name and the part search
        /// pattern.
        /// </summary>
        private const int MaximumArchiveAgeYears = 15;
        private const int NumberOfMaxParts = 99;
        private const int MinimumNumberOfParts = 1;
        private const int MaximumAmountOfEntities = 1000000;
        private const int MinimumArchiveVersion = 2;
        private const string MetadataFileExtension = ".archive";
        private const string ArchivePartFileFilter = ".part*";

        private readonly IFileSystemAdapter fileSystemAdapter;
        private readonly IPackageManager packageManager;
        private readonly IContainerSigning containerSigning;
        private readonly ITracer tracer;
        /// <summary>
        /// Per-call state set by VerifyArchive and CheckArchiveCompatibility; numberOfArchiveParts
        /// is counted once per call and reused by all three part checks.
        /// </summary>
        private ArchivePackage archivePackage;
        private IEnumerable<EntityInformation> amountOfEntities;
        private int numberOfArchiveParts;
        #endregion

    }
}
