namespace Telvimex.LabCore.Security {
    using System.IO.Packaging;
    using System.Security.Cryptography.X509Certificates;

    /// <summary>
    /// A wrapper interface for the .NET 3.0 PackageDigitalSignature manager
    /// for adding support for testability.
    /// </summary>
    public interface IPackageDigitalSignatureManagerWrapper {
        /// <summary>
        /// Signs the a package using the specified signer certificate.
        /// </summary>
        /// <param name="package">The package.</param>
        /// <param name="cert">The signer certificate.</param>
        void SignPackage(Package package, X509Certificate2 cert);

        /// <summary>
        /// Retrieves the certificate that signed the package.
        /// </summary>
        /// <param name="package">The package.</param>
        X509Certificate2 RetrieveCertificate(Package package);
    }
}
