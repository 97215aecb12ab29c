using Resources = Telvimex.LabCore.ArchiveViewer.UI.Resources;

namespace Telvimex.LabCore.ArchiveViewer.UI.Portlets.Tabs
{
    /// <summary>
    /// Tab for the about callout window
    /// </summary>
    public class AboutTab :
        Telvimex.LabCore.UI.AboutCallout.IAboutTab
    {
        #region Attributes

        private object content;

        #endregion

        #region C'tors
        /// <summary>
        /// Initializes a new instance of the <see cref="AboutTab" /> class.
        /// </summary>
        public AboutTab()
        {
            // Read once with the culture current at construction; a later culture change does not
            // update the header.
            Header = Resources.Labels.About_String;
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
                    // Built on the first read and reused afterwards. The view model holds only
                    // static properties, so a new instance carries no state of its own.
                    content = new AboutTabView() { DataContext = new AboutTabViewModel() };
                }
                return content;
            }
            set
            {
                // Assigning null makes the next read build a fresh view.
                content = value;
            }
        }

        #endregion //Public Properties
    }
}
