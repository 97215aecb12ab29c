/*
 * Fills the Unity container with the shell's services, view-model peers, implicit views and
 * internal models when the module's Configure is called. Configure runs RegisterShellTypes, which
 * calls one registration method per area in a fixed sequence; all of them except the
 * screen-capture step are virtual, so a derived module can replace a single area. Most steps only
 * record type mappings, many of them with a lifetime manager from ShellLifetimeManager.Create(),
 * and several interfaces are mapped onto one concrete registration so that they share that
 * registration's lifetime. Two steps resolve registries straight away and fill them with
 * view-model mappings. The virtual keyboard, the keyboard input system, the tool bar and the
 * application tab interfaces use factories that run only when those types are resolved. Internal
 * models are registered under the name "Telvimex.LabCore.UI.Renderer.Internal", so callers must
 * resolve them with that same name.
 */
using Microsoft.Practices.Unity;
using Telvimex.LabCore.Modularity;
using Telvimex.LabCore.Unity;
using Telvimex.LabCore.UI.Configuration;
using Telvimex.LabCore.UI.Controls.CalloutService;
using Telvimex.LabCore.UI.Controls.Controls.VirtualKeyboard;
using Telvimex.LabCore.UI.Controls.Interfaces;
using Telvimex.LabCore.UI.Controls.Navigation;
using Telvimex.LabCore.UI.Controls.Views;
using Telvimex.LabCore.UI.Modeling;
using Telvimex.LabCore.UI.Renderer.AboutCallout;
using Telvimex.LabCore.UI.Renderer.AccessMode;
using Telvimex.LabCore.UI.Renderer.Branding;
using Telvimex.LabCore.UI.Renderer.ContentArea;
using Telvimex.LabCore.UI.Renderer.ContentTargetArea;
using Telvimex.LabCore.UI.Renderer.Favorites;
using Telvimex.LabCore.UI.Renderer.MyWorkplace.ViewModels;
using Telvimex.LabCore.UI.Renderer.NavigationFrame.Internal;
using Telvimex.LabCore.UI.Renderer.NavigationMenu;
using Telvimex.LabCore.UI.Renderer.Notifications;
using Telvimex.LabCore.UI.Renderer.PanelConduction;
using Telvimex.LabCore.UI.Renderer.PositiveFeedbackIndicator;
using Telvimex.LabCore.UI.Renderer.Portlets;
using Telvimex.LabCore.UI.Renderer.ToolBarArea;
using Telvimex.LabCore.UI.Renderer.Transaction;
using Telvimex.LabCore.UI.Renderer.UserAssistance;
using Telvimex.LabCore.UI.Renderer.Validators;
using Telvimex.LabCore.UI.Renderer.ViewModelPeers;
using Telvimex.LabCore.UI.Renderer.VirtualKeyboard;
using Telvimex.LabCore.UI.Renderer.WorkArea;
using Telvimex.LabCore.UI.Services.VirtualKeyboard;
using Telvimex.LabCore.UI.Shell;
using Telvimex.LabCore.UI.ToolBarArea;
using Telvimex.LabCore.UI.ViewModelInteraction;

