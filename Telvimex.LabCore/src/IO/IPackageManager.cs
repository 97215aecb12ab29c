using System;
using System.Collections.Generic;
using System.IO;
using Telvimex.LabCore.Security.Signing;

namespace Telvimex.LabCore.IO
{
    /// <summary>
    /// Opens a package file, extracts the content as stream, 
    /// creates parts, and sets and gets parts.
    /// The Caller is responsible for closing/disposing the streams 
    /// </summary>
    public interface IPackageManager : IDisposable
	{
        /// <summary>
        /// Opens the package.
        /// </summary>
        /// <param name="fileName">Name of the file.</param>
        /// <param name="fileAccess">The file access.</param>
        /// <param name="password">The password.</param>
        void OpenPackage(string fileName, FileAccess fileAccess, string password);
        /// <summary>
        /// Opens the package.
        /// </summary>
        /// <param name="fileName">Name of the package file.</param>
        /// <param name="fileAccess">The file access like Read or Write</param>
        void OpenPackage(string fileName, FileAccess fileAccess);

        /// <summary>
        /// Opens the package specified with using a key file used for encryption and decryption. 
        /// </summary>
        /// <param name="fileName">Name of the package fije to open.</param>
        /// <param name="theFileAccess">The access mode.</param>
        /// <param name="theKeyFilePath">The path to the key file</param>
        void OpenPackageUsingKeyFile(string fileName, FileAccess theFileAccess, string theKeyFilePath);

        /// <summary>
        /// Closes the package.
        /// </summary>
        void ClosePackage();

		/// <summary>
		/// Creates the package part.
		/// </summary>
		/// <param name="partName">Name of the part.</param>
		/// <param name="fileExtension">file extension(.zip).</param>
		/// <param name="encrypt">Ebable / disable encryption.</param>
		/// <returns>The stream of the created part.</returns>
		Stream CreatePackagePart(string partName,string fileExtension,bool encrypt);

        /// <summary>
        /// Creates the package part.
        /// </summary>
        /// <param name="partName">Name of the part.</param>
        /// <param name="fileExtension">file extension(.zip).</param>
        /// <returns>The stream of the created part.</returns>
        Stream CreatePackagePart(string partName, string fileExtension);

        /// <summary>
        /// Gets the specified package part stream.
        /// </summary>
        /// <param name="partName">Full uri for the part.</param>
        /// <returns>The stream of the part.</returns>
        Stream GetPackagePart(string partName);

        /// <summary>
        /// Determines whether the currently used package is open. 
        /// </summary>
        /// <returns>Returns true if the container is open otherwise returns false.</returns>
        Boolean IsPackageOpen();

		/// <summary>
		/// Signs the package.
		/// </summary>
		/// <param name="fileName">Name of the file.</param>
        void SignPackage(String fileName);

        /// <summary>
        /// Determines whether the signing certificate is available although IsSigned does not check the expiration date.
        /// </summary>
        /// <returns>true if the certificate is available and valid.</returns>
        bool IsSigningCertificateAvailable();

        /// <summary>
        /// Returns an enumeration of all packages that the package contains.
        /// </summary>
        /// <returns>The names of the contained parts.</returns>
        IEnumerable<String> GetParts();

        /// <summary>
        /// Verifies if the package is only signed once (valid signed package).
        /// </summary>
        /// <returns>Enumeration of signature verification results.</returns>
        VerifyPackageResult VerifyPackage(string fileName, SignatureVerificationOptions signatureVerificationOptions); 
	}
}
