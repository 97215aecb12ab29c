/*
 * Collects fixed strings for the shell module: its module id, the default name for a new
 * experiment, file dialog filters and extensions for LC96 experiment and RDML files, and a folder
 * name.
 */
namespace Telvimex.LC120.Infrastructure.Shell.Constants
{
    internal class ShellConstants
    {
        public const string ModuleId = "Shell";

        public const string NewExperimentName = "New Experiment";
        /// <summary>
        /// Filters follow the Windows Forms FileDialog.Filter syntax: each entry is a
        /// "description|patterns" pair, and '|' also separates the entries. Patterns inside one
        /// entry are separated by ';', so this filter has two entries.
        /// </summary>
        public const string NewFromExistingFileFilter = "LC96 Experiments (*.lc96; *.lc96u; *.lc96p)|*.lc96; *.lc96u; *.lc96p|RDML files (*.rdml; *.rdm)|*.rdml; *.rdm";


        public const string OpenFileDialogFilter =
                                                  "LC96 Experiments (*.lc96; *.lc96u; *.lc96p)|*.lc96; *.lc96u; *.lc96p|RDML files (*.rdml; *.rdm)|*.rdml; *.rdm";

        /// <summary>
        /// The full save filter offers processed, unprocessed and RDML. Each variant below drops
        /// one of the two experiment kinds and keeps RDML.
        /// </summary>
        public const string SaveFileDialogFilter = "LC96 Experiment - processed (*.lc96p)|*.lc96p|LC96 Experiment - unprocessed (*.lc96u)|*.lc96u|RDML file (*.rdml; *.rdm)|*.rdml; *.rdm";
        public const string SaveFileDialogFilterProcessed = "LC96 Experiment - processed (*.lc96p)|*.lc96p|RDML file (*.rdml; *.rdm)|*.rdml; *.rdm";
        public const string SaveFileDialogFilterUnprocessed = "LC96 Experiment - unprocessed (*.lc96u)|*.lc96u|RDML file (*.rdml; *.rdm)|*.rdml; *.rdm";

        /// <summary>
        /// Extensions carry a leading dot and match the filter patterns above. RDML is accepted
        /// under both .rdml and .rdm.
        /// </summary>
        public const string SavingExtensionProcessed = ".lc96p";
        public const string SavingExtensionUnProcessed = ".lc96u";
        public const string SavingExtensionRdml = ".rdml";
        public const string SavingExtensionRdm = ".rdm";

        public const string DesiredPathNotFoundSubstitutiveFolderName = "LightCycler 96";
    }
}
