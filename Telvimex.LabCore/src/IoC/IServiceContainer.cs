namespace Telvimex.LabCore.IoC
{

    /// <summary>
    /// A container to register components with and resolve them from.
    /// </summary>
    public interface IServiceContainer : IServiceRegistry, IServiceLocator
    {
    }
}
