using Telvimex.LabCore.UI.Renderer.ToolBarArea;

namespace Telvimex.LabCore.ArchiveViewer.UI.Portlets
{
    /// <summary>
    /// Header <see cref="ToolBarItemViewModel" /> for the Home portlet.
    /// </summary>
    public class HomePortletHeaderViewModel : ToolBarItemViewModel
    {
        #region C'TORS

        /// <summary>
        /// Initializes a new instance of the <see cref="HomePortletHeaderViewModel"/> class.
        /// </summary>
        /// <param name="toolBarModel">The tool bar model.</param>
        public HomePortletHeaderViewModel(IToolBarModel toolBarModel)
            : base(toolBarModel)
        {
        }
        #endregion //C'TORS
    }
}
