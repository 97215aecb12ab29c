/*
 * Specializes the base bootstrapper for the LabCore UI. It builds the module catalog from the UI
 * and shell modules plus the exported and configured ones, reads configuration from the system
 * configuration source, and supplies the main view, the splash screen, shortcut handlers and
 * default print interactions. The base class calls these overrides and provides the container and
 * ServiceLocator. On a culture change, a running MainView shell is torn down and rebuilt: shell
 * state is disposed, the journal is reset, a reset event is published, and UI services are
 * restarted before a new MainView becomes the root. Close repeats part of that teardown but
 * tolerates services that cannot be resolved.
 */
using System;
using System.ComponentModel.Composition;
using System.IO;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using Microsoft.Practices.Unity;
using Telvimex.LabCore.Configuration.Sources;
using Telvimex.LabCore.Events;
using Telvimex.LabCore.IoC;
using Telvimex.LabCore.Modularity;
using Telvimex.LabCore.Reporting.UI;
using Telvimex.LabCore.Tracing;
using Telvimex.LabCore.UI.Modularity;
using Telvimex.LabCore.UI.Navigation;
using Telvimex.LabCore.UI.Renderer.ContentArea;
using Telvimex.LabCore.UI.Renderer.ContentTargetArea;
using Telvimex.LabCore.UI.Renderer.Configuration;
using Telvimex.LabCore.UI.Renderer.Navigation;
using Telvimex.LabCore.UI.Renderer.Notifications;
using Telvimex.LabCore.UI.Renderer.Shortcuts;
using Telvimex.LabCore.UI.Renderer.SplashScreen;
using Telvimex.LabCore.UI.Renderer.UserAssistance;
using Telvimex.LabCore.UI.Renderer.Utils;
using Control = System.Windows.Controls.Control;
using Orientation = System.Windows.Controls.Orientation;
using TextAlignment = System.Windows.TextAlignment;
using VerticalAlignment = System.Windows.VerticalAlignment;
using ContentControl = System.Windows.Controls.ContentControl;

namespace Telvimex.LabCore.UI.Renderer
{
    /// <summary>
    /// Can be used to add user interface to any LabCore-based application.
    /// </summary>
    public class UIBootstrapper : UIBootstrapperBase
    {
        /// <summary>
        /// Empty style shared as the default focus visual style by the overrides below.
        /// </summary>
        private static readonly Style NullStyle;

        /// <summary>
        /// A static constructor runs once per AppDomain, and that matters here because WPF rejects
        /// a second metadata override for the same property and type.
        /// </summary>
        static UIBootstrapper()
        {
            NullStyle = new Style();
            // Replaces the default focus visual style with the empty style for Control and for
            // ContentControl.
            FrameworkElement.FocusVisualStyleProperty.OverrideMetadata(typeof(Control), new FrameworkPropertyMetadata(NullStyle));
            FrameworkElement.FocusVisualStyleProperty.OverrideMetadata(typeof(ContentControl), new FrameworkPropertyMetadata(NullStyle));
        }

        /// <summary>
        /// Combines three sources into one composite catalog: a static catalog holding the UI and
        /// shell module types, the exported-module catalog and the configured-module catalog. The
        /// last two are resolved from ServiceLocator.
        /// </summary>
        protected override IModuleCatalog CollectModules()
        {
			// All modules including exported, configured, and statically registered ones must be collected into this catalog.
			var compositeCatalog = new ComposableModuleCatalog();

			// Add UI module and shell module.
			var shellModuleCatalog = new StaticModuleCatalog()
                .Add( new ModuleCatalogItem( this.UIModuleType ) )
                .Add( new ModuleCatalogItem( this.ShellModuleType ) );
			compositeCatalog.Add( shellModuleCatalog );

            // Add exported modules.
            compositeCatalog.Add( ServiceLocator.Resolve<ExportedModuleCatalog>() );

            // Add configured modules.
            compositeCatalog.Add( ServiceLocator.Resolve<ConfigurationModuleCatalog>() );

			return compositeCatalog;
        }

        protected override IConfigurationSource CollectConfiguration()
        {
            return new SystemConfigurationSource();
        }

        /// <summary>
        /// Returns the <see cref="Type"/> which defines the application view and its infrastructure.
        /// </summary>
        protected virtual Type ShellModuleType
        {
            // Derived bootstrappers can override this to supply a different shell module, since
            // CollectModules registers whatever type is returned here.
            get { return typeof (ShellModule); }
        }

