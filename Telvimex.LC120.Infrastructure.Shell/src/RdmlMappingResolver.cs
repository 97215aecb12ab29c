using System.Collections.ObjectModel;
using Telvimex.LC120.Infrastructure.Interface.DomainModel;
using Telvimex.LC120.Infrastructure.Interface.Services;

namespace Telvimex.LC120.Infrastructure.Shell
{
    /// <summary>
    /// Lets the user choose which of the program's dyes a dye of an imported file stands for.
    /// </summary>
    internal class RdmlMappingResolver : IRdmlMappingResolver
    {
        private readonly ILC120ShellForm view;

        public RdmlMappingResolver(ILC120ShellForm view)
        {
            this.view = view;
        }

        public DimCategory ResolveDyeId(string storedDyeId, ReadOnlyCollection<DimCategory> availableDyes)
        {
            return this.view.AskUserAboutDyeMapping(storedDyeId, availableDyes);
        }
    }
}
