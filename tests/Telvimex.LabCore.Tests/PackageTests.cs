/*
 * Round-trips packages through the package manager that the Unity container builds, with plain and
 * password-encrypted parts, and checks the stored form directly with System.IO.Packaging. xUnit
 * makes a new instance for each test, so each test gets its own temporary folder and container
 * from the constructor, and Dispose removes both. The container is set up with configuration,
 * tracing, security back end, file system adapter and package manager. Write and Read move UTF-8
 * text into and out of part streams and close the stream they are given.
 */
using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Xml.Serialization;
using Microsoft.Practices.Unity;
using Telvimex.LabCore.Configuration.Sources;
using Telvimex.LabCore.Configuration.Unity;
using Telvimex.LabCore.IO;
using Telvimex.LabCore.IO.Unity;
using Telvimex.LabCore.Security.Unity;
using Telvimex.LabCore.Tracing.Unity;
using Telvimex.LabCore.Unity;
using Xunit;

namespace Telvimex.LabCore.Tests
{
    /// <summary>
    /// Packages written and read back through the package manager the container builds
    /// (encryption with the real key and encryption managers).
    /// </summary>
    public sealed class PackageTests : IDisposable
    {
        /// <summary>
        /// A new GUID per instance gives each test its own empty folder, which Dispose deletes
        /// recursively.
        /// </summary>
        private readonly string folder = Path.Combine(Path.GetTempPath(), "labcore-package-" + Guid.NewGuid().ToString("N"));
        private readonly IUnityContainer container;

        public PackageTests()
        {
            Directory.CreateDirectory(folder);
            container = new UnityContainer().RegisterDefaultExtensions();
            container.ConfigureConfiguration(new StaticConfigurationSource());
            container.ConfigureTracing();
            container.ConfigureSecurityBackEnd();
            container.ConfigureFileSystemAdapter();
            container.ConfigurePackageManager();
        }

        public void Dispose()
        {
            container.Dispose();
            Directory.Delete(folder, true);
        }

        [Fact]
        public void PackageWithPlainAndEncryptedPartsReadsBack()
        {
            string fileName = Path.Combine(folder, "archive.pkg");
            // The writer comes from the resolved Func factory rather than a direct resolve, and
            // ClosePackage is called before the manager is disposed.
            using (IPackageManager writer = container.Resolve<Func<IPackageManager>>()())
            {
                writer.OpenPackage(fileName, FileAccess.Write, "secret");
                Write(writer.CreatePackagePart("plain.xml", "text/xml"), "<plain/>");
                Write(writer.CreatePackagePart("hidden.xml", "text/xml", true), "<hidden>value</hidden>");
                writer.ClosePackage();
            }

            // The encrypted part is stored under its own name and not in clear text.
            using (var zip = System.IO.Packaging.Package.Open(fileName, FileMode.Open, FileAccess.Read))
            {
                // A part created as hidden.xml with the encrypted flag is looked up here as
                // /hidden.xml.aes, so a plain zip reader sees only that name and its encrypted
                // bytes.
                var encrypted = zip.GetPart(new Uri("/hidden.xml.aes", UriKind.Relative));
                Assert.DoesNotContain("value", Read(encrypted.GetStream()));
            }

            using (IPackageManager reader = container.Resolve<IPackageManager>())
            {
                reader.OpenPackage(fileName, FileAccess.Read, "secret");
                // GetParts lists stored names, so the encrypted part appears with its suffix,
                // while GetPackagePart takes the name it was created under and returns decrypted
                // text.
                Assert.Contains("/hidden.xml.aes", reader.GetParts());
                Assert.Equal("<plain/>", Read(reader.GetPackagePart("plain.xml")));
                Assert.Equal("<hidden>value</hidden>", Read(reader.GetPackagePart("hidden.xml")));
            }
        }

        [Fact]
        public void EncryptedPartDoesNotOpenWithAnotherPassword()
        {
            string fileName = Path.Combine(folder, "locked.pkg");
            // No ClosePackage call is made here, so the package is finished only by disposing the
            // writer at the end of the using block, before the reader opens the file.
            using (IPackageManager writer = container.Resolve<IPackageManager>())
            {
                writer.OpenPackage(fileName, FileAccess.Write, "secret");
                Write(writer.CreatePackagePart("hidden.xml", "text/xml", true), "<hidden>value</hidden>");
            }

            using (IPackageManager reader = container.Resolve<IPackageManager>())
            {
                reader.OpenPackage(fileName, FileAccess.Read, "wrong");
                string read = null;
                var error = Record.Exception(() => read = Read(reader.GetPackagePart("hidden.xml")));
                // Decrypting with a key from the wrong password may throw or may return unrelated
                // bytes, so either outcome passes; only getting the original text back fails.
                Assert.True(error is CryptographicException || read != "<hidden>value</hidden>");
            }
        }

        [Fact]
        public void PasswordKeysOfANewPackageTakeManyIterations()
        {
            string fileName = Path.Combine(folder, "iterations.pkg");
            using (IPackageManager writer = container.Resolve<IPackageManager>())
            {
                writer.OpenPackage(fileName, FileAccess.Write, "secret");
                Write(writer.CreatePackagePart("hidden.xml", "text/xml", true), "<hidden/>");
            }

            using (var zip = System.IO.Packaging.Package.Open(fileName, FileMode.Open, FileAccess.Read))
            {
                // The key-derivation settings are stored as XML in an /Encryption.metadata part,
                // read here with XmlSerializer and not through the package manager.
                var metadata = (EncryptedPackageMetadata)new XmlSerializer(typeof(EncryptedPackageMetadata)).Deserialize(zip.GetPart(new Uri("/Encryption.metadata", UriKind.Relative)).GetStream());
                Assert.True(metadata.IterationCount >= 100000);
            }
        }

        [Fact]
        public void PartsOfAClosedPackageAreRefused()
        {
            var manager = container.Resolve<IPackageManager>();

            Assert.False(manager.IsPackageOpen());
            Assert.Throws<NotSupportedException>(() => manager.GetPackagePart("plain.xml"));
            Assert.Throws<NotSupportedException>(() => manager.ClosePackage());
        }

        private static void Write(Stream stream, string text)
        {
            // UTF8Encoding(false) writes no byte order mark, so the part holds exactly the text's
            // bytes; disposing the writer also closes the part stream.
            using (var writer = new StreamWriter(stream, new UTF8Encoding(false)))
            {
                writer.Write(text);
            }
        }

        private static string Read(Stream stream)
        {
            using (var reader = new StreamReader(stream, Encoding.UTF8))
            {
                return reader.ReadToEnd();
            }
        }
    }
}
