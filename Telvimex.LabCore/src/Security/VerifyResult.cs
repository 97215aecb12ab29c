namespace Telvimex.LabCore.Security {
    /// <summary>
    /// Defines an enumeration of possible verify results.
    /// </summary>
    public enum VerifyResult {
        /// <summary>
        /// This status indicates that the check for a digital signature shows that there is currently no available signature.
        /// </summary>
        NotSigned,

        /// <summary>
        /// This status indicates that the digital signature was successfully verified without produce any kind of problems.t.
        /// </summary>
        Success,

        /// <summary>
        /// This status indicates that the signer certificate could not be verfied against the local store certificates.
        /// </summary>
        CertificateNotTrusted,

        /// <summary>
        /// This status indicates that available digital signature is not valid.
        /// </summary>
        Invalid,

        /// <summary>
        /// The signer certificate does not match the certificate the other parts of the content were signed with.
        /// </summary>
        Revoked
    }
}
