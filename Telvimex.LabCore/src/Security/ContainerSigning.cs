/*
 * Signs and verifies package containers opened through System.IO.Packaging, and decides whether a
 * valid signature comes from a trusted signer. Signing takes the single content-signer certificate
 * from ICertificateStore and hands it, with the open package, to the signature manager wrapper.
 * Verification opens the package read-only and rejects containers with more than one signature. It
 * then checks the signature cryptographically and requires the signer's issuer and serial number
 * to match a certificate the store returns. Results are mapped onto the project's own VerifyResult
 * enum, which is why the packaging enum is written fully qualified.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Packaging;
using System.Linq;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using Telvimex.LabCore.Tracing;

namespace Telvimex.LabCore.Security
{
    public class ContainerSigning : IContainerSigning
    {
        private readonly ICertificateStore certificateStore;
        private readonly IPackageDigitalSignatureManagerWrapper packageDigitalSignatureManagerWrapper;
        private readonly ITracer tracer;

        public ContainerSigning(
            ICertificateStore certificateStore,
            IPackageDigitalSignatureManagerWrapper packageDigitalSignatureManagerWrapper,
            ITracer tracer)
        {
            this.certificateStore = certificateStore;
            this.packageDigitalSignatureManagerWrapper = packageDigitalSignatureManagerWrapper;
            this.tracer = tracer;
        }

        public VerifyResult VerifyContainer(string containerPath)
        {
            // Read-only access is enough here because verification does not change the package.
            using (Package container = Package.Open(containerPath, FileMode.Open, FileAccess.Read))
            {
                var digitalSignatureManager = new PackageDigitalSignatureManager(container);

                // Only a single signature is accepted; several signatures are reported as Invalid
                // without being checked.
                if (digitalSignatureManager.Signatures.Count > 1)
                {
                    tracer.Warning("More than one signatures in container ({0}) found.", containerPath);
                    return VerifyResult.Invalid;
                }

                // Starting at InvalidSignature means a CryptographicException from
                // VerifySignatures falls through to the default branch and yields Invalid.
                System.IO.Packaging.VerifyResult verifyResult = System.IO.Packaging.VerifyResult.InvalidSignature;

                try
                {
                    // Passing false makes VerifySignatures check every signature rather than stop
                    // at the first failure; with at most one signature here, that is the single
                    // one.
                    verifyResult = digitalSignatureManager.VerifySignatures(false);
                }
                catch (CryptographicException)
                {
                    // Here the VerifySignatures method was not able to verify the digital signature
                }

                switch (verifyResult)
                {
                    case System.IO.Packaging.VerifyResult.NotSigned:
                        return VerifyResult.NotSigned;
    
                    // A cryptographically valid signature is not enough: the signer must also be
                    // found among the store's content-signer certificates, otherwise
                    // CertificateNotTrusted is returned.
                    case System.IO.Packaging.VerifyResult.Success:

                        X509Certificate signerCertificate = digitalSignatureManager.Signatures[0].Signer;
                        bool isCertificateTrusted = this.IsCertificateTrusted(signerCertificate);

                        return isCertificateTrusted ? VerifyResult.Success : VerifyResult.CertificateNotTrusted;

                    default:
                        tracer.Warning("Container ({0}) signature verifyResult = {1}", containerPath, verifyResult);

                        return VerifyResult.Invalid;
                }
            }
        }

        /// <summary>
        /// Signs the container.
        /// </summary>
        /// <param name="containerPath">
        /// The container path.
        /// </param>
        public void SignContainer(string containerPath)
        {
            // Throws CryptographicException before the package is opened when the store holds no
            // matching certificate or more than one.
            X509Certificate2 certificate = certificateStore.GetContentSignerCertificate();

            // FileMode.Open without a FileAccess opens the package for reading and writing, which
            // signing needs to add its signature parts; the file must already exist.
            using (Package container = Package.Open(containerPath, FileMode.Open))
            {
                packageDigitalSignatureManagerWrapper.SignPackage(container, certificate);
            }
        }

        /// <summary>
        /// Opens the package read-only and returns the signer certificate of its first signature
        /// through the wrapper.
        /// </summary>
        public X509Certificate2 RetrieveCertificate(string containerPath)
        {
            using (Package container = Package.Open(containerPath, FileMode.Open, FileAccess.Read))
            {
                return packageDigitalSignatureManagerWrapper.RetrieveCertificate(container);
            }
        }

        /// <summary>
        /// Determines whether the certificate from the signed object is trusted.
        /// </summary>
        /// <param name="certificate">The certificate.</param>
        private bool IsCertificateTrusted(X509Certificate certificate)
        {
            // A null issuer or serial becomes an empty string, so the Equals calls below cannot
            // throw on it.
            string signerCertificateIssuer = certificate.Issuer ?? string.Empty;
            string signerCertificateSerialNumber = certificate.GetSerialNumberString() ?? string.Empty;

            // A signer counts as trusted when some store certificate has the same Issuer string
            // and SerialNumber string and still passes VerifyCertificate; a null result from the
            // store is treated as an empty list.
            IEnumerable<X509Certificate2> trustedCertificate = this.certificateStore.GetContentSignerCertificates() ?? new List<X509Certificate2>();

            X509Certificate2 foundCertificate = trustedCertificate.FirstOrDefault(
                x =>
                    signerCertificateIssuer.Equals(x.Issuer)
                    && (signerCertificateSerialNumber.Equals(x.SerialNumber))
                    && certificateStore.VerifyCertificate(x)
            );

            return foundCertificate != null;
        }
    }
}