#pragma warning disable 618
namespace Telvimex.LabCore.UI.Renderer.Configuration
{
    ///<summary>
    /// Configures the LabCore UI core with the core types that are needed to have the core running.
    ///</summary>
    [ProvidedInterface(typeof(IPanelManagementFactory))]
    [ProvidedInterface(typeof(IInformationPanelService))]
    [ProvidedInterface(typeof(IControlNavigationService))]
    [ProvidedInterface(typeof(ICalloutRegistration))]
    [ProvidedInterface(typeof(IUserFavoritesViewModel))]
    [ProvidedInterface(typeof(IFavoriteViewModelFactory))]
    [ProvidedInterface(typeof(IFavoriteNavigationRequestFactory))]
    [ProvidedInterface(typeof(IFavoriteLocalizationService))]
    [ProvidedInterface(typeof(ISupportedKeyboardLayouts))]
    [RequiredInterface(typeof(IInteractionModeInfo))]
    [ProvidedInterface(typeof(IEditingService))]
    [ProvidedInterface(typeof(IShellTransactionService))]
    [ProvidedInterface(typeof(IPendingActionService))]
    [ProvidedInterface(typeof(IShellService))]
    [ProvidedInterface(typeof(INavigationMenuContent))]
    [ProvidedInterface(typeof(INavigationContext))]
    [ProvidedInterface(typeof(IPanelContext))]
    [ProvidedInterface(typeof(IEditContext))]
    [ProvidedInterface(typeof(IEditAwareContext))]
    [ProvidedInterface(typeof(IFilterContext))]
    [ProvidedInterface(typeof(ISensitiveInformationMaskingService))]
    [RequiredInterface(typeof(IImplicitViewRegistry))]
    [ProvidedInterface(typeof(IVirtualKeyboard))]
    [ProvidedInterface(typeof(IContextVisual))]
    [ProvidedInterface(typeof(IMainViewInformationProvider))]
    [RequiredInterface(typeof(IViewModelBehaviorPeerTypeMappingRegistry))]
    [ProvidedInterface(typeof(IScreenCaptureService))]
    [ProvidedInterface(typeof(IForwardingNavigationTarget))]
    [RequiredInterface(typeof(IResourceDictionaryLoader))]
    public class ShellModule : ModuleBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ShellModule"/> class.
        /// </summary>
        /// <param name="container">The DI container.</param>
        public ShellModule(IUnityContainer container)
            : base(container)
        {
        }

        /// <summary>
        /// Called when the module is loaded to configure itself.
        /// </summary>
        public override void Configure()
        {
            // All registration work goes through the virtual RegisterShellTypes, so a derived
            // module can change the whole sequence by overriding that one method.
            RegisterShellTypes();
        }

        /// <summary>
        /// Registers the Shell types the need to be used.
        /// </summary>
        protected virtual void RegisterShellTypes()
        {
            // Most of these steps only record mappings, and Unity looks those up at resolve time,
            // so their order does not matter. RegisterBehaviorPeers and RegisterImplicitViews
            // resolve registries at once, so those two registries must already be resolvable when
            // this method runs.
            RegisterCalloutTypes();
            RegisterNavigationSupportTypes();
            RegisterUserAssistanceSupportTypes();
            RegisterFavoritesTypes();
            RegisterShellServices();
            RegisterVirtualKeyboardTypes();
            RegisterNavigationMenuTypes();
            RegisterChildResourceBindingHelper();
            RegisterServicePeers();
            RegisterBehaviorPeers();
            RegisterImplicitViews();
            RegisterScreenCaptureTypes();
            RegisterInternalPositiveFeedbackTypes();
            RegisterInternalShellAccessTypes();
            RegisterInternalToolBarTypes();
            RegisterInternalApplicationTabModels();
            RegisterInternalNavigationMenuModels();
        }

        /// <summary>
        /// Registers the implicit views.
        /// </summary>
        protected virtual void RegisterImplicitViews()
        {
            // IImplicitViewRegistry is listed as a RequiredInterface on the class and is not
            // registered in this module, so this Resolve depends on a registration made elsewhere
            // before Configure.
            var registry = Container.Resolve<IImplicitViewRegistry>();
            registry.Register<BrandingToolBarItemHeaderViewModel, BrandingToolBarItemHeaderView>();
            registry.Register<AboutPortletHeaderViewModel, AboutPortletHeaderView>();
            registry.Register<AboutPortletCalloutViewModel, AboutPortletCalloutView>();
            registry.Register<ToggleVirtualKeyboardViewModel, ToggleVirtualKeyboardView>();
            // Two different view-model types, the filter view model and the single-column view
            // model, are both paired with the same TelvimexFilterConfigureColumnView.
            registry.Register<UI.Controls.ViewModels.TelvimexFilterConfigureColumnsViewModel, TelvimexFilterConfigureColumnView>();
            registry.Register<UI.Controls.ViewModels.TelvimexConfigureColumnViewModel, TelvimexFilterConfigureColumnView>();
        }

