/*
 * Hides sensitive content in the active work-area presentations and the expanded toolbar portlets.
 * Each model implementing ISensitiveInformationAware is first asked to mask itself, and if it
 * declines, its view is collapsed instead. Masked models and collapsed views are recorded so that
 * UnmaskSensitiveInformation can reverse them and then empty both lists.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Telvimex.LabCore.UI.Navigation;

namespace Telvimex.LabCore.UI.Renderer
{
    // Masks the visibility status of content which is marked as IsSensitive.
    // Active work area views and expanded portlets whose models cannot mask themselves are collapsed instead.
    public class SensitiveInformationMaskingService : ISensitiveInformationMaskingService
    {
        private readonly IMainViewInformationProvider mainViewProvider;
        /// <summary>
        /// Views this service collapsed itself, so unmasking makes only these visible again.
        /// </summary>
        private readonly IList<FrameworkElement> hiddenViews;
        /// <summary>
        /// Models whose own MaskSensitiveInformation returned true, waiting for
        /// UnmaskSensitiveInformation.
        /// </summary>
        private readonly IList<ISensitiveInformationAware> maskedModels;
        private readonly ToolBarArea.IToolBarModel toolBarModel;

        /// <summary>
        /// Each read re-queries the provider and snapshots the result with ToList, so the list
        /// reflects the presentations active at that moment.
        /// </summary>
        private IEnumerable<IPresentationData> ActiveWorkareaViews =>
            this.mainViewProvider.ActivePresentations.ToList();

        private IEnumerable<ISensitiveInformationAware> ActiveWorkareaModels =>
            this.ActiveWorkareaViews.Select(v => v.Model).OfType<ISensitiveInformationAware>().ToList();

        /// <summary>
        /// Only expanded toolbar items whose content is a FrameworkElement count; their DataContext
        /// supplies the portlet model.
        /// </summary>
        private IEnumerable<FrameworkElement> ActivePortletViews =>
            this.toolBarModel.Items.Where(i => (i.IsExpanded) && (i.ItemContent != null))
                .Select(i => i.ItemContent).OfType<FrameworkElement>().ToList();

        private IEnumerable<ISensitiveInformationAware> ActivePortletModels =>
            this.ActivePortletViews.Select(v => v.DataContext).OfType<ISensitiveInformationAware>().ToList();

        /// <summary>
        /// Recomputed on every read: true if any active work-area model or expanded-portlet model
        /// reports sensitive content.
        /// </summary>
        public bool ContainsSensitiveInformation =>
            ActiveWorkareaModels.Any(vm => vm.ContainsSensitiveInformation) ||
            ActivePortletModels.Any(vm => vm.ContainsSensitiveInformation); 


        public SensitiveInformationMaskingService(IMainViewInformationProvider mainViewProvider, ToolBarArea.IToolBarModel toolBarModel)
        {
            Guard.ArgumentIsNotNull(mainViewProvider, () => mainViewProvider);
            Guard.ArgumentIsNotNull(toolBarModel, () => toolBarModel);

            this.mainViewProvider = mainViewProvider;
            this.toolBarModel = toolBarModel;

            this.hiddenViews = new List<FrameworkElement>();
            this.maskedModels = new List<ISensitiveInformationAware>();
        }

        public bool MaskSensitiveInformation()
        {
            // Both steps are assigned to locals before combining, so portlets are always processed
            // even when the work area has nothing to mask.
            bool shouldMask = MaskWorkAreaViews();
            bool portletsShouldMask = MaskPortletViews();

            // When the visible part of the application should be masked, then take in account the portlet 
            // masking information as well.
            return shouldMask ? portletsShouldMask : false;
        }

        /// <summary>
        /// Models are asked to unmask before the collapsed views are made visible again.
        /// </summary>
        public void UnmaskSensitiveInformation()
        {
            this.UnmaskSensititveInformationSections();
            this.UnmaskCollapsedViews();
        }

        /// <summary>
        /// Returns true if at least one model masked itself; views whose model does not implement
        /// ISensitiveInformationAware are left untouched.
        /// </summary>
        private bool MaskWorkAreaViews()
        {
            bool shouldMask = false;

            foreach (var activeView in ActiveWorkareaViews)
            {
                var model = activeView.Model as ISensitiveInformationAware;

                if (model != null)
                {
                    if (model.MaskSensitiveInformation())
                    {
                        this.maskedModels.Add(model);
                        shouldMask = true;
                    }
                    else
                    {
                        this.CollapseFullContent(activeView);
                    }
                }
            }

            return shouldMask;
        }

        private bool MaskPortletViews()
        {
            bool shouldMask = false;

            foreach (var activeView in ActivePortletViews)
            {
                var model = activeView.DataContext as ISensitiveInformationAware;

                if (model != null)
                {
                    if (model.MaskSensitiveInformation())
                    {
                        this.maskedModels.Add(model);
                        shouldMask = true;
                    }
                    else
                    {
                        this.CollapseView(activeView);
                    }
                }
            }

            return shouldMask;
        }

        /// <summary>
        /// Only content whose Lazy value already exists is collapsed, so content that was never
        /// created is not forced to load.
        /// </summary>
        private void CollapseFullContent(IPresentationData activeView)
        {
            var lazy = activeView.Content;

            if (lazy.IsValueCreated)
            {
                // Content that is not a FrameworkElement becomes null here, and CollapseView then
                // ignores it.
                var content = lazy.Value as FrameworkElement;

                this.CollapseView(content);
            }
        }

        private void CollapseView(FrameworkElement view)
        {
            // Only visible views are collapsed and recorded. A view that was already hidden is
            // therefore not made visible on unmask, and no view is recorded twice.
            if ((view != null) && (view.Visibility == Visibility.Visible))
            {
                view.Visibility = Visibility.Collapsed;
                this.hiddenViews.Add(view);
            }
        }

        private void UnmaskSensititveInformationSections()
        {
            foreach (var maskedVm in this.maskedModels)
            {
                maskedVm.UnmaskSensitiveInformation();
            }

            // Clearing prevents a later unmask from calling the same models again.
            this.maskedModels.Clear();
        }

        private void UnmaskCollapsedViews()
        {
            foreach (var collapsedView in this.hiddenViews)
            {
                collapsedView.Visibility = Visibility.Visible;
            }

            // The list is emptied so the next masking cycle starts from nothing.
            this.hiddenViews.Clear();
        }
    }
}
