using System.Windows;

namespace Telvimex.LabCore.ArchiveViewer {
    
    /// <summary>
    /// App
    /// </summary>
    public partial class App : Application {
        /// <summary>
        /// Starts the LabCore UI bootstrapper, which loads the modules the app.config lists and
        /// shows the main view.
        /// </summary>
        private void OnStartup(object sender, StartupEventArgs e) {
            new Telvimex.LabCore.UI.Renderer.UIBootstrapper().Startup();
        }
    }
}