        /// <summary>
        /// Registers the service peer classes.
        /// </summary>
        protected virtual void RegisterServicePeers()
        {
            // None of these mappings has a lifetime manager, so by Unity's default each resolve of
            // a context interface builds a new peer object.
            Container.RegisterType<INavigationContext, NavigationViewModelPeer>();
            Container.RegisterType<IPanelContext, PanelEnvironmentViewModelPeer>();
            Container.RegisterType<IEditContext, EditViewModelPeer>();
            Container.RegisterType<IEditAwareContext, EditAwareViewModelPeer>();
            Container.RegisterType<IFilterContext, FilterViewModelPeer>();
        }

        /// <summary>
        /// Registers the behavior peer classes.
        /// </summary>
        protected virtual void RegisterBehaviorPeers()
        {
            // The registry is resolved now, not later, and filled straight away; it pairs
            // view-model interfaces with the peer types that attach behavior to them.
            var viewModelToBehaviorPeerMappings = Container.Resolve<IViewModelBehaviorPeerTypeMappingRegistry>();
            // EditViewModelPeer is also mapped as the service peer for IEditContext in
            // RegisterServicePeers, so one peer type serves both roles.
            viewModelToBehaviorPeerMappings.Register<IEditableViewModel, EditViewModelPeer>();
            // All six navigation listener interfaces, from here through
            // ISurroundingChangedListener, map to the single NavigationListenerViewModelPeer type,
            // so one peer type handles every listener kind.
            viewModelToBehaviorPeerMappings.Register<INavigatedFromListener, NavigationListenerViewModelPeer>();
            viewModelToBehaviorPeerMappings.Register<INavigatedToListener, NavigationListenerViewModelPeer>();
            viewModelToBehaviorPeerMappings.Register<INavigatingToListener, NavigationListenerViewModelPeer>();
            viewModelToBehaviorPeerMappings.Register<INavigatingFromListener, NavigationListenerViewModelPeer>();
            viewModelToBehaviorPeerMappings.Register<INavigatingFromActivityListener, NavigationListenerViewModelPeer>();
            viewModelToBehaviorPeerMappings.Register<ISurroundingChangedListener, NavigationListenerViewModelPeer>();
            viewModelToBehaviorPeerMappings.Register<IFavoriteEnabledViewModel, FavoriteViewModelPeer>();
        }

        /// <summary>
        /// This method is private and not virtual, unlike the other steps, so a derived module can
        /// only change these registrations by overriding RegisterShellTypes itself.
        /// </summary>
        private void RegisterScreenCaptureTypes()
        {
            // Both services are mapped without a lifetime manager, so each resolve creates a new
            // instance.
            Container.RegisterType<ISensitiveInformationMaskingService, SensitiveInformationMaskingService>();
            Container.RegisterType<IScreenCaptureService, ScreenCaptureService>();
        }

        /// <summary>
        /// Registers the user assistance support types (Information Panel, Sidebar and Context Visual).
        /// </summary>
        protected virtual void RegisterUserAssistanceSupportTypes()
        {
            // SidebarViewModel is registered as a concrete type with its own lifetime manager and
            // has no interface mapping.
            Container.RegisterType<SidebarViewModel>(ShellLifetimeManager.Create());
            Container.RegisterType<IInformationPanelService, InformationPanelService>();
            // The concrete ContextVisual carries the lifetime manager. The IContextVisual mapping
            // on the next line has none, so resolving the interface goes through this registration
            // and gets whatever instance it holds.
            Container.RegisterType<ContextVisual>(ShellLifetimeManager.Create());
            Container.RegisterType<IContextVisual, ContextVisual>();
            // This registration takes a lifetime from LifetimeManagers.ContainerControlled instead
            // of ShellLifetimeManager.Create().
            Container.RegisterType<IMainViewInformationProvider, MainViewInformationProvider>(LifetimeManagers.ContainerControlled);
        }

