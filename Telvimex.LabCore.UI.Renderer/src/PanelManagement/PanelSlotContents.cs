/*
 * Holds what a panel slot displays: presentation data, navigation data, a lifecycle state, slot
 * settings and a breadcrumb, with visibility derived from the settings.
 */
namespace Telvimex.LabCore.UI.Renderer.PanelManagement
{
    using Telvimex.LabCore.UI.Navigation;

    public class PanelSlotContents : IPanelSlotContents
    {
        public PanelSlotContents()
        {
            // Every instance starts Uninitialized with its own settings object, and object
            // initializers then overwrite what they need.
            this.SlotSettings = new PanelSlotSettings();
            this.LifecycleState = LifecycleState.Uninitialized;
        }

        public PanelSlotContents(
            IPresentationData presentationData,
            NavigationData navigationData,
            PanelSlotSettings slotSettings,
            IBreadcrumbNode breadcrumb) : this()
        {
            this.PresentationData = presentationData;
            this.NavigationData = navigationData;
            // Replaces the default settings from the chained constructor, so passing null here
            // leaves the slot reporting Collapsed.
            this.SlotSettings = slotSettings;
            this.Breadcrumb = breadcrumb;
        }

        public IPresentationData PresentationData { get; internal set; }

        public NavigationData NavigationData { get; internal set; }

        public LifecycleState LifecycleState { get; internal set; }

        public PanelSlotSettings SlotSettings { get; private set; }

        public IBreadcrumbNode Breadcrumb { get; internal set; }

        PanelSlotVisibility IPanelSlotContents.Visibility
        {
            // Null settings map to Collapsed instead of throwing.
            get { return this.SlotSettings == null ? PanelSlotVisibility.Collapsed : this.SlotSettings.Visibility; }
        }

        protected PanelSlotVisibility Visibility
        {
            get { return ((IPanelSlotContents)this).Visibility; }
        }
    }
}
