/*
 * Starts and hosts the shell application. MainS either passes a "/u <guid>" request to msiexec or
 * configures log4net, fixes the culture to en-US and creates the application object.
 * BeforeShellCreated shows a splash form on its own thread and logs each loaded module.
 * AfterShellCreated registers the DevExpress bar adapters and publishes the shell's services in
 * the root WorkItem. Start hooks Shell.Load, which closes the splash before activating the shell,
 * and a file given on the command line is loaded once the shell is shown. The static Log must be
 * assigned before any static handler or mode method runs.
 */
using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Configuration;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using CABDevExpress.Commands;
using CABDevExpress.UIElements;
using DevExpress.LookAndFeel;
using DevExpress.XtraBars;
using log4net;
using log4net.Config;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.Commands;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.Services;
using Microsoft.Practices.CompositeUI.UIElements;
using Microsoft.Practices.CompositeUI.Utility;
using Microsoft.Practices.ObjectBuilder;
using Telvimex.DMCore.CUI;
using Telvimex.LC120.Core;
using Telvimex.LC120.Infrastructure.Interface;
using Telvimex.LC120.Infrastructure.Interface.Services;
using Telvimex.LC120.Infrastructure.Library;
using Telvimex.LC120.Infrastructure.Shell.Dialogs;
using Telvimex.LC120.InstrumentManagerModule.Interface;

namespace Telvimex.LC120.Infrastructure.Shell
{
    internal class LC120ShellApplication : SmartClientApplication<WorkItem, LC120ShellForm>
    {
        #region nested classes
        #endregion

        #region consts
        #endregion

        #region statics
        #endregion

        #region fields
        /// <summary>
        /// Shared by the UI thread and the splash thread: it is created in BeforeShellCreated,
        /// shown by SplashThreadMain and released in Shell_Load.
        /// </summary>
        private static SplashForm splashForm;
        /// <summary>
        /// Set only through the object initializers in the mode methods; when it is non-null,
        /// Shell_Load arranges for it to be loaded after the shell is shown.
        /// </summary>
        private string filePath = null;
        private int progressCounter = 1;
        private Thread splashThread;
        #endregion

        #region properties
        /// <summary>
        /// Null until MainS assigns it after SetupLoggging, and every static method here
        /// dereferences it.
        /// </summary>
        internal static ILog Log { get; set; }

        internal Form ShellForm
        {
            get
            {
                return base.Shell;
            }
        }
        #endregion

        #region events
        #endregion

        #region constructors
        public LC120ShellApplication()
        {
        }
        #endregion

        #region public methods
        /// <summary>
        /// Logs thread related exceptions.
        /// </summary>
        internal static void ApplicationThreadException(object sender, ThreadExceptionEventArgs e)
        {
            // Inner exceptions of an event topic failure are logged first, then the exception
            // itself. Only an Abort result from the dialog exits the application; any other result
            // returns with the application still running.
            HandleEventTopicException(e.Exception);
            Log.Error("Unhandled application thread exception.", e.Exception);
            string logContent = LogHelpers.GetCurrentLogContent();
            using (ExceptionForm userDialog = new ExceptionForm(e.Exception.Message, logContent, true))
            {
                if (userDialog.ShowDialog() == DialogResult.Abort)
                {
                    Log.Info("Closing application.");
                    Application.Exit();
                }
            }
        }