        /// <summary>
        /// Registers the common types needed for navigation.
        /// </summary>
        protected virtual void RegisterNavigationSupportTypes()
        {
            // IForwardingNavigationTarget maps onto ForwardingNavigationTarget, whose own lifetime
            // registration comes two lines later. Unity applies that lifetime at resolve time, so
            // the interface shares it even though it is registered first.
            Container.RegisterType<IForwardingNavigationTarget, ForwardingNavigationTarget>();
            // PanelManagementFactory has no lifetime manager, so each resolve creates a new
            // factory.
            Container.RegisterType<IPanelManagementFactory, PanelManagementFactory>();
            Container.RegisterType<ForwardingNavigationTarget>(ShellLifetimeManager.Create());
            // Each registration that needs a lifetime manager calls ShellLifetimeManager.Create()
            // again, because Unity does not allow one lifetime manager instance to serve more than
            // one registration.
            Container.RegisterType<IControlNavigationService, ControlNavigationService>(ShellLifetimeManager.Create());
        }

        /// <summary>
        /// Registers callout types.
        /// </summary>
        protected virtual void RegisterCalloutTypes()
        {
            // Callout registration and the callout service are two separate concrete types, each
            // with its own lifetime manager.
            Container.RegisterType<ICalloutRegistration, ShellCalloutRegistration>(ShellLifetimeManager.Create());
            Container.RegisterType<ICalloutService, CalloutManager>(ShellLifetimeManager.Create());
        }

        /// <summary>
        /// Registers Favorite related types.
        /// </summary>
        protected virtual void RegisterFavoritesTypes()
        {
            // The favorites view model and its factory carry lifetime managers. The
            // navigation-request factory and the localization service below are transient, so each
            // resolve builds a new one.
            Container.RegisterType<IUserFavoritesViewModel, UserFavoritesViewModel>(ShellLifetimeManager.Create());
            Container.RegisterType<IFavoriteViewModelFactory, FavoriteViewModelFactory>(ShellLifetimeManager.Create());
            // Favorite navigation requests are produced by MyWorkplaceNavigationRequestFactory.
            Container.RegisterType<IFavoriteNavigationRequestFactory, MyWorkplaceNavigationRequestFactory>();
            Container.RegisterType<IFavoriteLocalizationService, FavoriteLocalizationService>();
        }

        /// <summary>
        /// Registers shell services.
        /// </summary>
        protected virtual void RegisterShellServices()
        {
            // These four application-wide services each get their own lifetime manager, so each
            // instance lives as long as that manager keeps it.
            Container.RegisterType<IEditingService, ApplicationEditingService>(ShellLifetimeManager.Create());
            Container.RegisterType<IShellTransactionService, ApplicationTransactionService>(ShellLifetimeManager.Create());
            Container.RegisterType<IPendingActionService, ApplicationPendingActionService>(ShellLifetimeManager.Create());
            Container.RegisterType<IShellService, ShellService>(ShellLifetimeManager.Create());
            // The validator factory and the focus manager forwarder have no lifetime manager, so
            // they are transient. The access mode and the notifier use ContainerControlled.
            Container.RegisterType<IDelegateValidatorFactory, DelegateValidatorFactory>();
            Container.RegisterType<IUserAccessOperationMode, UserAccessOperationMode>(LifetimeManagers.ContainerControlled);
            Container.RegisterType<IShellNotifier, ShellNotifier>(LifetimeManagers.ContainerControlled);
            Container.RegisterType<IFocusManager, UI.Controls.Tools.FocusManagerForwarder>();
            // One global shortcut manager serves the shortcut registration and the callouts.
            Container.RegisterType<Shortcuts.InvokingGlobalShortcutManager>(ShellLifetimeManager.Create());
            // Neither interface mapping has a lifetime manager of its own, so both resolve through
            // the concrete InvokingGlobalShortcutManager registration above. That is how the two
            // interfaces reach the same instance.
            Container.RegisterType<Shortcuts.IInvokingGlobalShortcutManager, Shortcuts.InvokingGlobalShortcutManager>();
            Container.RegisterType<UI.Shortcuts.IGlobalShortcutManager, Shortcuts.InvokingGlobalShortcutManager>();
        }

