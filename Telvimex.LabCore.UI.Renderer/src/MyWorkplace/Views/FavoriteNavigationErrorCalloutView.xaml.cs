/*
 * Code-behind for the favorite navigation error callout. It registers the control for view lookup
 * under LookupName and only loads its markup.
 */
using System.Windows.Controls;
using Telvimex.LabCore.UI.Controls.ViewModels;
using Telvimex.LabCore.UI.Services;

namespace Telvimex.LabCore.UI.Renderer.MyWorkplace.Views
{
    /// <summary>
    /// Interaction logic for FavoriteNavigationErrorCalloutView.xaml
    /// </summary>
    [View(LookupName)]
    public partial class FavoriteNavigationErrorCalloutView : UserControl
    {
        /// <summary>
        /// Name passed to TryResolveView by MyWorkplaceRootViewModel to obtain this view.
        /// </summary>
        internal const string LookupName = "FavoriteNavigationError";

        public FavoriteNavigationErrorCalloutView()
        {
            InitializeComponent();
        }
    }
}
