using System;

namespace Telvimex.LabCore.ArchiveViewer.UI.Portlets
{
    /// <summary>
    /// Implementation of the <see cref="Telvimex.LabCore.UI.Renderer.ToolBarArea.ToolBarItemBase"/> corresponding to the Home portlet.
    /// </summary>
    public class HomeToolBarItem : Telvimex.LabCore.UI.Renderer.ToolBarArea.ToolBarItemBase
    {
        #region ATTRIBUTES

        /// <summary>
        /// Factories rather than instances, so each header or content request builds its view model
        /// when the toolbar asks for it, not when this item is constructed.
        /// </summary>
        private readonly Func<HomePortletContentViewModel> contentViewModel;
        private readonly Func<HomePortletHeaderViewModel> headerViewModel;

        #endregion //ATTRIBUTES

        #region C'TORS
        /// <summary>
        /// Initializes a new instance of the <see cref="HomeToolBarItem"/> class.
        /// </summary>
        /// <param name="contentViewModel">The content view model.</param>
        /// <param name="headerViewModel">The header view model.</param>
        /// <exception cref="System.ArgumentException">If <paramref name="contentViewModel" /> is <c>null</c></exception>
        /// <exception cref="System.ArgumentException">If <paramref name="headerViewModel" /> is <c>null</c></exception>
        public HomeToolBarItem(Func<HomePortletContentViewModel> contentViewModel, Func<HomePortletHeaderViewModel> headerViewModel)
        {
            // Both factories are checked here so a missing registration fails at construction
            // instead of later, when the toolbar first renders the item.
            Guard.ArgumentIsNotNull(contentViewModel, () => contentViewModel);
            Guard.ArgumentIsNotNull(headerViewModel, () => headerViewModel);

            this.contentViewModel = contentViewModel;
            this.headerViewModel = headerViewModel;
        }

        #endregion //C'TORS

        #region PROTECTED METHODS

        /// <summary>
        /// Fills the <see cref="Telvimex.LabCore.UI.Renderer.ToolBarArea.ToolBarItemBase.HeaderContent" /> during <see cref="Telvimex.LabCore.UI.Renderer.ToolBarArea.ToolBarItemBase.CreateHeaderContent" /> execution.
        /// </summary>
        protected override object CreateHeaderContent()
        {
            // Calls the factory on every invocation; any caching of the header is left to the base
            // class.
            return headerViewModel();
        }

        /// <summary>
        /// Fills the <see cref="Telvimex.LabCore.UI.Renderer.ToolBarArea.ToolBarItemBase.ItemContent" /> during <see cref="Telvimex.LabCore.UI.Renderer.ToolBarArea.ToolBarItemBase.CreateItemContent" /> execution.
        /// </summary>
        protected override object CreateItemContent()
        {
            // Same as the header: a new content view model each time this is called, unless the
            // factory itself returns a shared instance.
            return contentViewModel();
        }

        #endregion //PROTECTED METHODS

        #region PUBLIC PROPERTIES

        /// <summary>
        /// Indicates if the current <see cref="Telvimex.LabCore.UI.Renderer.ToolBarArea.ToolBarItemBase" /> can be locked. <br/>
        /// When a <see cref="Telvimex.LabCore.UI.Renderer.ToolBarArea.ToolBarLockerViewModel" /> is locked, all the Lockable <see cref="Telvimex.LabCore.UI.Renderer.ToolBarArea.ToolBarItemBase" />s becomes unlockable. Once unlocked, only the Lockable <see cref="Telvimex.LabCore.UI.Renderer.ToolBarArea.ToolBarItemBase" />s will become lockable again.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance is lockable; otherwise, <c>false</c>.
        /// </value>
        public override bool IsLockable
        {
            get
            {
                // The Home entry never takes part in toolbar locking, so locking other items
                // leaves it unchanged.
                return false;
            }
        }

        /// <summary>
        /// The category of the current <see cref="Telvimex.LabCore.UI.Renderer.ToolBarArea.ToolBarItemBase"/>. 
        /// </summary>
        /// <value>The category. See <see cref="Telvimex.LabCore.UI.Renderer.ToolBarItemCategory"/> for the allowed options</value>
        /// <remarks>There can be only one category of a type that is not <see cref="Telvimex.LabCore.UI.Renderer.ToolBarItemCategory.Generic"/> active at the same time.</remarks>
        public override Telvimex.LabCore.UI.Renderer.ToolBarItemCategory Category
        {
            get
            {
                // Generic, so it can be active alongside any other category without displacing it.
                return Telvimex.LabCore.UI.Renderer.ToolBarItemCategory.Generic;
            }
        }

        #endregion //PUBLIC PROPERTIES        
    }
}