        /// <summary>
        /// Registers virtual keyboard services.
        /// </summary>
        protected virtual void RegisterVirtualKeyboardTypes()
        {
            Container.RegisterType<ISupportedKeyboardLayouts, SupportedKeyboardLayouts>(ShellLifetimeManager.Create());
            Container.RegisterType<IInputLanguageMonitor, InputLanguageMonitor>(ShellLifetimeManager.Create());
            // The factory reads CurrentKeyboardLayout from the input language monitor when it runs
            // and passes it to the KeyboardInputSystem constructor once. A layout change after
            // that point is not passed through this argument.
            Container.RegisterType<UI.Controls.Controls.VirtualKeyboard.ViewModels.IKeyboardInputSystem>(ShellLifetimeManager.Create(),
                new InjectionFactory(c => new KeyboardInputSystem(c.Resolve<IInputLanguageMonitor>().CurrentKeyboardLayout)));
            // The dispatcher timer is transient, so each consumer gets its own timer.
            Container.RegisterType<UI.Controls.Controls.VirtualKeyboard.ViewModels.IDispatcherTimer, UI.Controls.Controls.VirtualKeyboard.ViewModels.WpfDispatcherTimer>();

            //Overriding of resolution of IVirtualKeyboardService is necessary to decide during runtime of getting SmallTouchVSM than IVKService or StandardVSM that exposes IVKService
            Container.RegisterType<IVirtualKeyboard>(ShellLifetimeManager.Create(),
                new InjectionFactory(
                    container =>
                    {
                        // The interaction mode is read only when IVirtualKeyboard is first
                        // resolved through this factory, not while Configure runs, so the shell
                        // service must already be resolvable by then.
                        var shellService = container.Resolve<IShellService>();
                        if (shellService.InteractionMode == InteractionModeKind.SmallTouch)
                        {
                            // The override has to happen before the wrapper is resolved, so that
                            // any IVirtualKeyboardService the wrapper's construction pulls from
                            // this container is the small-touch one.
                            OverrideRegisterOfVirtualKeyboardServiceInSmallTouch(container);
                        }

                        // In every interaction mode the result is a DefaultVirtualKeyboardWrapper.
                        // SmallTouch differs only in which IVirtualKeyboardService is registered
                        // when the wrapper is built.
                        return container.Resolve<DefaultVirtualKeyboardWrapper>();
                    }));
        }

        private static void OverrideRegisterOfVirtualKeyboardServiceInSmallTouch(IUnityContainer container)
        {
            // The existing service is resolved first so its settings can be read before its
            // registration is replaced below.
            var virtualKeyboardService = container.Resolve<IVirtualKeyboardService>();
            var smallTouchVirtualKeyboardService = container.Resolve<SmallTouchVirtualKeyboardService>();
            // Three user-facing settings are copied across: enabled state, per-user hiding and
            // per-user layout selection. The small-touch service therefore starts with the same
            // configuration.
            smallTouchVirtualKeyboardService.IsEnabled = virtualKeyboardService.IsEnabled;
            smallTouchVirtualKeyboardService.KeyboardHidingSelectablePerUser = virtualKeyboardService.KeyboardHidingSelectablePerUser;
            smallTouchVirtualKeyboardService.KeyboardLayoutSelectablePerUser = virtualKeyboardService.KeyboardLayoutSelectablePerUser;
            // RegisterInstance replaces the earlier IVirtualKeyboardService mapping, so later
            // resolves return this object. Objects that already received the previous service keep
            // it.
            container.RegisterInstance<IVirtualKeyboardService>(smallTouchVirtualKeyboardService, LifetimeManagers.ContainerControlled);
        }

        /// <summary>
        /// Registers navigation menu related types.
        /// </summary>
        protected virtual void RegisterNavigationMenuTypes()
        {
            // NavigationMenuContent is the only public navigation menu registration. The internal
            // navigation menu model is registered separately under the internal name.
            Container.RegisterType<INavigationMenuContent, NavigationMenuContent>(ShellLifetimeManager.Create());
        }

        /// <summary>
        /// Registers child resource binding helper.
        /// </summary>
        protected virtual void RegisterChildResourceBindingHelper()
        {
            // Both interfaces map to the same peer type but without a lifetime manager. Unlike the
            // shortcut manager, each resolve of either interface builds a separate peer object.
            Container.RegisterType<IChildResourceHelperContext, ChildResourceHelperViewModelPeer>();
            Container.RegisterType<IChildResourceBindingHelper, ChildResourceHelperViewModelPeer>();
        }

