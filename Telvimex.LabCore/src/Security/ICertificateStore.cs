namespace Telvimex.LabCore.Security {
    using System.Collections.Generic;
    using System.Security.Cryptography.X509Certificates;

    /// <summary>
    ///     The CertificateStore class manages and provides all available certificates for the use into this layer.
    /// </summary>
    public interface ICertificateStore {
        /// <summary>
        /// Get the first (one) content signer certificate that was added to this class' store.
        /// This is the preferred way to retrieve a signer certificate. A call to this method fail with an exception 
        /// if there is no certificate used to sign. But the LIMS application needs at least one that can be used
        /// to have a reference for the doctor to whom the sample container will be allocated.
        /// </summary>
        /// <exception cref="CertificateException">There is no signer certificate if this type available.</exception>
        X509Certificate2 GetContentSignerCertificate();

        /// <summary>
        ///     Get a content signer certificate by its name or subject. This method throws an exception, if the requested
        ///     specification does not exist.
        /// </summary>
        /// <param name="certificateNameOrSubject">Refers to a. cert. name or subject.</param>
        X509Certificate2 GetContentSignerCertificate(string certificateNameOrSubject);

        /// <summary>
        ///     Get a content signer certificate by its name or subject. The specification of the store and its location is intended
        ///     to be replaced by the new method parameter. It will be a mandatory parameter then.
        /// </summary>
        /// <param name="certificateNameOrSubject">Refers to a. cert. name or subject.</param>
        /// <param name="storeName">
        ///     Defines the store name that is used to look into. Currently these are "My" and "TrustedPeople"
        ///     only.
        /// </param>
        /// <param name="storeLocation">
        ///     Defines the store location that is used to look into. Either it is <see cref="StoreLocation"/>. 
        ///     <see cref="CurrentUser"/> or <see cref="LocalMachine"/>.
        /// </param>
        X509Certificate2 GetContentSignerCertificate(
            string certificateNameOrSubject,
            StoreName storeName,
            StoreLocation storeLocation);

        /// <summary>
        /// Retrieves all content signer certificates that are loaded by the Certificate Store.
        /// </summary>
        IEnumerable<X509Certificate2> GetContentSignerCertificates();

        /// <summary>
        /// Verify the given certificate
        /// </summary>
        /// <param name="certificate">The certificate to verify</param>
        /// <returns>Whether the certificate is valid or not</returns>
        bool VerifyCertificate(X509Certificate2 certificate);
    }
}
