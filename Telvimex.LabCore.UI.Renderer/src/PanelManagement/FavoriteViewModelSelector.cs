/*
 * Finds the favorites-capable view model of the slot that is currently active and expanded,
 * leaving ActiveViewFavoriteModel null when there is no such slot or no candidate.
 */
namespace Telvimex.LabCore.UI.Renderer.PanelManagement
{
    using System.Collections.Generic;
    using System.Linq;
    using Telvimex.LabCore.UI.Renderer.Favorites;
    using Telvimex.LabCore.UI.ViewModelInteraction;

    internal class FavoriteViewModelSelector : IFavoriteViewModelSelector
	{
		public IViewModelWithFavoriteSupport ActiveViewFavoriteModel { get; private set; }

		

		public void UpdateBreadcrumbTrail(PanelSlotList slotList)
		{
			// Only the first slot that is both active and expanded counts; an active but collapsed
			// slot clears the selection.
			var panelSlot = slotList.FirstOrDefault(s => s.IsActive && s.Contents.SlotSettings.Visibility == PanelSlotVisibility.Expanded);

            if (panelSlot != null)
            {
                this.ActiveViewFavoriteModel = ExtractViewModelSupportInstance(panelSlot.Contents.PresentationData);
            }
            else
            {
                this.ActiveViewFavoriteModel = null;
            }
		}

	    internal static IViewModelWithFavoriteSupport ExtractViewModelSupportInstance(UI.Navigation.IPresentationData presentationData) {
            if (presentationData == null)
            {
                return null;
            }

            var view = presentationData.Content?.Value;
            // Candidates are tried in order: the view, then the model, then the first matching
            // peer. A null Peers collection counts as empty.
            var result = view as IViewModelWithFavoriteSupport ??
                         presentationData.Model as IViewModelWithFavoriteSupport ??
                         GetPeersOrEmpty(presentationData).FirstOrDefault();

            return result;
        }

        private static IEnumerable<IViewModelWithFavoriteSupport> GetPeersOrEmpty(UI.Navigation.IPresentationData presentationData) {
	            return (presentationData.Peers ?? Enumerable.Empty<object>()).OfType<IViewModelWithFavoriteSupport>();
        }
	}
}
