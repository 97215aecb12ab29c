using System.Globalization;

namespace Telvimex.LabCore.Security
{
    /// <summary>
    /// The settings that belong to a user: cultures, format, keyboard layout and whether the
    /// on-screen keyboard is hidden.
    /// </summary>
    public class PersonalSettings
    {
        /// <summary>
        /// Settings before a user has logged on: the cultures the process started with.
        /// </summary>
        public static readonly PersonalSettings Default = new PersonalSettings(
            CultureInfo.CurrentUICulture.Name, CultureInfo.CurrentUICulture.Name, null, CultureInfo.CurrentCulture.Name, false);

        public PersonalSettings(string culture, string userAssistanceCulture, string keyboardLayoutId, string format, bool isVirtualKeyboardHidden)
        {
            Culture = culture;
            UserAssistanceCulture = userAssistanceCulture;
            KeyboardLayoutId = keyboardLayoutId;
            Format = format;
            IsVirtualKeyboardHidden = isVirtualKeyboardHidden;
        }

        public string Culture { get; private set; }

        public string UserAssistanceCulture { get; private set; }

        public string KeyboardLayoutId { get; private set; }

        public string Format { get; private set; }

        public bool IsVirtualKeyboardHidden { get; private set; }
    }
}
