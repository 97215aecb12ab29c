/*
 * Loads an assembly from a file path, reads one of its embedded resources and returns a rewound
 * in-memory copy of it. Load, resource and copy failures of the caught kinds are rethrown as
 * InvalidOperationException carrying the original as inner exception, so callers can handle one
 * exception type. Argument checks come first and raise ArgumentException instead.
 */
namespace Telvimex.LC120.Core
{
    using System;
    using System.Globalization;
    using System.IO;
    using System.Reflection;

    /// <summary>
    /// Provides helper methods dealing with file operations and file system objects.
    /// </summary>
    public static class FileHelpers
    {
        /// <summary>
        /// Copies the resource from assembly.
        /// </summary>
        /// <param name="assemblyName">Name of the assembly.</param>
        /// <param name="resourcePath">Embedded resource path.</param>
        /// <exception cref="System.ArgumentException">
        /// <paramref name="assemblyName"/> is null or empty or <paramref name="resourcePath"/> is null or empty.
        /// </exception>
        /// <returns>The memory stream containing requested resource.</returns>
        public static Stream CopyResourceFromAssembly(string assemblyName, string resourcePath)
        {
            // Both arguments are checked before any assembly is touched, so an empty name or
            // resource path never reaches the loader.
            if (string.IsNullOrEmpty(assemblyName))
            {
                throw new ArgumentException("Assembly name cannot be null or empty.", assemblyName);
            }

            if (string.IsNullOrEmpty(resourcePath))
            {
                throw new ArgumentException("Resource path cannot be null or empty.", resourcePath);
            }

            Assembly assembly = null;

            try
            {
                // GetAssemblyName reads the identity from an assembly file, so assemblyName must
                // be a file path such as a path to a .dll rather than a display name;
                // Assembly.Load then loads the assembly by that identity.
                assembly = Assembly.Load(AssemblyName.GetAssemblyName(assemblyName));
            }
            catch (FileNotFoundException e)
            {
                throw new InvalidOperationException(string.Format(CultureInfo.CurrentCulture, "Assembly '{0}' cannot be found.", new object[] { assemblyName }), e);
            }
            catch (FileLoadException e)
            {
                throw new InvalidOperationException(string.Format(CultureInfo.CurrentCulture, "Assembly '{0}' cannot be loaded.", new object[] { assemblyName }), e);
            }
            catch (BadImageFormatException e)
            {
                throw new InvalidOperationException(string.Format(CultureInfo.CurrentCulture, "Assembly '{0}' is not valid.", new object[] { assemblyName }), e);
            }
            catch (ArgumentException e)
            {
                throw new InvalidOperationException(string.Format(CultureInfo.CurrentCulture, "Assembly '{0}' is not valid.", new object[] { assemblyName }), e);
            }
            catch (System.Security.SecurityException e)
            {
                throw new InvalidOperationException(string.Format(CultureInfo.CurrentCulture, "Unable to access assembly '{0}'.", new object[] { assemblyName }), e);
            }

            Stream resourceStream = null;

            try
            {
                // GetManifestResourceStream returns null rather than throwing when no resource has
                // this exact name, which is why the null check below is needed in addition to
                // these catch clauses.
                resourceStream = assembly.GetManifestResourceStream(resourcePath);
            }
            catch (FileNotFoundException e)
            {
                throw new InvalidOperationException(string.Format(CultureInfo.CurrentCulture, "Resource '{0}' cannot be found.", new object[] { resourcePath }), e);
            }
            catch (FileLoadException e)
            {
                throw new InvalidOperationException(string.Format(CultureInfo.CurrentCulture, "Resource '{0}' cannot be loaded.", new object[] { resourcePath }), e);
            }
            catch (BadImageFormatException e)
            {
                throw new InvalidOperationException(string.Format(CultureInfo.CurrentCulture, "Resource '{0}' is not valid.", new object[] { resourcePath }), e);
            }

            if (resourceStream == null)
            {
                throw new InvalidOperationException(string.Format(CultureInfo.CurrentCulture, "Resource '{0}' cannot be found.", new object[] { resourcePath }));
            }

            // The resource is copied into memory so the returned stream stays readable after the
            // manifest stream is disposed by the using block below; the caller owns the copy and
            // is responsible for disposing it.
            MemoryStream schemaCopyStream = new MemoryStream();

            using (resourceStream)
            {
                try
                {
                    resourceStream.CopyTo(schemaCopyStream);
                    // CopyTo leaves the position at the end of the copy, so without rewinding, a
                    // reader of the returned stream would see no data.
                    schemaCopyStream.Seek(0, SeekOrigin.Begin);
                }
                catch (NotSupportedException e)
                {
                    // Copy failures are wrapped the same way as load failures, keeping the single
                    // exception type for callers.
                    throw new InvalidOperationException(string.Format(CultureInfo.CurrentCulture, "Resource '{0}' cannot be loaded.", new object[] { resourcePath }), e);
                }
                catch (IOException e)
                {
                    throw new InvalidOperationException(string.Format(CultureInfo.CurrentCulture, "Resource '{0}' cannot be loaded.", new object[] { resourcePath }), e);
                }
            }

            return schemaCopyStream;
        }
    }
}
