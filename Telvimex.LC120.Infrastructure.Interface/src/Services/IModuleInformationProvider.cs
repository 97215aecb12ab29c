/*
 * Keeps the module controllers registered with it and returns them on request.
 */
using System.Collections.Generic;

namespace Telvimex.LC120.Infrastructure.Interface.Services
{
    public interface IModuleInformationProvider
    {
        void RegisterModule(IModuleController module);
        IEnumerable<IModuleController> GetRegisteredModules();
    }
}