        /// <summary>
        /// Acts only when the current root is a MainView; any other root view is left unchanged.
        /// </summary>
        protected override void CultureChanged(CultureChangeInfo changeInfo)
        {
            if (RootView is MainView)
            {
                // The root view is detached before cleanup, so the old MainView is no longer the
                // root while its shell state is disposed.
                RootView = null;
                CleanShell();

                Tracer.Create<UIBootstrapper>().Info("Shell will restart now.");
                // Listeners are told about the restart after cleanup and before services are
                // recreated.
                ServiceLocator.Resolve<ShellNotifier>().OnShellRestarting();
                // The shell model and the navigation target are resolved again before the new
                // MainView is created.
                StartUIServices();
                RootView = new MainView();
            }
        }

        /// <summary>
        /// The teardown runs in order: shell-lifetime objects are disposed, then MVVM exports, then
        /// the navigation journal is cleared, then ApplicationResetEvent is published with a null
        /// payload, and finally all view ids are unregistered.
        /// </summary>
        private void CleanShell()
        {
            ShellLifetimeManager.DisposeAll();

            // This named registration is the same one used by Close and StartUIServices.
            ServiceLocator
                .Resolve<MvvmExportShellLifetimeManager>( "Telvimex.LabCore.UI.Renderer.Internal" )
                .DisposeExports();
            ServiceLocator.Resolve<INavigationService>().ResetJournal();
            ServiceLocator.Resolve<IEventAggregator>().GetEvent<ApplicationResetEvent>().Publish( null );
            ViewIdManager.Instance.UnregisterAll();
        }

        /// <summary>
        /// Unlike CleanShell, this uses TryResolve and null checks, so it still works when
        /// ServiceLocator or these services are not available. It only disposes exports and resets
        /// the journal.
        /// </summary>
        protected override void Close()
        {
            if( ServiceLocator != null )
            {
                MvvmExportShellLifetimeManager shellLifetimeManager = ServiceLocator.TryResolve<MvvmExportShellLifetimeManager>( "Telvimex.LabCore.UI.Renderer.Internal" );
                if( shellLifetimeManager != null )
                {
                    shellLifetimeManager.DisposeExports();
                }

                INavigationService navigationService = ServiceLocator.TryResolve<INavigationService>();
                if (navigationService != null)
                {
                    navigationService.ResetJournal();
                }
            }
        }

        /// <summary>
        /// Implementers can override this method to register custom types.
        /// </summary>
        [Obsolete( "Shell registrations have been moved to ShellModule." )]
        protected virtual void RegisterShellTypes()
        { }

        /// <summary>
        /// Returns a <see cref="UIElement"/> that will be used as the application's root view.
        /// </summary>
        protected override UIElement CreateRootView()
        {
            // CultureChanged also creates a MainView when it rebuilds the shell.
            return new MainView();
        }

        protected IShortcutRegistrationFactory CreateShortcutRegistrationFactory()
        {
            // The concrete factory is resolved from the container so that its dependencies are
            // injected.
            return Container.Resolve<ShortcutRegistrationFactory>();
        }

        /// <summary>
        /// Registers shortcut handlers.
        /// </summary>
        protected override void RegisterShortcutHandlers()
        {
            this.CreateShortcutRegistrationFactory().CreateAndRegister();
        }

        protected virtual Type ContentAreaType
        {
            get { return typeof (ContentAreaMainView); }
        }

        protected override void RegisterCommonTypes()
        {
            base.RegisterCommonTypes();
            // Registered under the name "ContentAreaMainView" with PerResolve lifetime, so each
            // resolve gives a new instance. Override ContentAreaType to replace the view.
            Container.RegisterType( ContentAreaType, "ContentAreaMainView", ComponentLifetime.PerResolve );
        }

        protected override UIElement CreateSplashScreen()
        {
            // The view model receives NotifyStartupProgress as a delegate, which ties the splash
            // screen to the bootstrapper's startup progress.
            return new DefaultSplashScreen { DataContext = new DefaultSplashScreenViewModel( this.NotifyStartupProgress ) };
        }

        protected override void StartUIServices()
        {
            // The result is discarded; the call only makes the container create the named shell
            // model.
            this.Container.Resolve<IShellModel>( "Telvimex.LabCore.UI.Renderer.Internal" );
            this.Container.Resolve<ForwardingNavigationTarget>(); // initialize in order to subscribe for resource requests
        }

        protected override void RegisterPrintInteractionTypes()
        {
            base.RegisterPrintInteractionTypes();

            // Defaults are added only when nothing is registered yet, so registrations made by the
            // base call or earlier keep priority.
            if( !this.UnityContainer.IsRegistered<IPrintInteraction>() )
            {
                this.UnityContainer.RegisterType<IPrintInteraction, DefaultPrintInteraction>();
            }

            if( !this.UnityContainer.IsRegistered<IPrintPreviewInteraction>() )
            {
                this.UnityContainer.RegisterType<IPrintPreviewInteraction, DefaultPrintPreviewInteraction>();
            }

        }
    }
}
