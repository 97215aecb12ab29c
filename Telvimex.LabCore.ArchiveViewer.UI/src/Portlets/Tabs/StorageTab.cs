using Resources = Telvimex.LabCore.ArchiveViewer.UI.Resources;

namespace Telvimex.LabCore.ArchiveViewer.UI.Portlets.Tabs
{
    /// <summary>
    /// Storage tab for the about callout window
    /// </summary>
    public class StorageTab :
        Telvimex.LabCore.UI.AboutCallout.IAboutTab
    {
        #region Attributes

        private object content;

        #endregion

        #region C'tors
        /// <summary>
        /// Initializes a new instance of the <see cref="StorageTab" /> class.
        /// </summary>
        public StorageTab()
        {
            // Read once at construction, so the header keeps the culture that was current then.
            Header = Resources.Labels.Storage_String;
        }
        #endregion

        #region Public Properties

        /// <summary>
        /// Gets or sets the header.
        /// </summary>
        /// <value>
        /// The header.
        /// </value>
        public string Header { get; set; }

        /// <summary>
        /// Gets the content.
        /// </summary>
        /// <value>
        /// The content.
        /// </value>
        public object Content
        {
            get
            {
                if (content == null)
                {
                    // No DataContext is set here, unlike the About tab; the view must obtain its
                    // StorageTabViewModel some other way.
                    content = new StorageTabView();
                }
                // Same instance on every read until Content is set to null.
                return content;
            }
            set
            {
                content = value;
            }
        }

        #endregion //Public Properties
    }
}
