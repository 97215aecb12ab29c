// Stand-in for the module services of the Composite UI Application Block
// (Microsoft.Practices.CompositeUI.Services), written for this project: the catalog enumerator that
// reads ProfileCatalog.xml and the loader that loads module assemblies and starts their ModuleInit
// classes in dependency order.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Microsoft.Practices.CompositeUI.Utility;

namespace Microsoft.Practices.CompositeUI.Services
{
    public interface IModuleInfo
    {
        string AssemblyFile { get; }
    }

    public interface IModuleEnumerator
    {
        IModuleInfo[] EnumerateModules();
    }

    public interface IModuleLoaderService
    {
        /// <summary>Raised for each module after its ModuleInit classes have loaded.</summary>
        event EventHandler<DataEventArgs<LoadedModuleInfo>> ModuleLoaded;

        void Load(WorkItem workItem, params IModuleInfo[] modules);

        void Load(WorkItem workItem, params Assembly[] assemblies);
    }

    public interface IAuthenticationService
    {
        void Authenticate();
    }

    /// <summary>
    /// Lists the modules of a catalog file: every ModuleInfo element (any namespace, any depth,
    /// e.g. SolutionProfile/Modules/ModuleInfo) with its AssemblyFile attribute, in file order.
    /// A missing file lists no modules.
    /// </summary>
    public class FileCatalogModuleEnumerator : IModuleEnumerator
    {
        public FileCatalogModuleEnumerator()
        {
            CatalogFilePath = "ProfileCatalog.xml";
        }

        /// <summary>The catalog file; a relative path is taken from the application folder.</summary>
        public string CatalogFilePath { get; set; }

        public IModuleInfo[] EnumerateModules()
        {
            string path = Path.IsPathRooted(CatalogFilePath)
                ? CatalogFilePath
                : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, CatalogFilePath);
            if (!File.Exists(path))
            {
                return new IModuleInfo[0];
            }
            XDocument catalog = XDocument.Load(path);
            List<IModuleInfo> modules = new List<IModuleInfo>();
            foreach (XElement element in catalog.Descendants().Where(e => e.Name.LocalName == "ModuleInfo"))
            {
                XAttribute assemblyFile = element.Attribute("AssemblyFile");
                if (assemblyFile == null)
                {
                    throw new ModuleLoadException("A ModuleInfo entry of " + path + " has no AssemblyFile.");
                }
                modules.Add(new ModuleInfo(assemblyFile.Value));
            }
            return modules.ToArray();
        }
    }

    /// <summary>
    /// Loads module assemblies (relative to the application folder), orders them so that each
    /// comes after the modules its ModuleDependency attributes name (catalog order otherwise),
    /// builds their ModuleInit classes in the work item, calls AddServices on all of them and
    /// then Load, raising ModuleLoaded per module.
    /// </summary>
    public class ModuleLoaderService : IModuleLoaderService
    {
        private readonly List<LoadedModuleInfo> loadedModules = new List<LoadedModuleInfo>();

        public event EventHandler<DataEventArgs<LoadedModuleInfo>> ModuleLoaded;

        public void Load(WorkItem workItem, params IModuleInfo[] modules)
        {
            if (modules == null)
            {
                throw new ArgumentNullException("modules");
            }
            Load(workItem, modules.Select(LoadAssembly).ToArray());
        }

        public void Load(WorkItem workItem, params Assembly[] assemblies)
        {
            if (workItem == null)
            {
                throw new ArgumentNullException("workItem");
            }
            List<LoadedModuleInfo> pending = assemblies
                .Where(a => !loadedModules.Any(m => m.Assembly == a))
                .Distinct()
                .Select(Describe)
                .ToList();
            List<LoadedModuleInfo> ordered = Order(pending);

            List<KeyValuePair<LoadedModuleInfo, ModuleInit[]>> started = new List<KeyValuePair<LoadedModuleInfo, ModuleInit[]>>();
            foreach (LoadedModuleInfo module in ordered)
            {
                ModuleInit[] inits = module.Assembly.GetTypes()
                    .Where(t => typeof(ModuleInit).IsAssignableFrom(t) && t.IsClass && !t.IsAbstract)
                    .Select(t => (ModuleInit)workItem.Items.AddNew(t))
                    .ToArray();
                foreach (ModuleInit init in inits)
                {
                    init.AddServices();
                }
                started.Add(new KeyValuePair<LoadedModuleInfo, ModuleInit[]>(module, inits));
            }
            foreach (KeyValuePair<LoadedModuleInfo, ModuleInit[]> module in started)
            {
                foreach (ModuleInit init in module.Value)
                {
                    init.Load();
                }
                loadedModules.Add(module.Key);
                if (ModuleLoaded != null)
                {
                    ModuleLoaded(this, new DataEventArgs<LoadedModuleInfo>(module.Key));
                }
            }
        }

        private static Assembly LoadAssembly(IModuleInfo module)
        {
            string path = Path.IsPathRooted(module.AssemblyFile)
                ? module.AssemblyFile
                : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, module.AssemblyFile);
            try
            {
                return Assembly.LoadFrom(path);
            }
            catch (Exception ex)
            {
                throw new ModuleLoadException("The module assembly " + module.AssemblyFile + " could not be loaded: " + ex.Message, ex);
            }
        }

        private static LoadedModuleInfo Describe(Assembly assembly)
        {
            ModuleAttribute attribute = assembly.GetCustomAttributes(typeof(ModuleAttribute), false).OfType<ModuleAttribute>().FirstOrDefault();
            string name = attribute != null && !String.IsNullOrEmpty(attribute.Name) ? attribute.Name : assembly.GetName().Name;
            List<string> dependencies = assembly.GetCustomAttributes(typeof(ModuleDependencyAttribute), false)
                .OfType<ModuleDependencyAttribute>().Select(d => d.Name).ToList();
            return new LoadedModuleInfo(assembly, name, dependencies);
        }

        private List<LoadedModuleInfo> Order(List<LoadedModuleInfo> pending)
        {
            List<LoadedModuleInfo> ordered = new List<LoadedModuleInfo>();
            HashSet<string> visiting = new HashSet<string>();
            foreach (LoadedModuleInfo module in pending)
            {
                Visit(module, pending, ordered, visiting);
            }
            return ordered;
        }

        private void Visit(LoadedModuleInfo module, List<LoadedModuleInfo> pending, List<LoadedModuleInfo> ordered, HashSet<string> visiting)
        {
            if (ordered.Contains(module))
            {
                return;
            }
            if (!visiting.Add(module.Name))
            {
                throw new ModuleLoadException("The modules depend on each other in a cycle through " + module.Name + ".");
            }
            foreach (string dependency in module.Dependencies)
            {
                LoadedModuleInfo required = pending.FirstOrDefault(m => m.Name == dependency);
                if (required != null)
                {
                    Visit(required, pending, ordered, visiting);
                }
                else if (!loadedModules.Any(m => m.Name == dependency))
                {
                    throw new ModuleLoadException("The module " + module.Name + " needs the module " + dependency + ", which is not listed.");
                }
            }
            visiting.Remove(module.Name);
            ordered.Add(module);
        }
    }
}
