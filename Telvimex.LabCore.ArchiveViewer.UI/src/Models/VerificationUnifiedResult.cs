namespace Telvimex.LabCore.ArchiveViewer.UI.Models
{
    /// <summary>
    /// Values that represent the unified validation verification result.
    /// </summary>
    public enum VerificationUnifiedResult
    {
        /// <summary>
        /// The converters depend on None being zero and on these names, not on the order of the
        /// later members. Still, keep the values stable if they are ever stored or compared as
        /// numbers.
        /// </summary>
        None = 0,
        MaximumParts,
        MinimumParts,
        InvalidParts,
        MaximumEntities,
        InvalidPackage,
        NotSigned,
        Success,
        CertificateNotTrusted,
        Invalid,
        InvalidVersion,
    }
}
