// Stand-in for the module types of the Composite UI Application Block (ModuleInit, ModuleAttribute,
// ModuleDependencyAttribute, ModuleInfo, LoadedModuleInfo), written for this project.
using System;
using System.Collections.Generic;
using System.Reflection;
using Microsoft.Practices.CompositeUI.Services;

namespace Microsoft.Practices.CompositeUI
{
    /// <summary>
    /// The start class of a module assembly: built in the root work item when the module loads;
    /// AddServices runs for all modules first, then Load.
    /// </summary>
    public abstract class ModuleInit
    {
        public virtual void AddServices()
        {
        }

        public virtual void Load()
        {
        }
    }

    /// <summary>Gives a module assembly its name (the assembly name when absent).</summary>
    [AttributeUsage(AttributeTargets.Assembly)]
    public sealed class ModuleAttribute : Attribute
    {
        public ModuleAttribute(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }
    }

    /// <summary>Names a module that must be loaded before this one.</summary>
    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public sealed class ModuleDependencyAttribute : Attribute
    {
        public ModuleDependencyAttribute(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }
    }

    /// <summary>A module listed in the catalog: its assembly file.</summary>
    public class ModuleInfo : IModuleInfo
    {
        public ModuleInfo(string assemblyFile)
        {
            if (String.IsNullOrEmpty(assemblyFile))
            {
                throw new ArgumentException("The assembly file must be given.", "assemblyFile");
            }
            AssemblyFile = assemblyFile;
        }

        public string AssemblyFile { get; private set; }
    }

    /// <summary>A module that has been loaded.</summary>
    public class LoadedModuleInfo
    {
        public LoadedModuleInfo(Assembly assembly, string name, IList<string> dependencies)
        {
            Assembly = assembly;
            Name = name;
            Dependencies = dependencies;
        }

        public Assembly Assembly { get; private set; }

        public string Name { get; private set; }

        public IList<string> Dependencies { get; private set; }
    }

    /// <summary>A module could not be loaded.</summary>
    [Serializable]
    public class ModuleLoadException : Exception
    {
        public ModuleLoadException(string message)
            : base(message)
        {
        }

        public ModuleLoadException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
