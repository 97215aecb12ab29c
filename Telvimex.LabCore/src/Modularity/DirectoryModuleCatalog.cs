using System.IO;

namespace Telvimex.LabCore.Modularity {
    using Collection = System.Collections.ObjectModel.Collection<ModuleCatalogItem>;

    /// <summary>
    /// A <see cref="DirectoryModuleCatalog"/>.
    /// </summary>
    public class DirectoryModuleCatalog : ContainerModuleCatalogBase {
        /// <summary>
        /// Only files ending in dll are scanned; executables holding modules are ignored.
        /// </summary>
        private const string AssemblyFilePattern = "*.dll";

        /// <summary>
        /// Initializes a new instance of <see cref="DirectoryModuleCatalog"/> class.
        /// </summary>
        /// <param name="directory">
        /// The path with assembly files.
        /// </param>
        public DirectoryModuleCatalog(string directory) : this(directory, SearchOption.TopDirectoryOnly) {}

        /// <summary>
        /// Initializes a new instance of <see cref="DirectoryModuleCatalog"/> class.
        /// </summary>
        /// <param name="directory">
        /// The path with assembly files.
        /// </param>
        /// <param name="searchOption">
        /// One of the enumeration values that specifies whether the search operation should include all subdirectories or only the current directory.
        /// </param>
        public DirectoryModuleCatalog(string directory, SearchOption searchOption) : base() {
            // Directory.GetFiles throws if the path does not exist; no existence check is made
            // first.
            Guard.ArgumentIsNotNullOrEmpty(directory, "directory");

            // Files are listed once, at construction, so assemblies added to the folder later are
            // never seen.
            var assemblyFiles = Directory.GetFiles(directory, AssemblyFilePattern, searchOption);
            foreach (var assemblyFile in assemblyFiles) {
                // One child catalog per file; any file that fails to load as an assembly aborts
                // the whole catalog.
                Catalogs.Add(new AssemblyModuleCatalog(assemblyFile));
            }
        }
    }
}
