using System;
using Microsoft.Practices.Unity;
using Telvimex.LabCore.Dispatching;
using Telvimex.LabCore.Events.Unity;
using Telvimex.LabCore.Modularity;
using Telvimex.LabCore.Unity;

namespace Telvimex.LabCore.Events.Configuration
{
    /// <summary>
    /// Module defining the <see cref="IEventAggregator"/> for publishing and subscribing on event.
    /// </summary>
    [ProvidedInterface(typeof(IEventAggregator))]
    [ProvidedInterface(typeof(IDispatcher))]
    [ModuleName(ModuleName)]
    public class EventsModule
    :
        ConfigurableModuleBase<EventsSection>
    {
        #region Constant and Data Members

        /// <summary>
        /// Well known name of the module.
        /// </summary>
        internal const String ModuleName = "COMIT Events";
        #endregion

        #region Construction and Initialization
        
        /// <summary>
        /// Initializes a new instance of the <see cref="EventsModule"/> class.
        /// </summary>
        /// <param name="container">Unity container</param>
        public EventsModule(IUnityContainer container)
        : base(container)
        {
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Configures the <see cref="IEventAggregator"/>.
        /// </summary>
        public override void Configure()
        {
            // One aggregator is kept per container, so all subscribers and publishers resolved
            // from it share it.
            Container.RegisterType<IEventAggregator, EventAggregator>(LifetimeManagers.ContainerControlled);
            Container.EnsureExtension<EventCreation>();

            // A missing section, or a dispatcher element without a configured type, falls back to
            // ThreadDispatcher. The element itself exists even when it is not written in the file.
            if (Section != null && Section.Dispatcher.ConfiguredType != null)
            {
                Section.Dispatcher.Configure(Container);
            }
            else
            {
                ConfigureDefaultDispatcher(Container);
            }
        }

        /// <summary>
        /// Configures the default <see cref="ThreadDispatcher"/> as the default <see cref="IDispatcher"/>.
        /// </summary>
        /// <param name="container"><see cref="IUnityContainer"/> to use.</param>
        public static void ConfigureDefaultDispatcher(IUnityContainer container)
        {
            Guard.ArgumentIsNotNull(container, "container");

            // This is public and static so hosts that do not load the module can still register
            // the same default.
            container.RegisterType<IDispatcher, ThreadDispatcher>(LifetimeManagers.ContainerControlled);
        }
        #endregion
    }
}
