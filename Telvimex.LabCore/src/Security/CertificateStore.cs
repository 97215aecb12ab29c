/*
 * Finds content-signing certificates in a Windows certificate store by matching a subject
 * fragment, and checks certificate chains. The constructor fixes the fragment used by the
 * parameterless lookups, and the default constructor, which Unity uses for injection, supplies a
 * built-in fragment. Every lookup runs through one filter. It keeps only certificates whose
 * subject matches, that carry a private key and that pass Verify. The single-certificate lookups
 * default to the local machine's Root store and accept exactly one match, while
 * GetContentSignerCertificates returns every match.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using Microsoft.Practices.Unity;

namespace Telvimex.LabCore.Security
{
    public class CertificateStore : ICertificateStore
    {
        private const string TelvimexDiagnosticsCertificateSubjectConatainsString = "O=Telvimex Diagnostics, OU=Content Signer";
        /// <summary>
        /// Subject fragment used by the parameterless GetContentSignerCertificate and by
        /// GetContentSignerCertificates; it is set once at construction.
        /// </summary>
        private readonly string certificateNameOrSubjectContentAsString;

        public CertificateStore(string certificateSubjectPart)
        {
            this.certificateNameOrSubjectContentAsString = certificateSubjectPart;
        }

        /// <summary>
        /// Unity picks this constructor when resolving the class, so resolved instances search for
        /// the built-in fragment.
        /// </summary>
        [InjectionConstructor]
        public CertificateStore()
            : this(TelvimexDiagnosticsCertificateSubjectConatainsString)
        {
        }
     
        public X509Certificate2 GetContentSignerCertificate()
        {
            return GetContentSignerCertificate(certificateNameOrSubjectContentAsString);
        }

        public X509Certificate2 GetContentSignerCertificate(string certificateNameOrSubject)
        {
            return GetContentSignerCertificate(certificateNameOrSubject, StoreName.Root, StoreLocation.LocalMachine);
        }

        public X509Certificate2 GetContentSignerCertificate(string certificateNameOrSubject, StoreName storeName, StoreLocation storeLocation)
        {
            Guard.ArgumentIsNotNull(storeName, "storeName");
            Guard.ArgumentIsNotNull(storeLocation, "storeLocation");

            X509Certificate2 theSignerCertificate = null;

            X509Store store = new X509Store(storeName, storeLocation);
            store.Open(OpenFlags.ReadOnly);

            // ToList runs the filter here, while the store is still open, so the count checks
            // below work on a fixed list.
            var foundCertificates = GetCertificatesByContentNameOrSubject(store.Certificates, certificateNameOrSubject).ToList();

            store.Close();

            // Zero matches and more than one match both throw CryptographicException, so callers
            // get either exactly one certificate or an exception.
            if (!foundCertificates.Any())
            {
                throw new CryptographicException("Certificate not found in the Trusted Root Certification Authorities.");
            }

            if (foundCertificates.Count() > 1)
            {
                throw new CryptographicException("More than one certificate was found in the Trusted Root Certification Authorities.");
            }

            theSignerCertificate = foundCertificates.First();

            return theSignerCertificate;
        }

        public IEnumerable<X509Certificate2> GetContentSignerCertificates()
        {
            X509Store store = new X509Store(StoreName.Root, StoreLocation.LocalMachine);
            store.Open(OpenFlags.ReadOnly);

            IEnumerable<X509Certificate2> foundCertificates = GetCertificatesByContentNameOrSubject(store.Certificates, certificateNameOrSubjectContentAsString);

            store.Close();

            return foundCertificates;
        }

        public bool VerifyCertificate(X509Certificate2 certificate)
        {
            Guard.ArgumentIsNotNull(certificate, "certificate");

            return certificate.Verify();
        }

        /// <summary>
        /// A certificate is kept when its full distinguished name equals subjectContent via
        /// EqualsIgnoreCase, or its Subject contains subjectContent as a substring, and it also has
        /// a private key and passes Verify. For example, "OU=Signer" matches the subject "CN=A,
        /// OU=Signer, O=B". The result is a lazy LINQ query.
        /// </summary>
        private static IEnumerable<X509Certificate2> GetCertificatesByContentNameOrSubject(X509Certificate2Collection certificates, string subjectContent)
        {
            IEnumerable<X509Certificate2> list = certificates.Cast<X509Certificate2>();

            return list.Where(c =>
                    (c.SubjectName.Name.EqualsIgnoreCase(subjectContent)
                    || c.Subject.Contains(subjectContent))
                    && c.HasPrivateKey
                    && c.Verify());
        }
    }
}
