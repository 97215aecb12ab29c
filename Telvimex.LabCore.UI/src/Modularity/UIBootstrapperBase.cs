using System;
using System.Globalization;
using System.Windows;
using System.Windows.Threading;
using Microsoft.Practices.Unity;
using Telvimex.LabCore.Bootstrapping;
using Telvimex.LabCore.Localization;
using Telvimex.LabCore.UI.Shortcuts;

namespace Telvimex.LabCore.UI.Modularity
{
    /// <summary>A change of the user interface culture the shell has to follow.</summary>
    public class CultureChangeInfo
    {
        public CultureChangeInfo(CultureInfo uiCulture)
        {
            Guard.ArgumentIsNotNull(uiCulture, () => uiCulture);
            UICulture = uiCulture;
        }

        public CultureInfo UICulture { get; private set; }
    }

    /// <summary>
    /// Starts a LabCore application with a WPF user interface: the main window shows the splash
    /// screen while the modules start up, then the root view; the UI module
    /// (<see cref="UIModuleType"/>) registers the services of the UI framework. A change of the
    /// user interface culture is passed on to <see cref="CultureChanged"/>.
    /// </summary>
    public abstract class UIBootstrapperBase : PresentationBootstrapperBase
    {
        private Window mainWindow;
        private UIElement rootView;

        /// <summary>The module that registers the services of the UI framework.</summary>
        protected virtual Type UIModuleType
        {
            get { return typeof(UIModule); }
        }

        /// <summary>The window the application shows.</summary>
        protected Window MainWindow
        {
            get { return mainWindow; }
        }

        /// <summary>The view shown in the main window (once the modules have started).</summary>
        protected UIElement RootView
        {
            get { return rootView; }
            set
            {
                rootView = value;
                if (mainWindow != null)
                {
                    mainWindow.Content = value;
                }
            }
        }

        /// <summary>Makes the view the main window shows once the modules have started.</summary>
        protected abstract UIElement CreateRootView();

        /// <summary>Makes the view shown while the modules start; null shows none.</summary>
        protected virtual UIElement CreateSplashScreen()
        {
            return null;
        }

        /// <summary>Starts the services the root view relies on; called before the root view is made.</summary>
        protected virtual void StartUIServices()
        {
        }

        /// <summary>Binds the shortcut keys to their handlers.</summary>
        protected virtual void RegisterShortcutHandlers()
        {
        }

        /// <summary>Registers the types the UI needs besides the modules' own.</summary>
        protected virtual void RegisterCommonTypes()
        {
            UnityContainer.RegisterInstance<ILocalizationChangeHelper>(new LocalizationChangeHelper(this));
        }

        /// <summary>Registers how printing and print preview interact with the user.</summary>
        protected virtual void RegisterPrintInteractionTypes()
        {
        }

        /// <summary>Called on the UI thread after the user interface culture changed.</summary>
        protected virtual void CultureChanged(CultureChangeInfo changeInfo)
        {
        }

        /// <summary>Makes the main window (showing the splash screen) before the modules start.</summary>
        protected override void StartingUp()
        {
            base.StartingUp();
            var application = Application.Current;
            mainWindow = (application == null ? null : application.MainWindow) ?? new Window();
            if (application != null)
            {
                application.MainWindow = mainWindow;
            }
            mainWindow.Content = CreateSplashScreen();
            mainWindow.Show();
        }

        protected override void ConfigureContainer(IUnityContainer container)
        {
            base.ConfigureContainer(container);
            RegisterCommonTypes();
            RegisterPrintInteractionTypes();
        }

        /// <summary>Shows the root view once the modules have started.</summary>
        protected override void Run()
        {
            var shortcutKeyManager = ServiceLocator.TryResolve<IShortcutKeyManager>();
            if (shortcutKeyManager != null && mainWindow != null)
            {
                ShortcutKeyInput.Attach(mainWindow, shortcutKeyManager);
            }
            RegisterShortcutHandlers();
            StartUIServices();
            RootView = CreateRootView();
        }

        /// <summary>Runs the culture change of the user interface on the UI thread, then reports it done.</summary>
        private sealed class LocalizationChangeHelper : ILocalizationChangeHelper
        {
            private readonly UIBootstrapperBase bootstrapper;

            public LocalizationChangeHelper(UIBootstrapperBase bootstrapper)
            {
                this.bootstrapper = bootstrapper;
            }

            public void UICultureChangingAsync(CultureInfo culture, AsyncOperationCallback callback)
            {
                callback(AsyncOperationResult.Success);
            }

            public void UICultureChangedAsync(CultureInfo culture, AsyncOperationCallback callback)
            {
                Action change = () =>
                {
                    AsyncOperationResult result;
                    try
                    {
                        bootstrapper.CultureChanged(new CultureChangeInfo(culture));
                        result = AsyncOperationResult.Success;
                    }
                    catch (Exception ex)
                    {
                        result = new AsyncOperationResult(ex);
                    }
                    callback(result);
                };
                var dispatcher = Application.Current == null ? null : Application.Current.Dispatcher;
                if (dispatcher == null || dispatcher.CheckAccess())
                {
                    change();
                }
                else
                {
                    dispatcher.BeginInvoke(change, DispatcherPriority.Normal);
                }
            }
        }
    }
}
