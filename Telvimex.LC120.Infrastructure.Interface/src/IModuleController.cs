namespace Telvimex.LC120.Infrastructure.Interface
{
    /// <summary>
    /// Marks the controller of a module, as handed to
    /// <see cref="Services.IModuleInformationProvider.RegisterModule"/> when the module loads.
    /// Callers pick the roles they need from the registered controllers (e.g. reportable modules).
    /// </summary>
    public interface IModuleController
    {
    }
}
