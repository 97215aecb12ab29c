namespace Telvimex.DP.CalcPack.Common.IO
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Reflection;
    using System.Text;

    using Telvimex.DP.CalcPack.Common.OS;

    /// <summary>
    /// Loads assemblies and turns each of their types that the subclass accepts into a library
    /// object, paired with the full name of the assembly it came from.
    /// </summary>
    public abstract class LibraryLoader<T> where T : class
    {
        protected LibraryLoader()
        {
            this.AssembliesLoadState = new StringBuilder();
        }

        /// <summary>
        /// Problems met during the last load that did not stop it (types or assemblies skipped).
        /// </summary>
        public StringBuilder AssembliesLoadState { get; private set; }

        /// <summary>
        /// Loads the assembly file and returns one entry per type that LoadFromType accepts.
        /// </summary>
        public IEnumerable<KeyValuePair<T, string>> LoadFromFileSystem(string file)
        {
            this.AssembliesLoadState.Length = 0;
            return this.LoadFromAssembly(Assembly.LoadFrom(file));
        }

        /// <summary>
        /// Loads the libraries found in the global assembly cache; assemblies that cannot be loaded
        /// are noted in AssembliesLoadState and skipped.
        /// </summary>
        public IEnumerable<KeyValuePair<T, string>> LoadFromGac()
        {
            this.AssembliesLoadState.Length = 0;
            var result = new List<KeyValuePair<T, string>>();
            foreach (var file in GlobalAssemblyCache.GetLibraryFiles())
            {
                try
                {
                    result.AddRange(this.LoadFromAssembly(Assembly.LoadFrom(file)));
                }
                catch (Exception ex)
                {
                    this.AssembliesLoadState.AppendLine(file + ": " + ex.Message);
                }
            }

            return result;
        }

        /// <summary>
        /// Returns the library object for the type, or null when the type is not one.
        /// </summary>
        protected abstract T LoadFromType(Type assemblyType);

        private IEnumerable<KeyValuePair<T, string>> LoadFromAssembly(Assembly assembly)
        {
            Type[] types;
            try
            {
                types = assembly.GetTypes();
            }
            catch (ReflectionTypeLoadException ex)
            {
                this.AssembliesLoadState.AppendLine(assembly.FullName + ": " + string.Join("; ", ex.LoaderExceptions.Select(e => e.Message)));
                types = ex.Types.Where(t => t != null).ToArray();
            }

            var result = new List<KeyValuePair<T, string>>();
            foreach (var type in types.Where(t => t.IsClass && !t.IsAbstract && t.IsPublic))
            {
                var library = this.LoadFromType(type);
                if (library != null)
                {
                    result.Add(new KeyValuePair<T, string>(library, assembly.FullName));
                }
            }

            return result;
        }
    }
}
