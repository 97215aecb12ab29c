using System;
using Telvimex.LabCore.ArchiveViewer.UI.ViewModels;
using Telvimex.LabCore.ComponentModel;

namespace Telvimex.LabCore.ArchiveViewer.UI.Portlets
{
    /// <summary>
    /// View model for the content of the Home portlet.
    /// </summary>
    public class HomePortletContentViewModel : ObservableObject
    {
        /// <summary>
        /// Gets the quick search view model.
        /// </summary>
        /// <value>
        /// The quick search view model.
        /// </value>
        public QuickSearchViewModel QuickSearchViewModel { get; set; }

        /// <summary>
        /// Gets the archives container view model.
        /// </summary>
        /// <value>
        /// The archives container view model.
        /// </value>
        public ArchivesContainerViewModel ArchivesContainerViewModel { get; set; }

        /// <summary>
        /// Creates the HomePortletContentViewModel.
        /// </summary>
        /// <param name="quickSearchViewModel">The quick search view model.</param>
        /// <param name="archivesContainerViewModel">The archives container view model.</param>
        /// <exception cref="System.ArgumentNullException">If <paramref name="quickSearchViewModel" /> is <c>null</c></exception>
        /// <exception cref="System.ArgumentNullException">If <paramref name="archivesContainerViewModel" /> is <c>null</c></exception>
        public HomePortletContentViewModel(QuickSearchViewModel quickSearchViewModel, ArchivesContainerViewModel archivesContainerViewModel)
        {
            // Both children are required because the Home content binds to them directly; a null
            // here would only surface later as an empty or broken view.
            Guard.ArgumentIsNotNull(quickSearchViewModel, () => quickSearchViewModel);
            Guard.ArgumentIsNotNull(archivesContainerViewModel, () => archivesContainerViewModel);

            // The setters stay public, so later assignments can replace these instances, and null
            // is not rejected there as it is in the constructor.
            QuickSearchViewModel = quickSearchViewModel;
            ArchivesContainerViewModel = archivesContainerViewModel;
        }
    }
}
