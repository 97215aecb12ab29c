namespace Telvimex.LabCore.ArchiveViewer.DataProcessor.Configuration
{
    using Contracts.DataProcessor;
    using EntityProvider;
    using Microsoft.Practices.Unity;
    using Reporting;

    /// <summary>
    /// Class representing data processor registry.
    /// </summary>
    public class DataProcessorRegistry : IDataProcessorRegistry
    {
        /// <summary>
        /// Registrations made through this container are visible to every later resolve of it.
        /// </summary>
        private IUnityContainer container;

        /// <summary>
        /// Initializes a new instance of the <see cref="DataProcessorRegistry"/> class.
        /// </summary>
        /// <param name="container"> The container containing currently registered components. </param>
        public DataProcessorRegistry(IUnityContainer container)
        {
            this.container = container;
        }

        /// <summary>
        /// Returns the instance of the data processor class registered with the provided name.
        /// </summary>
        /// <param name="name"> Name providing specific data processor.</param>
        /// <returns> <see cref="IArchiveDataProcessor"/>data processor instance.</returns>
        public IArchiveDataProcessor GetDataProcessor(string name)
        {
            // Resolution fails if no processor was registered under this name.
            return container.Resolve<IArchiveDataProcessor>(name);
        }

        /// <summary>
        /// Registers the data processor with provided name and implementation in the currently
        /// used unity container.
        /// </summary>
        /// <param name="dataProcessorCharacteristics">Representation of data processor content.</param>
        /// <typeparam name="T">Type of the entities handled by the data processor.</typeparam>
        public void RegisterDataProcessor<T>(DataProcessorCharacteristics dataProcessorCharacteristics)
        {
            Guard.ArgumentIsNotNull(dataProcessorCharacteristics, () => dataProcessorCharacteristics);
            // The characteristics object is passed as a fixed value, while the other constructor
            // arguments are resolved from the container when the processor is created. Registering
            // the same name again replaces the earlier mapping.
            container.RegisterType<IArchiveDataProcessor, ArchiveDataProcessor<T>>(dataProcessorCharacteristics.Name, new InjectionConstructor(dataProcessorCharacteristics, new ResolvedParameter<IOverviewInfoCreator>(), new ResolvedParameter<IArchiveEntityProvider<T>>(), new ResolvedParameter<IArchiveViewerSettingsProvider>()));
        }
    }
}
