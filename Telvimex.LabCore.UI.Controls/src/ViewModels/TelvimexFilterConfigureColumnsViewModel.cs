namespace Telvimex.LabCore.UI.Controls.ViewModels
{
    using System.Collections.ObjectModel;
    using Filter;
    using Shortcuts;

    /// <summary>
    /// The filter design configuration of columns.
    /// </summary>
    public class TelvimexFilterConfigureColumnsViewModel : ConfigureColumnsViewModelBase
    {
        private readonly IGlobalShortcutManager shortcutManager;

        /// <summary>
        /// Initializes a new instance of the <see cref="TelvimexFilterConfigureColumnsViewModel"/> class.
        /// </summary>
        /// <param name="shortcutManager">The shortcut manager.</param>
        public TelvimexFilterConfigureColumnsViewModel(IGlobalShortcutManager shortcutManager)
        {
            Guard.ArgumentIsNotNull(shortcutManager, () => shortcutManager);

            // The checked lists start empty, so bindings never see null.
            this.CheckedAvailableColumns = new ObservableCollection<ConfigColumnDefinition>();
            this.CheckedVisibleColumns = new ObservableCollection<ConfigColumnDefinition>();

            this.shortcutManager = shortcutManager;
            // This handler fires only while no modal is open, and it is unregistered in
            // CalloutClosed.
            this.shortcutManager.RegisterEscapeHandler(this.HandleEscape, ShortcutInvocationStrategy.IfNoModalsOpen);
        }

        private void HandleEscape()
        {
            // Escape can arrive before any callout is shown, so a null callout is ignored.
            if (this.Callout != null)
            {
                this.Callout.Close();
            }
        }

        /// <summary>
        /// Performs actions after the callout has been closed.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The event arguments.</param>
        protected override void CalloutClosed(object sender, System.EventArgs e)
        {
            // Unregistering before the base close logic means a further Escape cannot reach a
            // closed callout.
            this.shortcutManager.UnregisterEscapeHandler(this.HandleEscape);

            base.CalloutClosed(sender, e);
        }
    }
}
