using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.IO.Packaging;
using System.Linq;
using System.Security.Cryptography;
using Telvimex.LabCore.Collections;
using Telvimex.LabCore.Security;
using Telvimex.LabCore.Security.Signing;
using Telvimex.LabCore.Tracing;
using Path = System.IO.Path;
using VerifyResult = Telvimex.LabCore.Security.VerifyResult;

namespace Telvimex.LabCore.IO
{
    /// <summary>
    /// Provides functionality for managing packages.
    /// </summary>
    public class PackageManager : IPackageManager, IDisposable
    {
        /// <summary>
        /// Metadata is kept in a part of its own, so it appears in GetParts and is replaced on
        /// every write.
        /// </summary>
        private const string EncryptionMetadataFileName = "Encryption.metadata";
        /// <summary>
        /// Appended to encrypted part names. Matching ignores case, so existing ".AES" names are
        /// kept as they are.
        /// </summary>
        private const string FileExtensionForEncryptedPart = ".aes";

        private readonly ITracer tracer;
        private readonly IEncryptionKeyManager encryptionKeyManager;
        private readonly IEncryptionManager encryptionManager;
        private readonly IContainerSigning containerSigning;
        private readonly ICertificateStore certificateStore;
        private readonly IFileSystemAdapter fileSystemAdapter;

        /// <summary>
        /// package and packageStream are set and cleared together. A non-null package is what marks
        /// this instance as open.
        /// </summary>
        private Package package;
        private FileStream packageStream;
        private byte[] saltValue;
        private byte[] initializationVector;
        private int iterationCount;
        private FileAccess fileAccess;
        private string password;
        private bool writeMetadata;
        private List<string> encryptedParts;
        /// <summary>
        /// password and keyFilePath decide how part keys are derived. Once set, keyFilePath stays
        /// set for later opens on this instance.
        /// </summary>
        private string keyFilePath;

