namespace Telvimex.LC120.Infrastructure.Common.Controls.LayoutView.Settings
{
    /// <summary>
    /// The user settings of a <see cref="LayoutViewManager"/>: how many views are shown, where the
    /// splitters are and which view (with which settings) is shown in each of the four positions.
    /// </summary>
    public class UserConfigurationContainer
    {
        /// <summary>
        /// Gets or sets the number of shown views.
        /// </summary>
        public ViewsCount NumberOfShownViews { get; set; }

        /// <summary>
        /// Gets or sets the splitter positions.
        /// </summary>
        public SplitterPositions SplitterPositions { get; set; }

        /// <summary>
        /// Gets or sets the view in the first (upper left) position.
        /// </summary>
        public ViewUserSettingsContainer View1UserSettingsContainer { get; set; }

        /// <summary>
        /// Gets or sets the view in the second (upper right) position.
        /// </summary>
        public ViewUserSettingsContainer View2UserSettingsContainer { get; set; }

        /// <summary>
        /// Gets or sets the view in the third (lower left) position.
        /// </summary>
        public ViewUserSettingsContainer View3UserSettingsContainer { get; set; }

        /// <summary>
        /// Gets or sets the view in the fourth (lower right) position.
        /// </summary>
        public ViewUserSettingsContainer View4UserSettingsContainer { get; set; }

        /// <summary>
        /// Determines whether this configuration differs from the <paramref name="original"/> one.
        /// </summary>
        /// <param name="original">The original configuration, e.g. the one last saved.</param>
        /// <returns><c>true</c> if anything differs or there is no original.</returns>
        public bool HasChanged(UserConfigurationContainer original)
        {
            if (original == null || original.NumberOfShownViews != NumberOfShownViews)
            {
                return true;
            }

            if (SplitterPositions == null ? original.SplitterPositions != null : SplitterPositions.HasChanged(original.SplitterPositions))
            {
                return true;
            }

            return HasChanged(View1UserSettingsContainer, original.View1UserSettingsContainer)
                || HasChanged(View2UserSettingsContainer, original.View2UserSettingsContainer)
                || HasChanged(View3UserSettingsContainer, original.View3UserSettingsContainer)
                || HasChanged(View4UserSettingsContainer, original.View4UserSettingsContainer);
        }

        private static bool HasChanged(ViewUserSettingsContainer current, ViewUserSettingsContainer original)
        {
            return current == null ? original != null : current.HasChanged(original);
        }
    }
}
