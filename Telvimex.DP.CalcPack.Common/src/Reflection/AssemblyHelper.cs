namespace Telvimex.DP.CalcPack.Common.Reflection
{
    using System;
    using System.Reflection;

    /// <summary>
    /// Helpers around assembly names.
    /// </summary>
    public static class AssemblyHelper
    {
        /// <summary>
        /// Returns the version part of an assembly full name, or an empty string when it has none.
        /// </summary>
        public static string GetVersionFromAssembly(string assemblyFullName)
        {
            if (string.IsNullOrEmpty(assemblyFullName))
            {
                return string.Empty;
            }

            var version = new AssemblyName(assemblyFullName).Version;
            return version == null ? string.Empty : version.ToString();
        }
    }
}
