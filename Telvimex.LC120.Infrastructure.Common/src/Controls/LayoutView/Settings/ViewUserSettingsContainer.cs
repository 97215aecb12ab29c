namespace Telvimex.LC120.Infrastructure.Common.Controls.LayoutView.Settings
{
    /// <summary>
    /// The view shown in one layout position together with that view's user settings.
    /// </summary>
    public class ViewUserSettingsContainer
    {
        /// <summary>
        /// Gets or sets the id of the shown view, or <c>null</c> if the position shows no view.
        /// </summary>
        public string ShownViewId { get; set; }

        /// <summary>
        /// Gets or sets the user settings of the shown view, or <c>null</c> if the view has none.
        /// </summary>
        public ViewUserSettingsBase UserSettings { get; set; }

        /// <summary>
        /// Determines whether the shown view or its settings differ from the <paramref name="original"/>.
        /// </summary>
        /// <param name="original">The original container.</param>
        /// <returns><c>true</c> if something differs or there is no original.</returns>
        public bool HasChanged(ViewUserSettingsContainer original)
        {
            if (original == null || !string.Equals(ShownViewId, original.ShownViewId, System.StringComparison.Ordinal))
            {
                return true;
            }

            if (UserSettings == null)
            {
                return original.UserSettings != null;
            }

            return UserSettings.ContainsChanges(original.UserSettings);
        }
    }
}
