using System.Collections.Generic;
using Telvimex.LC120.Infrastructure.Interface;
using Telvimex.LC120.Infrastructure.Interface.Services;

namespace Telvimex.LC120.Infrastructure.Library.Services
{
    /// <summary>
    /// Keeps the controllers of the loaded modules in the order they registered (the order of
    /// ProfileCatalog.xml), for the parts that work through every module (e.g. the reports).
    /// </summary>
    public class ModuleInformationProvider : IModuleInformationProvider
    {
        private readonly List<IModuleController> modules = new List<IModuleController>();

        public void RegisterModule(IModuleController module)
        {
            if (module != null && !this.modules.Contains(module))
            {
                this.modules.Add(module);
            }
        }

        public IEnumerable<IModuleController> GetRegisteredModules()
        {
            return this.modules.AsReadOnly();
        }
    }
}
