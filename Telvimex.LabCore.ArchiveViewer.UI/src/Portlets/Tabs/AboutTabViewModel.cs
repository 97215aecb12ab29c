using Telvimex.LabCore.ArchiveViewer.Contracts;

namespace Telvimex.LabCore.ArchiveViewer.UI.Portlets.Tabs
{
    /// <summary>
    /// ViewModel for <see cref="AboutTabView"/>.
    /// </summary>
    public class AboutTabViewModel
    {        
        /// <summary>
        /// Gets the Archive Viewer version.
        /// </summary>
        /// <value>
        /// The version.
        /// </value>
        public static string ArchiveViewerVersion
        {
            get
            {
                // Static properties, read through the view model instance bound as DataContext.
                return ArchiveViewerAboutInfo.Version.ToString();
            }
        }

        /// <summary>
        /// Gets the Archive Viewer culture.
        /// </summary>
        /// <value>
        /// The culture.
        /// </value>
        public static string Culture
        {
            get
            {
                // Name of the language culture; the region below comes from a separate value.
                return ArchiveViewerAboutInfo.Language.Name;
            }
        }

        /// <summary>
        /// Gets the Archive Viewer region.
        /// </summary>
        /// <value>
        /// The region.
        /// </value>
        public static string Region
        {
            get
            {
                return ArchiveViewerAboutInfo.Region.Name;
            }
        }
    }
}