        /// <summary>
        /// Registers the positive feedback internal types.
        /// </summary>
        protected virtual void RegisterInternalPositiveFeedbackTypes()
        {
            // Because this is a named registration, resolving IPositiveFeedbackListModel without
            // the name "Telvimex.LabCore.UI.Renderer.Internal" does not reach it.
            Container.RegisterType<IPositiveFeedbackListModel, PositiveFeedbackListModel>("Telvimex.LabCore.UI.Renderer.Internal", ShellLifetimeManager.Create());
        }

        /// <summary>
        /// Registers the shell access internal types.
        /// </summary>
        protected virtual void RegisterInternalShellAccessTypes()
        {
            // The content area model and the shell model are both named registrations, each with
            // its own lifetime manager.
            Container.RegisterType<IContentAreaModel, ContentAreaModel>("Telvimex.LabCore.UI.Renderer.Internal", ShellLifetimeManager.Create());
            Container.RegisterType<IShellModel, ShellModel>("Telvimex.LabCore.UI.Renderer.Internal", ShellLifetimeManager.Create());
        }

        /// <summary>
        /// Registers the tool bar internal types.
        /// </summary>
        protected virtual void RegisterInternalToolBarTypes()
        {
            // The factory replaces normal constructor selection. It passes PortletList.Items and
            // PortletList.DisabledItems as read at the moment it runs, the internal lock model
            // from the resolving container, and IServiceLocator from the module's Container.
            Container.RegisterType<IToolBarModel, ToolBarModel>(ShellLifetimeManager.Create(),
                new InjectionFactory(
                        c => new ToolBarModel(PortletList.Items, PortletList.DisabledItems, c.Resolve<IToolBarLockModel>("Telvimex.LabCore.UI.Renderer.Internal"), Container.Resolve<IServiceLocator>())));
            // The lock model is registered under the same name the ToolBarModel factory uses to
            // resolve it. With a different name the factory would not reach this registration.
            Container.RegisterType<IToolBarLockModel, ToolBarLockModel>("Telvimex.LabCore.UI.Renderer.Internal", ShellLifetimeManager.Create());
            // BrandingToolBarItem is registered as a concrete type with no mapping and no lifetime
            // manager.
            Container.RegisterType<BrandingToolBarItem>();
        }

        /// <summary>
        /// Registers the application tab related types.
        /// </summary>
        protected virtual void RegisterInternalApplicationTabModels()
        {
            // The concrete ApplicationTabModel holds the lifetime. The two interface registrations
            // below are factories that resolve this named registration, so both interfaces reach
            // whatever instance it keeps.
            Container.RegisterType<ApplicationTabModel>("Telvimex.LabCore.UI.Renderer.Internal", ShellLifetimeManager.Create());
            // IApplicationTabModel is itself named and needs the internal name to resolve, while
            // IApplicationTabModelManagement on the next line is unnamed. The two interfaces
            // differ in how callers must ask for them but share the same backing model.
            Container.RegisterType<IApplicationTabModel>("Telvimex.LabCore.UI.Renderer.Internal", new InjectionFactory(u => u.Resolve<ApplicationTabModel>("Telvimex.LabCore.UI.Renderer.Internal")));
            Container.RegisterType<IApplicationTabModelManagement>(new InjectionFactory(u => u.Resolve<ApplicationTabModel>("Telvimex.LabCore.UI.Renderer.Internal")));
        }

        /// <summary>
        /// Registers the navigation menu related types.
        /// </summary>
        protected virtual void RegisterInternalNavigationMenuModels()
        {
            // The navigation menu model carries a lifetime manager. FrameNavigationTarget below
            // has none, so each named resolve of IFrameNavigationTarget creates a new one.
            Container.RegisterType<INavigationMenuModel, NavigationMenuModel>("Telvimex.LabCore.UI.Renderer.Internal", ShellLifetimeManager.Create());
            Container.RegisterType<IFrameNavigationTarget, FrameNavigationTarget>("Telvimex.LabCore.UI.Renderer.Internal");
        }
    }
}
#pragma warning restore 618
