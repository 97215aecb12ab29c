/*
 * Configures the dispatcher component by registering its configured IDispatcher type in the Unity
 * container with LifetimeManagers.ContainerControlled.
 */
using Telvimex.LabCore.Configuration;
using Telvimex.LabCore.Dispatching;
using Telvimex.LabCore.Unity;

namespace Telvimex.LabCore.Events.Configuration
{
    /// <summary>
    /// <see cref="ComponentElement{TComponent}"/> configuring a <see cref="IDispatcher"/>.
    /// </summary>
    public class DispatcherElement
    :
        ComponentElement<IDispatcher>
    {
        public override void Configure(Microsoft.Practices.Unity.IUnityContainer container)
        {
            RegisterType(container, LifetimeManagers.ContainerControlled);
        }
    }
}
