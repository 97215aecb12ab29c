namespace Telvimex.LabCore.UI.Renderer.ToolBarArea.DefaultContent.ItemHeaderViews
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for AssistanceToolBarItemHeader.xaml
    /// </summary>
    public partial class AssistanceToolBarItemHeader : UserControl
    {
        #region Constructors and Destructors 

        /// <summary>
        ///     Initializes a new instance of the <see cref="AssistanceToolBarItemHeader" /> class.
        /// </summary>
        public AssistanceToolBarItemHeader()
        {
            // Loads the header's XAML; the generated fields for named elements stay null until
            // this has run.
            this.InitializeComponent();
        }

        #endregion

    }
}
