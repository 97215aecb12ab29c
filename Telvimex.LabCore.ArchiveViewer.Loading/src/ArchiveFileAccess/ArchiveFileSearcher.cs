/*
 * Finds archive metadata files and turns them into archive packages. A configured source file
 * supplies the storage locations. FindArchiveFiles caps that list. It then walks each existing
 * location and the non-hidden folders beneath it for *.archive files. The files are ordered newest
 * first by the timestamp at the end of each file name, and the count is capped per location. The
 * paths go to GetArchivePackagesFromPaths, which asks the package manager for one package per
 * existing file. Failures are traced and skipped per location, per top-level subfolder and per
 * path. Any limit that cuts results sets a flag on the SearchInformation passed in.
 */
namespace Telvimex.LabCore.ArchiveViewer.ArchiveFileAccess
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO;
    using System.Linq;

    using Telvimex.LabCore.ArchiveViewer.Contracts;
    using Telvimex.LabCore.ArchiveViewer.Contracts.Configuration;
    using Telvimex.LabCore.ArchiveViewer.Loading;
    using Telvimex.LabCore.Collections;
    using Telvimex.LabCore.IO;
    using Telvimex.LabCore.Tracing;

    internal class ArchiveFileSearcher : IArchiveFileSearcher
    {
        /// <summary>
        /// Only the first 50 storage locations read from the source file are searched; the rest are
        /// dropped and flagged.
        /// </summary>
        private const int MaximumStorageLocations = 50;
        /// <summary>
        /// This cap applies to each storage location separately, so one search can collect up to 50
        /// × 2600 = 130000 paths.
        /// </summary>
        private const int MaximumArchivesAllowed = 2600;
        /// <summary>
        /// This is a search pattern passed to GetFiles, not a bare extension.
        /// </summary>
        private const string ArchiveMetadataFileExtension = "*.archive";
        /// <summary>
        /// The timestamp after the last underscore in each archive file name must match this format
        /// exactly; parsing uses the invariant culture.
        /// </summary>
        private const string CreationDatePattern = "yyyyMMddTHHmmss";
        private readonly IFileSystemAdapter fileSystemAdapter;
         private readonly ArchiveViewerSection section;
        private readonly IArchivePackageManager archivePackageManager;
        private readonly ITracer tracer;
        private readonly IArchiveFileAdapter archiveFileAdapter;

        #region Constructor

        public ArchiveFileSearcher(
            IFileSystemAdapter fileSystemAdapter,
            IArchivePackageManager archivePackageManager,
            ArchiveViewerSection archiveViewerSection,
            ITracer tracer,
            IArchiveFileAdapter archiveFileAdapter)
        {
            Guard.ArgumentIsNotNull(fileSystemAdapter, () => fileSystemAdapter);
            Guard.ArgumentIsNotNull(archivePackageManager, () => archivePackageManager);
            Guard.ArgumentIsNotNull(archiveViewerSection, () => archiveViewerSection);
            Guard.ArgumentIsNotNull(tracer, () => tracer);
            Guard.ArgumentIsNotNull(archiveFileAdapter, () => archiveFileAdapter);
            this.fileSystemAdapter = fileSystemAdapter;
            this.archivePackageManager = archivePackageManager;
            this.section = archiveViewerSection;
            this.tracer = tracer;
            this.archiveFileAdapter = archiveFileAdapter;
        }

        #endregion Constructor

        /// <see cref="IArchiveFileSearcher.GetStorageLocations"/>
        public IEnumerable<string> GetStorageLocations()
        {
            List<string> storageLocations = new List<string>();
            // A missing source file yields an empty list, and FindArchiveFiles then returns no
            // packages.
            if (this.fileSystemAdapter.FileExists(this.section.ArchiveSources.SourceFile))
            {
                foreach (var line in this.fileSystemAdapter.GetLines(this.section.ArchiveSources.SourceFile))
                {
                    // Lines that are blank after trimming are skipped. Kept lines are added
                    // untrimmed, so leading or trailing spaces stay part of the path.
                    if (!line.Trim().IsEmpty())
                    {
                        storageLocations.Add(line);
                    }
                }
            }

            // Distinct drops exact, case-sensitive duplicates and keeps the first occurrence. The
            // order of lines in the file therefore decides which 50 locations survive the cap.
            return storageLocations.Distinct();
        }

        /// <see cref="IArchiveFileSearcher.FindArchiveFiles"/>
        public IEnumerable<ArchivePackage> FindArchiveFiles(SearchInformation searchInformation)
        {
            Guard.ArgumentIsNotNull(searchInformation, () => searchInformation);
            List<string> storageLocations = this.GetStorageLocations().ToList();
            List<ArchivePackage> archivePackages = new List<ArchivePackage>();

            if (storageLocations.Any())
            {
                // Trims the list in place before the loop, so only the first 50 entries are
                // searched, and flags searchInformation if any entries were cut.
                CheckMaximumStorageLocations(searchInformation, storageLocations);
                foreach (var storageLocation in storageLocations)
                {
                    // Each location has its own try, so a failing location or a badly named file
                    // is traced and the next location is still searched.
                    try
                    {
                        if (this.fileSystemAdapter.DirectoryExists(storageLocation))
                        {
                            IEnumerable<string> archives = this.FindArchives(storageLocation);
                            // The sort key is the part of the file name after the last underscore,
                            // parsed with CreationDatePattern. OrderByDescending is deferred, so a
                            // name that does not match throws only when ToList runs on the next
                            // line. The whole location is then skipped.
                            archives = archives.OrderByDescending(x =>
                                DateTime.ParseExact(Path.GetFileNameWithoutExtension(x).Split('_').Last(),
                                    CreationDatePattern, CultureInfo.InvariantCulture));
                            // Because the paths are sorted first, the 2600-path cap keeps the
                            // newest archives of this location.
                            archives = CheckMaximumArchivesFound(searchInformation, archives.ToList());
                            // Packages are appended location by location, so the overall order is
                            // by location first and newest first within each location.
                            archivePackages.AddRange(this.GetArchivePackagesFromPaths(archives));
                        }
                    }
                    catch (Exception ex)
                    {
                        this.tracer.Exception(ex, ex.Message);
                    }
                }
            }

            return archivePackages;
        }

        /// <see cref="IArchiveFileSearcher.GetArchivePackagesFromPaths"/>
        public IEnumerable<ArchivePackage> GetArchivePackagesFromPaths(IEnumerable<string> archivePaths)
        {
            var archivePathsList = archivePaths.ToList();
            Guard.ArgumentIsNotNull(archivePathsList, () => archivePathsList);

            List<ArchivePackage> archivePackages = new List<ArchivePackage>();
            if (archivePathsList.Any())
            {
                foreach (var archivePath in archivePathsList)
                {
                    try
                    {
                        // Paths whose file does not exist are skipped without a trace entry.
                        if (this.fileSystemAdapter.FileExists(archivePath))
                        {
                            ArchivePackage archivePackage = this.archivePackageManager.GetArchivePackage(archivePath);
                            // Contains uses ArchivePackage's own equality, so two paths that yield
                            // equal packages produce a single entry.
                            if (!archivePackages.Contains(archivePackage))
                            {
                                archivePackages.Add(archivePackage);
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // A failure for one path is traced, and the remaining paths are still
                        // processed.
                        this.tracer.Exception(ex, ex.Message);
                    }
                }
            }

            return archivePackages;
        }

        /// <summary>
        /// Defines the FindArchives
        /// </summary>
        /// <param name="locationsPath">The locationsPath<see cref="string"/></param>
        /// <returns>The archives<see cref="IEnumerable{string}"/></returns>
        private IEnumerable<string> FindArchives(string locationsPath)
        {
            List<string> archivesPaths = new List<string>();

            if (this.fileSystemAdapter.DirectoryExists(locationsPath))
            {
                // Each non-hidden top-level subfolder is searched in its own try, so an error in
                // one subtree is traced and the other subtrees still contribute.
                foreach (var directoryInfo in this.archiveFileAdapter.GetSubdirectories(locationsPath))
                {
                    try
                    {
                        archivesPaths.AddRange(this.FindArchivesRecursively(directoryInfo, new List<string>(), false));
                    }
                    catch (Exception ex)
                    {
                        this.tracer.Exception(ex, ex.Message);
                    }
                }

                // Files that sit directly in the location are added after all subfolder results.
                var localArchives = this.fileSystemAdapter.GetFiles(locationsPath, ArchiveMetadataFileExtension);
                archivesPaths.AddRange(localArchives);
            }

            return archivesPaths;
        }

        /// <summary>
        /// Defines the FindArchivesRecursively
        /// </summary>
        /// <param name="folderPath">The folderPath<see cref="DirectoryInfo"/></param>
        /// <param name="archivePaths">The archivePaths<see cref="IEnumerable{string}"/></param>
        /// <param name="folderNotContainsSubfolders"></param>
        /// <returns>The <see cref="IEnumerable{string}"/></returns>
        private IEnumerable<string> FindArchivesRecursively(DirectoryInfo folderPath, IEnumerable<string> archivePaths,
            bool folderNotContainsSubfolders)
        {
            // Walks the folders depth first: results from child folders come before the folder's
            // own files. Callers always pass a new empty list and false here.
            List<string> archivesPathsList = archivePaths.ToList();
            // This call is outside the try, so an error reading this folder's subfolders goes to
            // the caller's catch, one level up. Hidden folders are excluded at every depth.
            IEnumerable<DirectoryInfo> subdirectories = this.archiveFileAdapter.GetSubdirectories(folderPath.FullName);
            try
            {
                List<string> archivePathLocal = this.AddToArchivesPathsList(folderPath).ToList();
                // A folder with no subfolders returns only its own files; the accumulated list
                // would hold the same paths in that case.
                if (subdirectories.IsEmpty())
                {
                    folderNotContainsSubfolders = true;
                }

                foreach (var subDirectory in subdirectories)
                {
                    archivesPathsList.AddRange(this.FindArchivesRecursively(subDirectory, new List<string>(), false));
                }

                archivesPathsList.AddRange(archivePathLocal);

                if (folderNotContainsSubfolders)
                {
                    return archivePathLocal;
                }

            }
            catch (Exception ex)
            {
                // If a child folder fails, the paths gathered so far from earlier children are
                // returned, and this folder's own files are left out.
                this.tracer.Exception(ex, ex.Message);
            }

            return archivesPathsList;
        }

        /// <summary>
        /// Defines the AddToArchivesPathsList
        /// </summary>
        /// <param name="subDirectory">The subDirectory<see cref="FileSystemInfo"/></param>
        /// <returns>The archivesPaths<see cref="IEnumerable{string}"/></returns>
        private IEnumerable<string> AddToArchivesPathsList(FileSystemInfo subDirectory)
        {
            // Lists the files of the given folder that match the *.archive pattern, through the
            // file system adapter.
            var archivesPaths = this.fileSystemAdapter.GetFiles(subDirectory.FullName, ArchiveMetadataFileExtension);

            return archivesPaths;
        }

        /// <summary>
        /// Defines the CheckMaximumArchivesFound
        /// </summary>
        /// <param name="searchInformation">The searchInformation <see cref="SearchInformation"/></param>
        /// <param name="archivePaths">The archivePaths<see cref="IEnumerable{string}"/></param>
        /// <returns>The <see cref="List{string}"/></returns>
        private static List<string> CheckMaximumArchivesFound(SearchInformation searchInformation, List<string> archivePaths)
        {
            // Example: 3000 sorted paths keep indexes 0 to 2599, the newest 2600, and 400 are
            // removed. The list is changed in place and also returned.
            if (archivePaths.Count > MaximumArchivesAllowed)
            {
                // The flag is only ever set, never cleared, so it stays true once any location in
                // the search has exceeded the cap.
                searchInformation.MaximumArchivesReached = true;
                archivePaths.RemoveRange(MaximumArchivesAllowed, archivePaths.Count - MaximumArchivesAllowed);
            }

            return archivePaths;
        }

        /// <summary>
        /// Defines the CheckMaximumStorageLocations
        /// </summary>
        /// <param name="searchInformation">The searchInformation <see cref="SearchInformation"/>.</param>
        /// <param name="storageLocations">The archivePaths<see cref="IEnumerable{string}"/></param>
        private static void CheckMaximumStorageLocations(SearchInformation searchInformation,
            List<string> storageLocations)
        {
            // Example: 60 locations keep the first 50, and 10 are removed from the caller's list;
            // exactly 50 leaves both the list and the flag unchanged.
            if (storageLocations.Count > MaximumStorageLocations)
            {
                searchInformation.MaximumStorageLocationReached = true;
                storageLocations.RemoveRange(MaximumStorageLocations,
                    storageLocations.Count - MaximumStorageLocations);
            }
        }
    }
}
