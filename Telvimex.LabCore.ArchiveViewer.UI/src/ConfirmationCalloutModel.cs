/*
 * Holds one row of the confirmation callout grid: an archive's Id, file name and fingerprint, plus
 * one unified status. SetStatusResult folds two inputs into that status, the archive's loading
 * result and its signature verification result. The verification outcome wins when loading got far
 * enough to check a signature, and the loading outcome is used otherwise. Two rows are equal when
 * file name and fingerprint match, so rows with different Ids can still compare equal.
 */
using Telvimex.LabCore.ArchiveViewer.Contracts;
using Telvimex.LabCore.ArchiveViewer.UI.Models;
using Telvimex.LabCore.Security;

namespace Telvimex.LabCore.ArchiveViewer.UI
{
    /// <summary>
    /// POCO representation of confirmation callout grid fields.
    /// </summary>
    public class ConfirmationCalloutModel
    {
        /// <summary>
        /// Id plays no part in Equals or GetHashCode.
        /// </summary>
        public int Id { get; internal set; }

        public string FileName { get; internal set; }

        public string Fingerprint { get; internal set; }

        public VerificationUnifiedResult StatusResult { get; private set; }

        /// <summary>
        /// Sets validation and verification results for this model.
        /// </summary>
        /// <param name="validation"> Loading result for this archive.</param>
        /// <param name="verification"> Verification result for this archive.</param>
        public void SetStatusResult(ArchiveValidationResult validation, VerifyResult verification)
        {
            // Supported and InvalidSignature are the two loading results for which a verification
            // outcome is used. For example, Supported with CertificateNotTrusted yields
            // CertificateNotTrusted.
            if (validation == ArchiveValidationResult.Supported ||
                validation == ArchiveValidationResult.InvalidSignature)
            {
                // This switch has no default. A verification value other than the four listed
                // leaves StatusResult at whatever it held before the call.
                switch (verification)
                {
                    case VerifyResult.Success:
                        this.StatusResult = VerificationUnifiedResult.Success;
                        break;
                    case VerifyResult.NotSigned:
                        this.StatusResult = VerificationUnifiedResult.NotSigned;
                        break;
                    case VerifyResult.Invalid:
                        this.StatusResult = VerificationUnifiedResult.Invalid;
                        break;
                    case VerifyResult.CertificateNotTrusted:
                        this.StatusResult = VerificationUnifiedResult.CertificateNotTrusted;
                        break;
                }
            }
            else
            {
                // Every other loading result maps to its own status, and any result not listed
                // maps to None. For example, MinimumParts yields MinimumParts, whatever the
                // verification result was.
                switch (validation)
                {
                    case ArchiveValidationResult.InvalidParts:
                        this.StatusResult = VerificationUnifiedResult.InvalidParts;
                        break;
                    case ArchiveValidationResult.MaximumParts:
                        this.StatusResult = VerificationUnifiedResult.MaximumParts;
                        break;
                    case ArchiveValidationResult.MaximumEntities:
                        this.StatusResult = VerificationUnifiedResult.MaximumEntities;
                        break;
                    case ArchiveValidationResult.InvalidPackage:
                        this.StatusResult = VerificationUnifiedResult.InvalidPackage;
                        break;
                    case ArchiveValidationResult.MinimumParts:
                        this.StatusResult = VerificationUnifiedResult.MinimumParts;
                        break;
                    case ArchiveValidationResult.InvalidArchiveVersion:
                        this.StatusResult = VerificationUnifiedResult.InvalidVersion;
                        break;
                    default:
                        this.StatusResult = VerificationUnifiedResult.None;
                        break;
                }
            }
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }

            if (obj is ConfirmationCalloutModel)
            {
                ConfirmationCalloutModel other = obj as ConfirmationCalloutModel;
                // The string == operator compares ordinally and is case-sensitive. Two null file
                // names or two null fingerprints count as equal.
                return other.Fingerprint == this.Fingerprint &&
                       other.FileName == this.FileName;
            }

            return false;
        }

        public override int GetHashCode()
        {
            // Uses the same fields as Equals, so equal models hash alike regardless of Id.
            unchecked
            {
                // A null field contributes 0. Multiplying by 397 before the XOR keeps swapped
                // field values from usually hashing alike, and unchecked lets the product wrap
                // instead of throwing.
                return ((this.Fingerprint != null ? this.Fingerprint.GetHashCode() : 0) * 397) ^
                       (this.FileName != null ? this.FileName.GetHashCode() : 0);
            }
        }
    }
}
