using System.ComponentModel.Composition;

using Telvimex.LabCore.UI.Renderer.ViewModels;


namespace Telvimex.LabCore.UI.Renderer.ToolBarArea.DefaultContent.ItemHeaderViewModels
{
    /// <summary>
    /// View-Model for the Assistance section of the Tool Bar
    /// </summary>
    [ViewModel("AssistanceToolBarItem")]
    public class AssistanceToolBarItemViewModel : ToolBarItemViewModel
    {

        /// <summary>
        /// Initializes a new instance of the View-Model
        /// </summary>
        /// <param name="toolBarModel">The shared <see cref="IToolBarModel"/></param>
        [ImportingConstructor]
        public AssistanceToolBarItemViewModel(IToolBarModel toolBarModel)
            : base(toolBarModel)
        {
            // Assigned here so that Resources is never null after construction. The public setter
            // still allows a different Messages instance to replace it later.
            Resources = new Messages();
        }

        /// <summary>
        /// Gets or sets the localized resources.
        /// </summary>
        /// <value>
        /// The localized resources.
        /// </value>
        [Localized]
        public Messages Resources { get; set; }
    }
}