        /// <summary>
        /// ExceptionObject is not always an Exception, so three cases are handled. Example: a
        /// thrown non-Exception object is logged with its ToString text, and if ExceptionObject is
        /// null the dialog gets a null message.
        /// </summary>
        internal static void CurrentDomainUnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            string userMessage = null;
            Exception exception = e.ExceptionObject as Exception;
            if (exception != null)
            {
                HandleEventTopicException(exception);
                Log.Fatal("Unhandled exception.", exception);
                userMessage = exception.Message;
            }
            else if (e.ExceptionObject != null)
            {
                Log.FatalFormat(CultureInfo.CurrentCulture, "Unhandled exception: {0}", e.ExceptionObject);
                userMessage = e.ExceptionObject.ToString();
            }
            else
            {
                Log.Fatal("Unknown unhandled exception.");
            }
            string logContent = LogHelpers.GetCurrentLogContent();
            // Unlike the thread handler, this dialog's result is ignored; the dialog is disposed
            // in the finally block, so it is released even if ShowDialog throws.
            ExceptionForm userDialog = new ExceptionForm(userMessage, logContent, false);
            try
            {
                userDialog.ShowDialog();
            }
            finally
            {
                if (userDialog != null)
                    userDialog.Dispose();
            }
            Log.Info("Closing application.");
        }
        private static void HandleEventTopicException(Exception e)
        {
            // Subscriber exceptions gathered in an EventTopicException are each logged under the
            // outer message. Any other exception type, or a topic exception with no inner
            // exceptions, logs nothing here.
            EventTopicException ex = e as EventTopicException;
            if (ex != null && ex.Exceptions != null && ex.Exceptions.Count > 0)
            {
                foreach (Exception subexception in ex.Exceptions)
                {
                    Log.Error(e.Message, subexception);
                }
            }
        }


        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode",
          Justification = "Using compiler switch to call appropriate method.")]
        internal static LC120ShellApplication RunInDebugMode(string filePath)
        {
            // The skins are registered and the skin assembly is loaded before SkinName is set, so
            // "CUI 30" names a registered skin; Assembly.Load throws if that assembly cannot be
            // found.
            Log.Info("Running application in debug mode.");
            SkinHelper.RegisterCUISkins();
            Assembly skins = Assembly.Load("Telvimex.DMCore.CUI.Skins");
            DevExpress.Skins.SkinManager.Default.RegisterAssembly(skins);
            UserLookAndFeel.Default.SkinName = "CUI 30";
            return new LC120ShellApplication() { filePath = filePath };
        }


        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode",
            Justification = "Using compiler switch to call appropriate method.")]
        internal static LC120ShellApplication RunInReleaseMode(string filePath)
        {
            // Performs the same skin setup and creation as RunInDebugMode; only the logged message
            // differs.
            Log.Info("Running application in release mode.");
            SkinHelper.RegisterCUISkins();
            Assembly skins = Assembly.Load("Telvimex.DMCore.CUI.Skins");
            DevExpress.Skins.SkinManager.Default.RegisterAssembly(skins);
            UserLookAndFeel.Default.SkinName = "CUI 30";
            return new LC120ShellApplication() { filePath = filePath };
        }


        internal static void SetupLoggging()
        {
            // Writes the folder of the per-user configuration file into the log4net global
            // property "appDataFolder" for use by the log4net configuration. On any of the caught
            // errors it returns before XmlConfigurator.Configure, so log4net stays unconfigured.
            string configFile = null;
            try
            {
                // Use exception handling because some folders could be non-user related.
                configFile = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.PerUserRoamingAndLocal).FilePath;
            }
            catch (ConfigurationErrorsException)
            {
                return;
            }
            try
            {
                FileInfo info = new FileInfo(configFile);
                log4net.GlobalContext.Properties["appDataFolder"] = info.DirectoryName;       // App data folder
            }
            catch (System.Security.SecurityException)
            {
                return;
            }
            catch (UnauthorizedAccessException)
            {
                return;
            }
            // Reads the log4net settings from the application configuration file.
            XmlConfigurator.Configure();
        }
        #endregion

        #region protected and internal methods
        #endregion

        #region private methods
        private static void MainS(string[] args)
        {
            // Check whether there are any command line commands to process.
            if (args != null && args.Length == 2 && args[0].ToLower(CultureInfo.InvariantCulture) == "/u")
            {
                Guid productCode;
                if (Guid.TryParse(args[1], out productCode))
                {
                    // Second command line argument is the GUID of the product to be uninstalled.
                    string systemPath = Environment.GetFolderPath(Environment.SpecialFolder.System);
                    // msiexec is started from the System folder with "/x <guid>", and MainS
                    // returns without logging or starting the shell.
                    ProcessStartInfo startInfo = new ProcessStartInfo(systemPath + Path.DirectorySeparatorChar + "msiexec.exe", "/x " + args[1]);
                    Process.Start(startInfo);
                    return;
                }
            }
            
            // No command line commands found, run application normally.
            // The following statement must not be put before the previous if-statement because SetupLogging tries to set the App Data folder where write access is not 
            // granted to very restricted user under WinXP (Server and Embedded) and Windows 7 causing an UnauthorizedAccessException.
            SetupLoggging();
            Log = LogManager.GetLogger(typeof(LC120ShellApplication));
            // Makes relative paths resolve against the executable's folder instead of the folder
            // it was launched from.
            Environment.CurrentDirectory = Application.StartupPath;

            string file = null;
            // The first argument, if any, is treated as a file to open after the shell appears.
            if (args != null && args.Length > 0)
            {
                file = args[0];
            }
            
            // Formatting and UI resources use en-US whatever the operating system's regional
            // settings are.
            Thread.CurrentThread.CurrentCulture = CultureInfo.CreateSpecificCulture("en-US");
            Thread.CurrentThread.CurrentUICulture = CultureInfo.CreateSpecificCulture("en-US");
            RunInReleaseMode(file);
            Log.Info("Application terminated.");
        }

        #region protected and internal methods

        protected override void AfterShellCreated()
        {
            base.AfterShellCreated();

            // The adapters are registered before Shell.Initialize runs with the root WorkItem. The
            // two services are added afterwards because they are read from the initialized shell.
            RegisterUIElementAdapterFactories();
            RegisterCommandAdapters();
            base.Shell.Initialize(base.RootWorkItem);
            base.RootWorkItem.Services.Add<IShellExtensionService>(base.Shell.ShellExtensionService);
            base.RootWorkItem.Services.Add<IShellInformationProviderService>(base.Shell.ShellInformationProviderService);
        }

        /// <summary>
        /// Invoked to process all loaded startup modules (registered in configuration file as "<Startup></Startup>"
        /// </summary>
        protected override void BeforeShellCreated()
        {
            // Show splash screen while modules are loaded and initialized.
            splashForm = new SplashForm(); ;
            // The splash form runs its own ShowDialog message loop on this thread, so it stays
            // responsive while the main thread loads modules.
            splashThread = new Thread(SplashThreadMain);
            splashThread.Priority = ThreadPriority.AboveNormal;
            splashThread.Start();

            // Subscribe to model loaded event.
            IModuleLoaderService service = base.RootWorkItem.Services.Get<IModuleLoaderService>(true);
            // The module name defaults to the assembly name and is replaced by the first
            // ModuleAttribute's Name when that name is non-empty. Example: an assembly carrying a
            // ModuleAttribute named "Reports" is logged as "Module Reports loaded.".
            service.ModuleLoaded += delegate(object sender, DataEventArgs<LoadedModuleInfo> e)
            {
                // Determine module name.
                string moduleName = e.Data.Assembly.GetName().Name;
                ModuleAttribute[] attributes = (ModuleAttribute[])e.Data.Assembly.GetCustomAttributes(typeof(ModuleAttribute), true);
                if (attributes != null && attributes.Length > 0 && !String.IsNullOrEmpty(attributes[0].Name))
                {
                    moduleName = attributes[0].Name;
                }
                Log.InfoFormat(CultureInfo.CurrentCulture, "Module {0} loaded.", moduleName);
            };
            // The handler is subscribed before the base implementation is called.
            base.BeforeShellCreated();
        }

        protected override void Start()
        {
            splashForm.EnqueueStatusText(UserMessages.SplashStartingMainScreen);
            // Load is hooked before base.Start so that the handler is in place before the shell
            // form loads.
            Shell.Load += Shell_Load;
            base.Start();
        }

        #region privates
        private void RegisterCommandAdapters()
        {
            ICommandAdapterMapService service = RootWorkItem.Services.Get<ICommandAdapterMapService>();
            service.Register(typeof(BarItem), typeof(BarItemCommandAdapter));
        }

        private void RegisterUIElementAdapterFactories()
        {
            IUIElementAdapterFactoryCatalog catalog = RootWorkItem.Services.Get<IUIElementAdapterFactoryCatalog>();
            catalog.RegisterFactory(new XtraBarUIAdapterFactory());
        }

        private void Shell_Load(object sender, EventArgs e)
        {
            // Unsubscribing keeps this handler to a single run.
            Shell.Load -= Shell_Load;
            splashForm.AllowToClose();
            // The UI thread blocks until the splash thread signals that the splash has closed, so
            // the shell is activated only after the splash is gone.
            splashForm.SplashClosedWaitHandle.WaitOne();
            Shell.Activate();
            if (filePath != null)
            {
                // Shown is hooked only when a file is waiting to be opened.
                Shell.Shown += Shell_Shown;
            }
        }

        private void Shell_Shown(object sender, EventArgs e)
        {
            Shell.Shown -= Shell_Shown;
            // Pending window messages such as painting are processed first, so the shell is drawn
            // before the file load begins.
            Application.DoEvents();
            if (filePath != null)
            {
                Shell.Presenter.LoadFile(filePath);
            }
        }

        private void SplashThreadMain()
        {
            // ShowDialog blocks this thread until the splash closes, which ends the thread.
            splashForm.EnqueueStatusText(UserMessages.SplashAppInitializing);
            splashForm.StartPosition = FormStartPosition.CenterScreen;
            splashForm.ShowDialog();
        }
        #endregion

        #endregion

        #region public nethods

        public void ActivateShell()
        {
            Shell.Activate();
        }

        public void ProcessArgs(string[] args)
        {
            // A null or empty array is ignored, and only the first element is loaded as a file.
            if (args != null && args.Any())
                Shell.Presenter.LoadFile(args[0]);
        }
        #endregion

        #endregion
    }
}
