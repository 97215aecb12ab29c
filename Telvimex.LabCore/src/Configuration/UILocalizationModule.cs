/*
 * Module that registers DisplayInfoRepository for IDisplayInfoRepository with the
 * ContainerControlled lifetime. It reads UILocalizationSection through its base but does not
 * require it, because the one-argument base constructor passes false.
 */
namespace Telvimex.LabCore.Configuration
{
    using Microsoft.Practices.Unity;
    using Telvimex.LabCore.Localization;
    using Telvimex.LabCore.Modularity;
    using Telvimex.LabCore.Unity;

    [ProvidedInterface(typeof(IDisplayInfoRepository))]
    public class UILocalizationModule : ConfigurableModuleBase<UILocalizationSection>
    {
        public UILocalizationModule(IUnityContainer container)
            : base(container)
        {}

        public override void Configure()
        {
            Container
                .RegisterType<IDisplayInfoRepository, DisplayInfoRepository>(LifetimeManagers.ContainerControlled);
        }
    }
}
