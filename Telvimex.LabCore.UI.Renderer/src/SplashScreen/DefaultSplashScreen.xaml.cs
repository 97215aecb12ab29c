using System.Windows.Controls;


namespace Telvimex.LabCore.UI.Renderer.SplashScreen
{
    /// <summary>
    /// Default splash screen shown when application starts
    /// </summary>
    public partial class DefaultSplashScreen : UserControl
    {
        /// <summary>
        /// Constructs an instance of <see cref="DefaultSplashScreen" /> class
        /// </summary>
        public DefaultSplashScreen()
        {
            // Loads the markup from DefaultSplashScreen.xaml. Without this call the control shows
            // none of it.
            InitializeComponent();
        }
    }
}
