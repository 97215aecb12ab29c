using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Practices.Unity;
using Telvimex.LabCore.Activities;
using Telvimex.LabCore.UI.Navigation;
using Telvimex.LabCore.UI.Renderer.PanelManagement;
using Telvimex.LabCore.UI.Renderer.ViewModels;
using Telvimex.LabCore.UI.Renderer.WorkArea;

namespace Telvimex.LabCore.UI.Renderer.ContentTargetArea
{
    /// <summary>
    /// <para>
    /// Calls the <see cref="IActivePanelAware"/> interface on panel view models based on
    /// whether the panel manager is attached to the panel area that is currently being shown.
    /// </para>
    /// <para>
    /// The panel manager is attached to one tab, so the panels will only be marked as active while
    /// this tab is active.
    /// </para>
    /// <para>
    /// We use an interceptor to support lazy loading of panel data.
    /// This can only be done if all panel navigations for a panel manager go through this class.
    /// </para>
    /// </summary>
    public class PanelStateNotifier : IPanelStateNotifier, IPanelManagerInterceptor
    {
        private readonly IPanelManager panelManager;
        private readonly Lazy<IForwardingNavigationTarget> navigationTarget;
        private bool isSelectedTab;
        private Dictionary<IPanelSlotContents, IPresentationData> cachedPresentationData;

        public PanelStateNotifier(IPanelManager panelManager, [Dependency("Telvimex.LabCore.UI.Renderer.Internal")]IApplicationTabModel applicationTabModel, Lazy<IForwardingNavigationTarget> navigationTarget)
        {
            Guard.ArgumentIsNotNull(panelManager, () => panelManager);
            Guard.ArgumentIsNotNull(applicationTabModel, () => applicationTabModel);
            Guard.ArgumentIsNotNull(navigationTarget, () => navigationTarget);

            this.panelManager = panelManager;
            this.navigationTarget = navigationTarget;
            // The notifier subscribes here and never unsubscribes, so the tab model keeps it alive
            // as long as the model lives.
            applicationTabModel.SelectedIndexChanged += this.ApplicationTabIndexChanged;
            // Registering makes this instance receive every change of this panel manager, which
            // the cache depends on.
            panelManager.RegisterInterceptor(this);
        }

        private void ApplicationTabIndexChanged(object sender, SelectedIndexChangedEventArgs e)
        {
            // A negative index means no tab is selected, and every panel of this manager is then
            // treated as inactive.
            if (e.SelectedIndex >= 0)
            {
                // Only the manager attached to the shown sub-target counts as selected, so panels
                // of every other tab are marked inactive. A selected index beyond SubTargets would
                // throw here.
                IsSelectedTab = this.navigationTarget.Value.SubTargets[e.SelectedIndex].PanelManager == this.panelManager;
            }
            else
            {
                IsSelectedTab = false;
            }
        }

        public bool IsSelectedTab
        {
            get
            {
                return this.isSelectedTab;
            }
            set
            {
                // Notifies only on a real change, so panels never get two activations or two
                // deactivations in a row from tab switches.
                if (this.isSelectedTab != value)
                {
                    this.isSelectedTab = value;

                    if (value)
                    {
                        this.ForEach(this.panelManager.CurrentList, a => a.IsPanelActive = true);
                    }
                    else
                    {
                        this.ForEach(this.panelManager.CurrentList, a => a.IsPanelActive = false);
                    }
                }
            }
        }

        public IActivity OnChangingActivity(PanelSlotList currentList, PanelSlotList newList, PanelSlotListDelta delta, ActionRequesters.ActionRequester requester)
        {
            // Drops any cache left from an earlier navigation, so a lookup never finds
            // presentation data of panels from another change.
            this.cachedPresentationData = null;
            return Activity.DoNothing();
        }

        public void OnChanged(PanelSlotList oldList, PanelSlotList currentList, PanelSlotListDelta delta)
        {
            Guard.ArgumentIsNotNull(oldList, () => oldList);
            Guard.ArgumentIsNotNull(currentList, () => currentList);
            Guard.ArgumentIsNotNull(delta, () => delta);

            if (this.IsSelectedTab)
            {
                // Only added panels are activated here. Panels kept from the old list are already
                // active while the tab is selected.
                this.ForEach(delta.Added, a => a.IsPanelActive = true);
            }
        }

        public void OnNavigationCompleted(PanelSlotList oldList, PanelSlotList currentList, PanelSlotListDelta delta)
        {
            Guard.ArgumentIsNotNull(oldList, () => oldList);
            Guard.ArgumentIsNotNull(currentList, () => currentList);
            Guard.ArgumentIsNotNull(delta, () => delta);

            if (this.IsSelectedTab)
            {
                // Removed panels are deactivated only after navigation completes. With lazily
                // loaded views their own presentation data may already be gone, so the cache
                // filled in OnPreparePresentationData supplies it.
                this.ForEach(delta.Removed, a => a.IsPanelActive = false);
            }

            // The cache is needed only for this single navigation and is cleared so removed panels
            // are not held in memory.
            this.cachedPresentationData = null;
        }

        private void ForEach(IEnumerable<PanelSlot> panelSlot, Action<IActivePanelAware> action)
        {
            // This method is used to enable calling IActivePanelAware on the target panels.
            // Because we started to support the lazy loading of views,
            // the presentation data may not be available at placement.
            // In that case we use the cached presentation data from interception events.
            foreach (var p in panelSlot)
            {
                if (p.Contents != null)
                {
                    // Live presentation data wins over the cache. Slots without contents, or
                    // without data in either place, are skipped silently.
                    if (p.Contents.PresentationData != null)
                    {
                        p.Contents.PresentationData.Invoke(action);
                    }
                    else if (this.cachedPresentationData != null)
                    {
                        IPresentationData presentationData;
                        if (this.cachedPresentationData.TryGetValue(p.Contents, out presentationData))
                        {
                            presentationData.Invoke(action);
                        }
                    }
                }
            }
        }

        public void OnPreparePresentationData(PanelSlotList currentList, PanelSlotList newList, PanelSlotListDelta delta)
        {
            Guard.ArgumentIsNotNull(delta, () => delta);
            // Filled before the removed panels lose their presentation data. Each entry is keyed
            // by the contents instance, and a repeated key overwrites the earlier entry.
            this.cachedPresentationData = new Dictionary<IPanelSlotContents, IPresentationData>(delta.Removed.Count);
            foreach (var p in delta.Removed)
            {
                // Removed slots with no contents or no data are left out, and ForEach then skips
                // them.
                if (p.Contents != null && p.Contents.PresentationData != null)
                {
                    this.cachedPresentationData[p.Contents] = p.Contents.PresentationData;
                }
            }
        }
    }
}
