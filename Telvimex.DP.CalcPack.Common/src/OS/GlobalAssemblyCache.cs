namespace Telvimex.DP.CalcPack.Common.OS
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;

    /// <summary>
    /// Finds the CalcPack library files installed in the global assembly cache of the running
    /// framework (the Windows GAC folders, or Mono's gac folder).
    /// </summary>
    public static class GlobalAssemblyCache
    {
        private const string LibraryPrefix = "Telvimex.DP.CalcPack.";

        public static IEnumerable<string> GetLibraryFiles()
        {
            return GetCacheFolders()
                .Where(Directory.Exists)
                .SelectMany(folder => Directory.GetDirectories(folder, LibraryPrefix + "*"))
                .SelectMany(folder => Directory.GetFiles(folder, "*.dll", SearchOption.AllDirectories))
                .ToList();
        }

        private static IEnumerable<string> GetCacheFolders()
        {
            var windows = Environment.GetEnvironmentVariable("windir");
            if (!string.IsNullOrEmpty(windows))
            {
                yield return Path.Combine(Path.Combine(windows, "Microsoft.NET"), Path.Combine("assembly", "GAC_MSIL"));
                yield return Path.Combine(Path.Combine(windows, "assembly"), "GAC_MSIL");
            }

            // Mono keeps its cache beside the framework folder, e.g. /usr/lib/mono/4.5 and
            // /usr/lib/mono/gac.
            var frameworkFolder = Path.GetDirectoryName(typeof(object).Assembly.Location);
            if (!string.IsNullOrEmpty(frameworkFolder))
            {
                var parent = Directory.GetParent(frameworkFolder);
                if (parent != null)
                {
                    yield return Path.Combine(parent.FullName, "gac");
                }
            }
        }
    }
}
