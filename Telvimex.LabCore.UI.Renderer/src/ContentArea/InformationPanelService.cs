/*
 * Opens and closes a side information panel by writing layout, content and visibility onto one
 * shared SidebarViewModel, which raises a change notification for each property written. Opening
 * and closing always write the same three properties, so the model ends in a complete open or
 * closed state.
 */
using System.Windows;
using Telvimex.LabCore.ComponentModel;
using Telvimex.LabCore.Dispatching;
using Telvimex.LabCore.UI.Renderer.ContentTargetArea;
using static Telvimex.LabCore.Guard;

namespace Telvimex.LabCore.UI.Renderer.ContentArea
{
    public class InformationPanelService : IInformationPanelService
    {
        private readonly SidebarViewModel _sidebarViewModel;

        public InformationPanelService(SidebarViewModel sidebarViewModel)
        {
            ArgumentIsNotNull(sidebarViewModel, () => sidebarViewModel);

            _sidebarViewModel = sidebarViewModel;
        }

        public void OpenInformationPanel(object content)
        {
            // A star size takes space relative to other star-sized parts of the same grid, so 0.5
            // gives this part half the share of a 1* part.
            _sidebarViewModel.Width = new GridLength(0.5, GridUnitType.Star);
            _sidebarViewModel.Content = content;
            _sidebarViewModel.Visibility = Visibility.Visible;
        }

        public void CloseInformationPanel()
        {
            _sidebarViewModel.Width = new GridLength(0, GridUnitType.Auto);
            // Clearing Content drops the model's reference to the previous panel content.
            _sidebarViewModel.Content = null;
            _sidebarViewModel.Visibility = Visibility.Collapsed;
        }
    }
    public class SidebarViewModel : ObservableObject
    {
        private object content;
        public object Content
        {
            get { return content; }
            set
            {
                content = value;
                // The notification is raised on every set, even when the new value equals the old
                // one.
                OnPropertyChanged(() => Content);
            }
        }

        /// <summary>
        /// These field defaults match what CloseInformationPanel writes, so the panel starts closed
        /// without any call.
        /// </summary>
        private GridLength width = new GridLength(0, GridUnitType.Auto);
        public GridLength Width
        {
            get { return width; }
            set
            {
                width = value;
                OnPropertyChanged(() => Width);
            }
        }

        private Visibility visibility = Visibility.Collapsed;
        public Visibility Visibility
        {
            get { return visibility; }
            set
            {
                visibility = value;
                OnPropertyChanged(() => Visibility);
            }
        }
    }
}
