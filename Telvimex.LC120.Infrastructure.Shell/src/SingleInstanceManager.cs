namespace Telvimex.LC120.Infrastructure.Shell
{
    using System;
    using System.IO;
    using System.Linq;
    using System.Configuration;
    using System.Windows.Forms;
    using System.Globalization;
    using System.Diagnostics;
    using System.Threading;

    using log4net;
    using Microsoft.VisualBasic.ApplicationServices;

    /// <summary>
    /// A single instance manager based on Microsoft.VisualBasic.ApplicationServices.WindowsFormsApplicationBase
    /// that starts and stops the shell application.
    /// </summary>
    public sealed class SingleInstanceManager : WindowsFormsApplicationBase
    {
        public SingleInstanceManager()
        {
            // Later starts never reach OnStartup. Their command line is handed to
            // OnStartupNextInstance in the process already running.
            this.IsSingleInstance = true;
            AppDomain.CurrentDomain.UnhandledException += LC120ShellApplication.CurrentDomainUnhandledException;
            Application.ThreadException += LC120ShellApplication.ApplicationThreadException;
            this.EnableVisualStyles = true;
        }

        internal LC120ShellApplication App { get; private set; }

        /// <summary>
        /// Entry point of the application. Handles the uninstall command line or
        /// runs the single instance application.
        /// </summary>
        /// <param name="args">arguments.</param>
        [STAThread]
        public static void Main(string[] args)
        {
            Guid productId;
            // Only exactly two arguments, "/u" in any case followed by a valid GUID, choose the
            // uninstall path. Anything else starts the shell normally.
            if (args != null && args.Length == 2 && args[0].ToLower(CultureInfo.InvariantCulture) == "/u" && Guid.TryParse(args[1], out productId))
            {
                try
                {
                    // Need to explicitly delete user data folders, 
                    // because the uninstallation should do it (but does not :) )
                    DeleteUserDataFolders();
                }
                finally
                {
                    // The finally block starts the uninstaller even if deleting the folders
                    // throws. The exception still propagates after that.
                    var windowsFolderPath = Environment.GetFolderPath(Environment.SpecialFolder.System);
                    // The GUID is passed to msiexec /x to remove that product.
                    var processInfo = new ProcessStartInfo(windowsFolderPath + Path.DirectorySeparatorChar + "msiexec.exe", "/x " + args[1]);
                    Process.Start(processInfo);
                }
                // This process ends without starting the shell, and msiexec keeps running on its
                // own.
                return;
            }

            // Both calls must come before the first window is created, or Windows Forms throws.
            Application.SetUnhandledExceptionMode(UnhandledExceptionMode.CatchException);
            Application.SetCompatibleTextRenderingDefault(false);

            new SingleInstanceManager().Run(args);
        }

        protected override void OnShutdown()
        {
            base.OnShutdown();
            LC120ShellApplication.Log.Info("Application terminated.");
        }

        /// <summary>
        /// Invoked when the application starts; creates and runs the shell application.
        /// </summary>
        /// <param name="e">The <see cref="StartupEventArgs" /> instance containing the event data.</param>
        /// <returns><code>false</code>, so that the base class exits after the application has run.</returns>
        protected override bool OnStartup(StartupEventArgs e)
        {
            // Bootstap logging as early as possible
            LC120ShellApplication.SetupLoggging();
            
            // Setup class logger
            LC120ShellApplication.Log = LogManager.GetLogger(typeof(LC120ShellApplication));

            // store current directory
            Environment.CurrentDirectory = Application.StartupPath;

            // Only the first argument reaches the shell. It stays null when there are none.
            string firstArgument = null;
            if (e.CommandLine != null && e.CommandLine.Any())
            {
                firstArgument = e.CommandLine[0];
            }

            Thread.CurrentThread.CurrentCulture = CultureInfo.CreateSpecificCulture("en-US");
            // Both cultures are fixed to en-US, so number and date handling does not depend on the
            // Windows regional settings.
            Thread.CurrentThread.CurrentUICulture = CultureInfo.CreateSpecificCulture("en-US");

            // Then create and run the application.
            this.App = LC120ShellApplication.RunInReleaseMode(firstArgument);
            // Run blocks until the shell exits. Returning false afterwards stops the base class
            // from starting its own message loop.
            this.App.Run();

            // Tell the base class to exit.
            return false;
        }
        
        protected override void OnStartupNextInstance(StartupNextInstanceEventArgs eventArgs)
        {
            base.OnStartupNextInstance(eventArgs);
            this.App.ActivateShell();
            eventArgs.BringToForeground = true;
            // Arguments from the later start are handled by this running instance.
            this.App.ProcessArgs(eventArgs.CommandLine.ToArray());
        }

        private static void DeleteUserDataFolders()
        {
            // The folder removed below is the parent of the folder holding the per-user config
            // file, taken with everything inside it.
            var execonfigFilePath = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.PerUserRoamingAndLocal).FilePath;
            var versionNumberFolder = Path.GetDirectoryName(execonfigFilePath);
            var productNameFolder = Path.GetDirectoryName(versionNumberFolder);
            if (productNameFolder != null && Directory.Exists(productNameFolder))
            {
                Directory.Delete(productNameFolder, true);
            }

            // Its parent is removed only if now empty, so other entries sharing it survive.
            var companyNameFolder = Path.GetDirectoryName(productNameFolder);
            if (companyNameFolder != null && Directory.Exists(companyNameFolder) && !Directory.GetFileSystemEntries(companyNameFolder).Any())
            {
                Directory.Delete(companyNameFolder);
            }

            // The parent of the user app data folder is removed recursively.
            var userAppDataParentFolder = Path.GetDirectoryName(Application.UserAppDataPath);
            if (userAppDataParentFolder != null && Directory.Exists(userAppDataParentFolder))
            {
                Directory.Delete(userAppDataParentFolder, true);
            }

            // Again, the next level up is removed only when empty.
            var userAppDataGrandparentFolder = Path.GetDirectoryName(userAppDataParentFolder);
            if (userAppDataGrandparentFolder != null && Directory.Exists(userAppDataGrandparentFolder) && !Directory.GetFileSystemEntries(userAppDataGrandparentFolder).Any())
            {
                Directory.Delete(userAppDataGrandparentFolder);
            }
        }
    }
}
