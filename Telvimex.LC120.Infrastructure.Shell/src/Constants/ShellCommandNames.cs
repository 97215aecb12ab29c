/*
 * Holds the string keys for the shell's commands: file commands such as new, open, save and close,
 * plus preferences, the startup wizard and automated export.
 */
namespace Telvimex.LC120.Infrastructure.Shell.Constants
{
    /// <summary>
    /// Each key is the value string and not the field name, so editing a value changes the key that
    /// callers match. Automated export has two keys, one for its menu item and one for its toolbar
    /// item.
    /// </summary>
    internal class ShellCommandNames
    {
        public const string CloseCommand = "CloseCommmand";
        public const string ExitCommand = "ExitCommand";
        public const string NewExperimentCommand = "NewExperimentCommand";
        public const string NewFromExistingCommand = "NewFromExistingCommand";
        public const string NewFromTelvimexTemplate = "NewFromTelvimexTemplate";
        public const string OpenCommand = "OpenCommand";
        public const string OpenDemoExperimentCommand = "OpenDemoExperimentCommand";
        public const string PreferencesCommand = "PreferencesCommand";
        public const string SaveAsCommand = "SaveAsCommand";
        public const string SaveCommand = "SaveCommmand";
        public const string ShowStartupWizard = "ShowStartupWizard";
        public const string AutomatedExportMenuItemCommand = "AutomatedExportMenuItemCommand";
        public const string AutomatedExportToolBarItemCommand = "AutomatedExportToolBarItemCommand";
    }
}
