/*
 * Keeps the in-memory list of loaded archive packages together with a running total of entities
 * per entity type across them. Adding a package appends it and merges its EntitiesInformation
 * counts into the totals, removing subtracts them again, and ClearArchives empties both lists.
 * Packages whose validation result is MaximumEntities are stored but never counted, and removal
 * skips them too, so the totals stay consistent. Every add and remove reads Metadata, so packages
 * must carry metadata.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;
using Telvimex.LabCore.ArchiveViewer.Contracts;
using Telvimex.LabCore.ArchiveViewer.Contracts.Reporting;
using Telvimex.LabCore.Diagnostics;

namespace Telvimex.LabCore.ArchiveViewer.Loading {
    [SuppressMessage(
        "Microsoft.Maintainability",
        "CA1506:AvoidExcessiveClassCoupling",
        Justification = "Final implementation - no further inheritance")]
    internal class ArchivePackageRepository : IArchivePackageRepository {
        #region Public Methods
        /// <summary>
        /// Both lists are cleared together, so the totals never outlive the packages they came
        /// from.
        /// </summary>
        public void ClearArchives() {
            this.loadedArchivesSet.Clear();
            this.amountOfEntities.Clear();
        }

        public void AddArchive(ArchivePackage archivePackage) {
            Guard.ArgumentIsNotNull(archivePackage, () => archivePackage);

            // A package is a duplicate when its folder combined with ArchiveName gives the same
            // path as a stored one, compared as exact strings. For example, "C:\a" and "x.arc"
            // give "C:\a\x.arc", while "X.arc" counts as new. Duplicates are dropped silently and
            // leave the totals unchanged.
            if (!this.loadedArchivesSet.Any(x => Path.Combine(x.LocationFolder, x.Metadata.ArchiveName) == Path.Combine(archivePackage.LocationFolder, archivePackage.Metadata.ArchiveName))) {
                this.loadedArchivesSet.Add(archivePackage);
                AddAmmountOfEntitiesFromArchive(archivePackage.Metadata.EntitiesInformation, archivePackage.ArchiveValidationResult);
            }
        }
        
        public void AddArchives(IEnumerable<ArchivePackage> archivePackages) {
            Guard.ArgumentIsNotNull(archivePackages, () => archivePackages);

            // Unlike AddArchive, no duplicate check is made here. archivePackages is enumerated
            // twice, once by AddRange and once by the loop.
            this.loadedArchivesSet.AddRange(archivePackages);
            foreach (var archivePackage in archivePackages) {
                AddAmmountOfEntitiesFromArchive(archivePackage.Metadata.EntitiesInformation, archivePackage.ArchiveValidationResult);
            }
        }

        /// <summary>
        /// Counts are subtracted only if the package was in the list and was counted when it was
        /// added.
        /// </summary>
        public void RemoveArchive(ArchivePackage archivePackage) {
            Guard.ArgumentIsNotNull(archivePackage, () => archivePackage);

            // For totals A:10, removing a counted package with A:4 leaves A:6.
            if (this.loadedArchivesSet.Remove(archivePackage) && archivePackage.ArchiveValidationResult != ArchiveValidationResult.MaximumEntities) {
                RemoveAmmountOfEntitiesFromArchive(archivePackage.Metadata.EntitiesInformation);
            }
        }

        public IEnumerable<ArchivePackage> GetArchives() {
            // The live list is returned, not a copy, so callers see later adds and removes.
            return this.loadedArchivesSet;
        }

        public ArchivePackageRepository() {
            this.loadedArchivesSet = new List<ArchivePackage>();
            this.amountOfEntities = new List<EntityInformation>();
        }

        public IEnumerable<EntityInformation> GetAmountOfEntities() {
            return this.amountOfEntities;
        }

        #endregion Public Methods

        #region Private Methods

        private void AddAmmountOfEntitiesFromArchive(IEnumerable<EntityInformation> listOfEntityInformations, ArchiveValidationResult archiveValidationResult) {
            if (archiveValidationResult == ArchiveValidationResult.MaximumEntities) {
                return;
            }

            foreach (var entityInformation in listOfEntityInformations) {
                // At most one total exists per EntityType, because new types are only appended in
                // the else branch, and SingleOrDefault relies on that. Example: totals {A:3} plus
                // an archive with A:2 and B:5 become {A:5, B:5}.
                var amountOfEntities = this.amountOfEntities.SingleOrDefault(aoe => aoe.EntityType.Equals(entityInformation.EntityType));
                if (amountOfEntities != null) {
                    amountOfEntities.EntityCount = amountOfEntities.EntityCount + entityInformation.EntityCount;
                }
                else {
                    // A new object is created instead of storing entityInformation, so later
                    // additions never change the archive's own metadata.
                    amountOfEntities = new EntityInformation {
                        EntityType = entityInformation.EntityType,
                        EntityCount = entityInformation.EntityCount
                    };
                    this.amountOfEntities.Add(amountOfEntities);
                }
            }
        }

        private void RemoveAmmountOfEntitiesFromArchive(IEnumerable<EntityInformation> listOfEntityInformations) {
            foreach (var entityInformation in listOfEntityInformations) {
                // Types not present in the totals are skipped, and entries that drop to zero stay
                // in the list.
                var amountOfEntities = this.amountOfEntities.SingleOrDefault(aoe => aoe.EntityType.Equals(entityInformation.EntityType));
                if (amountOfEntities != null) {
                    amountOfEntities.EntityCount = amountOfEntities.EntityCount - entityInformation.EntityCount;
                }
            }
        }

        #endregion Private Methods

        #region Private Fields

        private List<ArchivePackage> loadedArchivesSet;
        private List<EntityInformation> amountOfEntities;

        #endregion Private Fields
    }
}
