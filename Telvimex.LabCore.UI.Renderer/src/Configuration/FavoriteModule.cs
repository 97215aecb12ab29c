/*
 * Unity module whose Configure registers the My Workplace navigation strategy, two favorite
 * suppliers and the personalization view model. Its attributes declare that it provides
 * IFavoriteSupplier and requires the user-specific and general settings suppliers for
 * UserFavoritesData.
 */
using Microsoft.Practices.Unity;
using Telvimex.LabCore.Modularity;
using Telvimex.LabCore.UI.Renderer.Favorites;
using Telvimex.LabCore.UI.Renderer.MyWorkplace;
using Telvimex.LabCore.UI.Renderer.MyWorkplace.ViewModels;

namespace Telvimex.LabCore.UI.Renderer.Configuration
{
    [ProvidedInterface(typeof(IFavoriteSupplier))]
    [RequiredInterface(typeof(IUserSpecificSettingsSupplier<UserFavoritesData>))]
    [RequiredInterface(typeof(ISettingsSupplier<UserFavoritesData>))]
    public class FavoriteModule : ConfigurableModuleBase<RendererSection>
    {
        /// <summary>
        /// FavoriteSupplier is registered under this name, while an unnamed IFavoriteSupplier
        /// resolves to UserFavoriteSupplier.
        /// </summary>
        public const string GlobalFavoriteSupplierName = "GlobalFavoriteSupplier";

        public FavoriteModule(IUnityContainer container)
            : base(container)
        {
        }

        public override void Configure()
        {
            // Falls back to MyWorkplaceNavigationStrategy.Link when the renderer section or its
            // MyWorkplace element is absent; otherwise the configured strategy is registered.
            if (Section == null || Section.MyWorkplace == null)
            {
                Container.RegisterInstance(MyWorkplaceNavigationStrategy.Link);
            }
            else
            {
                Container.RegisterInstance(Section.MyWorkplace.NavigationStrategy);
            }
            Container.RegisterType<IFavoriteSupplier, UserFavoriteSupplier>();
            Container.RegisterType<IFavoriteSupplier, FavoriteSupplier>(GlobalFavoriteSupplierName);
            Container.RegisterType<IMyWorkplacePersonalizationViewModel, MyWorkplacePersonalizationViewModel>();
        }
    }
}
