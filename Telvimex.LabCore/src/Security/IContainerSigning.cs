namespace Telvimex.LabCore.Security {
    using System.Security.Cryptography.X509Certificates;

    /// <summary>
    /// Signs sample containers at a file path, verifies their signatures and reads back the signing
    /// certificate. Verification returns a VerifyResult and never throws for an unsigned container;
    /// it reports NotSigned instead.
    /// </summary>
    public interface IContainerSigning {
        /// <summary>
        ///     Verifies content signatures, if any. This method does not check if the containing information is valid in terms
        ///     of its expected appearance.
        /// </summary>
        /// <param name="containerPath">
        ///     The path to a container to sign the contents from. Normally this is the path of a
        ///     Sample Container.
        /// </param>
        VerifyResult VerifyContainer(string containerPath);

        /// <summary>
        ///     Sign the specified container's content using the certificate
        ///     specified in the ctor.
        /// </summary>
        /// <param name="containerPath">
        ///     The path to the sample container that will be digitally signed. Normally this is the file path of a sample
        ///     container.
        /// </param>
        void SignContainer(string containerPath);

        /// <summary>
        ///     Retrieves the signer of a container.
        /// </summary>
        /// <param name="containerPath">The path to a container to sign the contents from.</param>
        X509Certificate2 RetrieveCertificate(string containerPath);
    }
}
