/*
 * Signs a package with a certificate and reads back the signer certificate, using
 * PackageDigitalSignatureManager from System.IO.Packaging.
 */
using System;
using System.Collections.Generic;
using System.IO.Packaging;
using System.Linq;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;

namespace Telvimex.LabCore.Security
{
    public class PackageDigitalSignatureManagerWrapper : IPackageDigitalSignatureManagerWrapper
    {
        public void SignPackage(Package package, X509Certificate2 cert)
        {
            // A null certificate is reported as CryptographicException rather than
            // ArgumentNullException, and is checked before the package.
            if (cert == null)
            {
                throw new CryptographicException("Certificate not found in the Trusted Root Certification Authorities.");
            }

            if (package == null)
            {
                throw new ArgumentNullException("package");
            }

            var uriList = new List<Uri>();

            // The signing certificate is embedded in its own certificate part, so the signer can
            // be read from the package alone.
            var manager = new PackageDigitalSignatureManager(package)
            {
                CertificateOption = CertificateEmbeddingOption.InCertificatePart
            };

            // Each part present at this moment is signed; parts added after signing are not
            // covered.
            uriList.AddRange(package.GetParts().Select(packagePart => packagePart.Uri));

            manager.Sign(uriList, cert);
        }

        public X509Certificate2 RetrieveCertificate(Package package)
        {
            var digitalSignatureManager = new PackageDigitalSignatureManager(package);

            // First throws InvalidOperationException on an unsigned package; a signer that is not
            // an X509Certificate2 gives null.
            PackageDigitalSignature packageDigitalSignature = digitalSignatureManager.Signatures.First();
            return packageDigitalSignature.Signer as X509Certificate2;
        }
    }
}
