/*
 * Base for modules built around a Unity container. It stores the non-null container for
 * subclasses, requires Configure, and offers PostConfigure as an optional hook that does nothing
 * by default.
 */
namespace Telvimex.LabCore.Modularity
{
    using Microsoft.Practices.Unity;

    public abstract class ModuleBase : IModule
    {
        protected ModuleBase(IUnityContainer container)
        {
            Guard.ArgumentIsNotNull(container, "container");

            this.Container = container;
        }

        protected IUnityContainer Container { get; private set; }

        // IModule implementation
        public abstract void Configure();

        public virtual void PostConfigure()
        {
        }
    }
}
