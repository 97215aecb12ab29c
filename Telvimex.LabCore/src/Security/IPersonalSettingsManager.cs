namespace Telvimex.LabCore.Security {
    using System.Globalization;


    /// <summary>
    /// This service encapsulates load/save functionality for user personal settings.
    /// For each user obtained from IIdentityProvider a different personal settings are applicable.
    /// </summary>
    public interface IPersonalSettingsManager {
        /// <summary>
        ///     The culture of the user from its personal settings. It will be provided after succesful login.
        /// </summary>
        CultureInfo CurrentUICulture { get; }
        
        /// <summary>
        /// The keyboard layout ID of the logged in user. It will be provided after successful login.
        /// </summary>
        string KeyboardLayoutId { get; }

        /// <summary>
        /// Whether the virtual keyboard is hidden for the logged-in user, from the personal
        /// settings. Like the culture, it is only meaningful after a successful login.
        /// </summary>
        bool IsVirtualKeyboardHidden { get; }

        /// <summary>
        /// Method change/set new  culture of UI and how hide/visible of virtual keyboard
        /// </summary>
        /// <param name="cultureUI">user interface culture</param>
        /// <param name="culture">Culture</param>
        /// <param name="keyboardLayoutIdParam">id of keyboard</param>
        /// <param name="isVirtualKeyboardHiddenParam">true if virtual keyboard is hidden else false</param>
        void ChangeUICultureAsync(
            CultureInfo cultureUI,
            CultureInfo culture,
            string keyboardLayoutIdParam,
            bool isVirtualKeyboardHiddenParam,
            AsyncOperationCallback callback);
    }
}
