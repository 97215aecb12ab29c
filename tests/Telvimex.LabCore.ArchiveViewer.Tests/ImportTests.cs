using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using Microsoft.Practices.Unity;
using Telvimex.LabCore.ArchiveViewer.Contracts;
using Telvimex.LabCore.ArchiveViewer.Loading;
using Telvimex.LabCore.ArchiveViewer.UI.ViewModels;
using Telvimex.LabCore.Security;
using Xunit;

namespace Telvimex.LabCore.ArchiveViewer.Tests
{
    /// <summary>
    /// Importing .archive files, their validation and the loaded-archives list.
    /// </summary>
    public sealed class ImportTests : IDisposable
    {
        private readonly ArchiveViewerFixture fixture = new ArchiveViewerFixture();

        public void Dispose()
        {
            fixture.Dispose();
        }

        /// <summary>
        /// A too-old, a tampered and an unreadable archive are refused with their reasons and stay
        /// out of the list; a good archive passes validation and reaches the signature check, which under Mono
        /// cannot run (its PackageDigitalSignatureManager is not implemented) and elsewhere finds
        /// the unsigned archive NotSigned. Loaded archives are listed and unloaded.
        /// </summary>
        [Fact]
        public void ArchivesAreValidatedListedAndUnloaded()
        {
            var results = new[] { new TestResult("S-1", "Done", DateTime.Now.AddDays(-2)) };
            var good = fixture.WriteArchive(fixture.Storage, "Good", DateTime.Now.AddDays(-1), results);
            var old = fixture.WriteArchive(fixture.Storage, "Old", DateTime.Now.AddYears(-20), results);
            var tampered = fixture.WriteArchive(fixture.Storage, "Tampered", DateTime.Now.AddDays(-1), results, totalParts: 2);
            var broken = Path.Combine(fixture.Storage, "Broken.archive");
            File.WriteAllText(broken, "not a package");
            var loader = fixture.Container.Resolve<IArchiveLoader>();

            var refused = loader.LoadArchivesAsync(new[] { old, tampered, broken }).Result.ToList();

            Assert.Equal(new[] { ArchiveValidationResult.InvalidArchiveAge, ArchiveValidationResult.InvalidParts, ArchiveValidationResult.InvalidPackage }, refused.Select(p => p.ArchiveValidationResult).ToArray());
            Assert.Empty(loader.GetLoadedArchives());

            var package = fixture.Container.Resolve<IArchiveFileSearcher>().GetArchivePackagesFromPaths(new[] { good }).Single();
            var signatureCheck = Record.Exception(() => fixture.Container.Resolve<IArchiveValidator>().VerifyArchive(package, new EntityInformation[0]));
            Assert.Equal(ArchiveValidationResult.Supported, package.ArchiveValidationResult);
            Assert.True(signatureCheck is NotImplementedException || (signatureCheck == null && package.ArchiveVerificationResult == VerifyResult.NotSigned));

            // What the confirmation callout hands on once the user loads the archive.
            loader.UpdateArchives(new[] { package });
            Assert.Equal("Good", loader.GetLoadedArchives().Single().Metadata.ArchiveName.Split('_')[0]);
            loader.UnloadArchives(loader.GetLoadedArchives().ToList());
            Assert.Empty(loader.GetLoadedArchives());
        }

        /// <summary>
        /// The other reasons an archive is refused: its version, its number of parts, an index
        /// that is not there, and more entities of a type than the viewer holds.
        /// </summary>
        [Fact]
        public void ArchivesBreakingTheLimitsAreRefused()
        {
            var results = new[] { new TestResult("S-1", "Done", DateTime.Now.AddDays(-2)) };
            var validator = fixture.Container.Resolve<IArchiveValidator>();
            var searcher = fixture.Container.Resolve<IArchiveFileSearcher>();
            var none = new EntityInformation[0];

            var version = searcher.GetArchivePackagesFromPaths(new[] { fixture.WriteArchive(fixture.Storage, "Version", DateTime.Now, results, version: "1.9") }).Single();
            validator.VerifyArchive(version, none);
            Assert.Equal(ArchiveValidationResult.InvalidArchiveVersion, version.ArchiveValidationResult);

            var partsPath = fixture.WriteArchive(Path.Combine(fixture.Storage, "parts"), "Parts", DateTime.Now, results, totalParts: 100);
            for (var part = 2; part <= 100; part++)
            {
                File.Copy(Path.ChangeExtension(partsPath, ".part1"), Path.ChangeExtension(partsPath, ".part" + part));
            }

            var parts = searcher.GetArchivePackagesFromPaths(new[] { partsPath }).Single();
            validator.VerifyArchive(parts, none);
            Assert.Equal(ArchiveValidationResult.MaximumParts, parts.ArchiveValidationResult);

            var indexPath = fixture.WriteArchive(Path.Combine(fixture.Storage, "index"), "Index", DateTime.Now, results);
            File.Delete(Path.ChangeExtension(indexPath, ".index"));
            var index = searcher.GetArchivePackagesFromPaths(new[] { indexPath }).Single();
            validator.VerifyArchive(index, none);
            Assert.Equal(ArchiveValidationResult.IndexFileNameDoesNotMatch, index.ArchiveValidationResult);

            var full = searcher.GetArchivePackagesFromPaths(new[] { fixture.WriteArchive(Path.Combine(fixture.Storage, "full"), "Full", DateTime.Now, results) }).Single();
            validator.VerifyArchive(full, new[] { new EntityInformation { EntityType = "PurificationResult", EntityCount = 1000000 } });
            Assert.Equal(ArchiveValidationResult.MaximumEntities, full.ArchiveValidationResult);
        }

        /// <summary>
        /// The confirmation callout does not show a failed signature or integrity check as a valid
        /// signature when no archive passed validation.
        /// </summary>
        [Fact]
        public void ConfirmationShowsAFailedSignatureAsNotValid()
        {
            var packages = new[] { new ArchivePackage { ArchiveValidationResult = ArchiveValidationResult.InvalidSignature } };
            // Built without its constructor: the callout service's WPF types do not load under Mono.
            var callout = (ConfirmationCalloutViewModel)FormatterServices.GetUninitializedObject(typeof(ConfirmationCalloutViewModel));
            typeof(ConfirmationCalloutViewModel).GetField("archivePackages", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(callout, packages);

            Assert.False(callout.IsValidSignature);
            Assert.True(callout.IsNotValidSignature);
        }
    }
}
