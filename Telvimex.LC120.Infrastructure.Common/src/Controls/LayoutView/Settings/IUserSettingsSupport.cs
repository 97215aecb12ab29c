namespace Telvimex.LC120.Infrastructure.Common.Controls.LayoutView.Settings
{
    /// <summary>
    /// Provides an interface for view user settings support.
    /// </summary>
    public interface IUserSettingsSupport
    {
        /// <summary>
        /// Saves a view instance user settings. 
        /// </summary>
        /// <returns>View instance user settings.</returns>
        ViewUserSettingsBase GetUserSettings();

        /// <summary>
        /// Initializes a view user settings.
        /// </summary>
        /// <param name="viewUserSettings">The user settings.</param>
        void InitializeFromUserSettings(ViewUserSettingsBase viewUserSettings);
    }
}
