using System;
using System.Configuration;
using System.IO;

namespace Telvimex.LabCore.Configuration.Sources
{
    /// <summary>
    /// Represents a source capable of loading all configuration files from a directory.
    /// </summary>
    public class DirectoryConfigurationSource
    :
        ContainerConfigurationSourceBase
    {
        #region Constant and Data Members

        /// <summary>
        /// All configuration files will be retrieved using this pattern.
        /// </summary>
        private const String DefaultFilePattern = "*.config";
        #endregion

        #region Construction and Initialization

        /// <summary>
        /// Initializes a new instance of the <see cref="DirectoryConfigurationSource"/> class with the default file pattern.
        /// </summary>
        public DirectoryConfigurationSource(string directory)
        :
        this(directory, DefaultFilePattern, SearchOption.TopDirectoryOnly)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DirectoryConfigurationSource"/> class.
        /// </summary>
        /// <param name="directory">Physical directory</param>
        /// <param name="filePattern">Specific file pattern to consume configuration files with.</param>
        /// <param name="searchOption">Specifies whether the search should include only the current directory or all subdirectories.</param>
        public DirectoryConfigurationSource(string directory, String filePattern, SearchOption searchOption)
        {
            Guard.ArgumentIsNotNullOrEmpty(directory, "directory");
            Guard.ArgumentIsNotNullOrEmpty(filePattern, "filePattern");

            // Files are listed once, here. Files created later are not picked up.
            // Directory.GetFiles does not guarantee an order, so when two files define the same
            // section, which one answers first is not fixed.
            String[] configurationFilenames = Directory.GetFiles(directory, filePattern, searchOption);

            foreach (String filename in configurationFilenames)
            {
                // Each file is only recorded here. It is opened on its first query, so a malformed
                // file fails at lookup time, not during construction.
                ConfigurationSources.Add(new FileConfigurationSource(filename));
            }
        }
        #endregion
    }
}