        private bool IsWriteOnly
        {
            get { return fileAccess == FileAccess.Write; }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PackageManager" /> class.
        /// </summary>
        /// <param name="tracer">The tracer.</param>
        /// <param name="encryptionKeyManager">The encryption key manager.</param>
        /// <param name="encryptionManager">The encryption manager.</param>
        /// <param name="containerSigning">The package signing.</param>
        /// <param name="certificateStore">The certificate store.</param>
        /// <param name="fileSystemAdapter">The file system adapter.</param>
        public PackageManager(ITracer tracer, IEncryptionKeyManager encryptionKeyManager, IEncryptionManager encryptionManager, IContainerSigning containerSigning, ICertificateStore certificateStore, IFileSystemAdapter fileSystemAdapter)
        {
            Guard.ArgumentIsNotNull(tracer, () => tracer);
            Guard.ArgumentIsNotNull(encryptionKeyManager, () => encryptionKeyManager);
            Guard.ArgumentIsNotNull(encryptionManager, () => encryptionManager);
            Guard.ArgumentIsNotNull(containerSigning, () => containerSigning);
            Guard.ArgumentIsNotNull(certificateStore, () => certificateStore);
            Guard.ArgumentIsNotNull(fileSystemAdapter, () => fileSystemAdapter);

            this.tracer = tracer;
            this.encryptionKeyManager = encryptionKeyManager;
            this.encryptionManager = encryptionManager;
            this.containerSigning = containerSigning;
            this.certificateStore = certificateStore;
            this.fileSystemAdapter = fileSystemAdapter;
            // This is only a default. ReadMetadata replaces it on every open with the stored count
            // or the manager's current one.
            iterationCount = this.encryptionKeyManager.IterationCount;
        }

        /// <summary>
        /// Determines whether there is an open package.
        /// </summary>
        /// <returns>
        ///   <c>true</c> if there is an open package; otherwise, <c>false</c>.
        /// </returns>
        public bool IsPackageOpen()
        {
            return package != null;
        }

        /// <summary>
        /// Signs the package.
        /// </summary>
        /// <param name="fileName">The package file name.</param>
        public void SignPackage(string fileName)
        {
            containerSigning.SignContainer(fileName);
        }

        /// <summary>
        /// Determines whether this instance is signing certificate available.
        /// </summary>
        /// <returns>
        /// <c>true</c> if this instance is signing certificate available; otherwise, <c>false</c>
        /// </returns>
        public bool IsSigningCertificateAvailable()
        {
            try
            {
                // Only a CryptographicException is turned into false. Any other exception from the
                // store reaches the caller.
                return certificateStore.GetContentSignerCertificate() != null;
            }
            catch (CryptographicException exception)
            {
                tracer.Exception(exception, "There was a problem getting the default certificate. This means that either the certificate has expired or it has been removed from the computer. Either way, please contact your system administrator.");
                return false;
            }
        }

        /// <summary>
        /// Verifies the package.
        /// </summary>
        /// <param name="fileName">The package file name to be verified.</param>
        /// <param name="signatureVerificationOptions">The signature verification options.</param>
        /// <returns><see cref="VerifyPackageResult" /> values.</returns>
        public VerifyPackageResult VerifyPackage(string fileName, SignatureVerificationOptions signatureVerificationOptions)
        {
            Guard.ArgumentIsNotNullOrEmpty(fileName, () => fileName);
            Guard.ArgumentIsNotNull(signatureVerificationOptions, () => signatureVerificationOptions);

            var packageResult = new VerifyPackageResult();
            packageResult.VerifyResult = containerSigning.VerifyContainer(fileName);

            bool success = packageResult.VerifyResult == VerifyResult.Success;
            bool failWithCertificateNotTrusted = packageResult.VerifyResult == VerifyResult.CertificateNotTrusted;
            bool failWithNotSigned = packageResult.VerifyResult == VerifyResult.NotSigned;

            // The certificate is fetched for the original result, before the options may upgrade
            // it, so an allowed unsigned package still has no certificate.
            if (success || failWithCertificateNotTrusted)
            {
                packageResult.Certificate = containerSigning.RetrieveCertificate(fileName);
            }

            // Each option upgrades only its own failure. Every other result is returned unchanged.
            if ((signatureVerificationOptions.SkipCertificateVerification && failWithCertificateNotTrusted) ||
                (signatureVerificationOptions.AllowUnsigned && failWithNotSigned))
            {
                packageResult.VerifyResult = VerifyResult.Success;
            }

            return packageResult;
        }

        /// <summary>
        /// Gets the parts.
        /// </summary>
        /// <returns>
        /// The parts in the package.
        /// </returns>
        public IEnumerable<string> GetParts()
        {
            if (package == null)
            {
                throw new NotSupportedException("Trying to get package parts for a non-existing package.");
            }

            // Materialized so the returned names remain usable after the package is closed.
            return package.GetParts().Select(x => x.Uri.ToString()).ToList();
        }

        /// <summary>
        /// Opens an existing package.
        /// </summary>
        /// <param name="fileName">Name of the file.</param>
        /// <param name="fileAccess">The file access.</param>
        /// <param name="password">The password.</param>
        public void OpenPackage(string fileName, FileAccess fileAccess, string password)
        {
            this.password = password;
            // The field keeps the requested access before the parameter is changed below, so
            // IsWriteOnly stays true for Write even though the stream opens ReadWrite.
            this.fileAccess = fileAccess;

            // ReadWrite keeps OpenOrCreate, so a missing file becomes a new empty package.
            var fileMode = FileMode.OpenOrCreate;
            switch (fileAccess)
            {
                case FileAccess.Read:
                    fileMode = FileMode.Open;
                    break;

                case FileAccess.Write:
                    // Write always starts from an empty file, and the package is opened ReadWrite
                    // on top of it.
                    fileMode = FileMode.Create;
                    fileAccess = FileAccess.ReadWrite;
                    break;
            }

            // The cast requires the adapter to return a FileStream. The stream is kept so it can
            // be closed after the package.
            packageStream = (FileStream)fileSystemAdapter.OpenStream(fileName, fileMode, fileAccess);
            package = Package.Open(packageStream, fileMode, fileAccess);

            if (package == null)
            {
                CloseStream();
                return;
            }

            try
            {
                // If this fails, both package and stream are closed and cleared, so the instance
                // is left closed and can be opened again.
                ReadMetadata();
            }
            catch
            {
                package.Close();
                package = null;
                CloseStream();

                throw;
            }
        }

        /// <summary>
        /// Opens an existing package.
        /// </summary>
        /// <param name="fileName">Name of the file.</param>
        /// <param name="fileAccess">The file access.</param>
        public void OpenPackage(string fileName, FileAccess fileAccess)
        {
            OpenPackage(fileName, fileAccess, null);
        }
        
        /// <summary>
        /// Opens an existing package using keyfile instead of password.
        /// </summary>
        /// <param name="fileName">The file name.</param>
        /// <param name="theFileAccess">The file access.</param>
        /// <param name="theKeyFilePath">Path to a keyfile.</param>
        public void OpenPackageUsingKeyFile(string fileName, FileAccess theFileAccess, string theKeyFilePath)
        {
            Guard.ArgumentIsNotNullOrEmpty(fileName, () => fileName);
            Guard.ArgumentIsNotNullOrEmpty(theKeyFilePath, () => theKeyFilePath);

            // Must be set before OpenPackage, because ReadMetadata takes the salt from the key
            // file when the package has no metadata.
            keyFilePath = theKeyFilePath;
            OpenPackage(fileName, theFileAccess, null);
        }

        /// <summary>
        /// Closes the current open package.
        /// </summary>
        public void ClosePackage()
        {
            // We are not catching the situation using the method, since it is not the responsibility of this library to check.
            if (package == null)
            {
                throw new NotSupportedException("Trying to close a non-existing package.");
            }

            try
            {
                // Metadata has to go into the package before Close, since the package cannot be
                // changed afterwards.
                WriteMetadata();
                package.Close();
                package = null;
                CloseStream();
            }
            catch (Exception exception)
            {
                // On failure the package is dropped without being closed, so IsPackageOpen turns
                // false and Dispose will not try to close it again.
                tracer.Exception(exception, "There was a problem closing the package.");
                package = null;
                CloseStream();
                GC.Collect();
                throw;
            }
        }

        /// <summary>
        /// Creates the specified package part.
        /// </summary>
        /// <param name="partName">The part name that is to be generated.</param>
        /// <param name="fileExtension">The file extension of the part that is to be generated.</param>
        /// <param name="encrypt">if set to <c>true</c> the part will be encrypted.</param>
        /// <returns>
        /// The stream representing the package part. The streams needs to be closed explicitly before creating a new package part.
        /// </returns>
        public Stream CreatePackagePart(string partName, string fileExtension, bool encrypt)
        {
            Guard.ArgumentIsNotNull(partName, () => partName);
            Guard.ArgumentIsNotNull(fileExtension, () => fileExtension);

            if (package == null)
            {
                throw new NotSupportedException("Trying to get package part for a non-existing package.");
            }

            if (encrypt)
            {
                // For example "data.xml" becomes "data.xml.aes". A name that already ends in
                // ".aes", in any case, is kept.
                partName = AdjustEncryptedPartNameExtension(partName, true);

                // Metadata is marked for writing only for a new name. Re-creating a known
                // encrypted part leaves it unchanged.
                if (!encryptedParts.Contains(partName))
                {
                    encryptedParts.Add(partName);
                    writeMetadata = true;
                }
            }

            // Any existing part with the same name is deleted and replaced.
            var stream = CreatePackagePartInternal(partName, fileExtension);
            if (!encrypt)
            {
                return stream;
            }

            // The caller must close the returned stream so that the final encrypted block is
            // written into the part.
            return CreateCryptoStream(stream, true);
        }

        /// <summary>
        /// Creates the specified package part.
        /// </summary>
        /// <param name="partName">The part name that is to be generated.</param>
        /// <param name="fileExtension">The file extension of the part that is to be generated.</param>
        /// <returns>
        /// The stream representing the package part. The streams needs to be closed explicitly before creating a new package part.
        /// </returns>
        public Stream CreatePackagePart(string partName, string fileExtension)
        {
            return CreatePackagePart(partName, fileExtension, false);
        }

        /// <summary>
        /// Gets the package part with the specified part name.
        /// </summary>
        /// <param name="partName">The name of the package part to get.</param>
        /// <returns>The stream representing the package part. The streams needs to be closed explicitly before creating a new package part.</returns>
        public Stream GetPackagePart(string partName)
        {
            Guard.ArgumentIsNotNull(partName, () => partName);
            if (package == null)
            {
                throw new NotSupportedException("Trying to get package part for a non-existing package.");
            }

            // The ".aes" name is used only when the plain name is absent and the ".aes" one
            // exists. Whether to decrypt then depends on the metadata list, not on the extension.
            partName = AdjustEncryptedPartNameExtension(partName, false);

            bool encrypted = encryptedParts.Contains(partName);

            var stream = GetPackagePartInternal(partName);
            if (!encrypted)
            {
                return stream;
            }

            return CreateCryptoStream(stream, false);
        }

        /// <summary>
        /// Releases unmanaged and - optionally - managed resources.
        /// </summary>
        /// <param name="disposing"><c>true</c> to release both managed and unmanaged resources; <c>false</c> to release only unmanaged resources.</param>
        protected virtual void Dispose(bool disposing)
        {
            // Dispose(false) does nothing. Only explicit disposal closes the package, which also
            // writes pending metadata.
            if (!disposing)
            {
                return;
            }

            if (IsPackageOpen())
            {
                ClosePackage();
            }
        }

        /// <summary>
        /// Performs application-defined tasks associated with freeing, releasing, or resetting unmanaged resources.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Parses the hyphen-separated hex format of BitConverter.ToString, for example "0A-FF"
        /// gives { 0x0A, 0xFF }. A pair that is not hex throws.
        /// </summary>
        private static byte[] StringToBytes(string str)
        {
            var split = str.Split('-');
            return split.Select(x => Convert.ToByte(x, 16)).ToArray();
        }

        private Stream CreatePackagePartInternal(string partName, string fileExtension)
        {
            // Part URIs are made absolute, so "data.xml" becomes "/data.xml".
            var partUri = PackUriHelper.CreatePartUri(new Uri(partName, UriKind.Relative));
            if (package.PartExists(partUri))
            {
                package.DeletePart(partUri);
            }

            var packagePart = package.CreatePart(partUri, fileExtension, CompressionOption.Normal);
            return packagePart.GetStream();
        }

        private Stream GetPackagePartInternal(string partName)
        {
            var partUri = PackUriHelper.CreatePartUri(new Uri(partName, UriKind.Relative));
            // Throws when the part does not exist.
            var packagePart = package.GetPart(partUri);
            return packagePart.GetStream();
        }

        private Stream CreateCryptoStream(Stream stream, bool forEncryption)
        {
            AesManaged aesManaged;

            // A key file takes precedence over the password. Every part in the package shares the
            // same salt and IV.
            if (!string.IsNullOrEmpty(keyFilePath))
            {
                aesManaged = encryptionKeyManager.GetAesManaged(keyFilePath, initializationVector);
            }
            else
            {
                // The key is derived from the password, the package salt and the iteration count.
                // A null password is passed as an empty string.
                var key = encryptionKeyManager.CreateKey(password ?? string.Empty, saltValue, iterationCount);
                aesManaged = encryptionKeyManager.GetAesManaged(key, initializationVector);
            }

            return !forEncryption ? encryptionManager.CreateStreamForDecryption(stream, aesManaged) : encryptionManager.CreateStreamForEncryption(stream, aesManaged);
        }

        private void WriteMetadata()
        {
            // The flag is set only when CreatePackagePart adds a new encrypted name. It is reset
            // after a successful write, so a repeated write stores nothing.
            if (!writeMetadata)
            {
                return;
            }

            // Stored as BitConverter.ToString hex strings, which StringToBytes reads back.
            var metadata = new EncryptedPackageMetadata()
            {
                Salt = BitConverter.ToString(saltValue),
                InitializationVector = BitConverter.ToString(initializationVector),
                IterationCount = iterationCount,
                EncryptedParts = encryptedParts.ToCollection()
            };

            using (Stream stream = CreatePackagePartInternal(EncryptionMetadataFileName, "text/xml"))
            {
                var serializer = new System.Xml.Serialization.XmlSerializer(metadata.GetType());
                serializer.Serialize(stream, metadata);
            }

            writeMetadata = false;
        }

        private void ReadMetadata()
        {
            EncryptedPackageMetadata metadata = null;

            var partUri = PackUriHelper.CreatePartUri(new Uri(EncryptionMetadataFileName, UriKind.Relative));
            // Write access always starts from an empty file, so metadata is never read in that
            // case.
            if (!IsWriteOnly && package.PartExists(partUri))
            {
                try
                {
                    using (Stream stream = GetPackagePartInternal(EncryptionMetadataFileName))
                    {
                        var serializer = new System.Xml.Serialization.XmlSerializer(typeof(EncryptedPackageMetadata));
                        metadata = (EncryptedPackageMetadata)serializer.Deserialize(stream);
                    }
                }
                catch (InvalidOperationException exception)
                {
                    // XmlSerializer reports malformed XML as InvalidOperationException. It is
                    // rethrown as NotSupportedException, and OpenPackage then closes the package.
                    throw new NotSupportedException("Encryption metadata could not be deserialized.", exception);
                }
            }

            // Metadata without both salt and IV is treated as absent. Fresh values are generated
            // and its list of encrypted parts is dropped.
            if (metadata != null && !string.IsNullOrEmpty(metadata.InitializationVector) && !string.IsNullOrEmpty(metadata.Salt))
            {
                saltValue = StringToBytes(metadata.Salt);
                initializationVector = StringToBytes(metadata.InitializationVector);
                iterationCount = metadata.IterationCount;
                encryptedParts = (metadata.EncryptedParts ?? new Collection<string>()).ToList();
            }
            else
            {
                // With a key file the salt comes from that file. Otherwise the salt and IV are new
                // random values for this package.
                saltValue = string.IsNullOrEmpty(keyFilePath) ? encryptionKeyManager.CreateRandomValue() : encryptionKeyManager.GetSalValueFromKeyFile(keyFilePath);
                initializationVector = encryptionKeyManager.CreateRandomValue();
                iterationCount = encryptionKeyManager.IterationCount;
                encryptedParts = new List<string>();
            }
        }

        // This method will check with upper case extension, since we used to create .AES before we added the crypto library 
        // that upshifted on all strings.
        private string AdjustEncryptedPartNameExtension(string partName, bool createPart)
        {
            if (!partName.EndsWith(FileExtensionForEncryptedPart, StringComparison.OrdinalIgnoreCase))
            {
                var newPartName = partName + FileExtensionForEncryptedPart;

                if (createPart)
                {
                    partName = newPartName;
                }
                else
                {
                    var oldPartUri = PackUriHelper.CreatePartUri(new Uri(partName, UriKind.Relative));
                    var newPartUri = PackUriHelper.CreatePartUri(new Uri(newPartName, UriKind.Relative));

                    // If both names exist, the plain name wins.
                    if (!package.PartExists(oldPartUri) && package.PartExists(newPartUri))
                    {
                        partName = newPartName;
                    }
                }
            }

            return partName;
        }

        // Closes file stream if opened.
        private void CloseStream()
        {
            // Calling this again after the stream is closed does nothing.
            if (packageStream == null)
            {
                return;
            }

            packageStream.Close();
            packageStream = null;
        }
    }
}
