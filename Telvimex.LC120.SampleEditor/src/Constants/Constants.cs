/*
 * Holds string constants for the sample editor: file dialog filters, the module identifier,
 * workspace captions, and an identifier and display text for each table view column.
 */
namespace Telvimex.LC120.SampleEditor.Constants
{
    /// <summary>
    /// SampleEditorTitle and WorkspaceMenuCaption hold the same text.
    /// </summary>
    internal class SampleEditorConstants
    {
        /// <summary>
        /// Filters use the description|pattern form of file dialog Filter strings, with several
        /// wildcards joined by semicolons.
        /// </summary>
        public const string ImportMp96SampleListOpenFileDialogFilter = "MP96 Sample List Files (*.xml; *.txt)|*.xml; *.txt";
        public const string ImportRealTimeReadySampleListOpenFileDialogFilter = "RealTime Ready Sample List Files (*.txt)|*.txt";
        /// <summary>
        ///  The identifier to reference the module in the ui manager.
        /// </summary>
        public const string ModuleId = "SampleEditor";

        /// <summary>
        ///  The caption of the sample editor workspace.
        /// </summary>
        public const string SampleEditorTitle = "Sample Editor";

        /// <summary>
        ///  The caption of the workspace menu entry referring to the sample editor workspace.
        /// </summary>
        public const string WorkspaceMenuCaption = "Sample Editor";
    }

    /// <summary>
    /// Each column has an Id and a Text constant. They match for Concentration, Dye, Notes, Number,
    /// Position and Color, and differ for the other six, where the Text is the longer display
    /// caption.
    /// </summary>
    internal class TableViewColumns
    {
        public const string ConcentrationColumnId = "Concentration";
        public const string ConcentrationColumnText = "Concentration";
        public const string ConditionColumnId = "Condition";
        public const string ConditionColumnText = "Condition Name";
        public const string DyeColumnId = "Dye";
        public const string DyeColumnText = "Dye";
        public const string GeneColumnId = "Gene";
        public const string GeneColumnText = "Gene Name";
        public const string NotesColumnId = "Notes";
        public const string NotesColumnText = "Notes";
        public const string NumberColumnId = "Number";
        public const string NumberColumnText = "Number";
        public const string PositionColumnId = "Position";
        public const string PositionColumnText = "Position";
        public const string PreparationNotesColumnId = "PrepNotes";
        public const string PreparationNotesColumnText = "Sample Prep Notes";
        public const string ReplicateColumnId = "Replicate";
        public const string ReplicateColumnText = "Replicate Group";
        public const string SampleNameColumnId = "SampleName";
        public const string SampleNameColumnText = "Sample Name";
        public const string SampleTypeColumnId = "SampleType";
        public const string SampleTypeColumnText = "Sample Type";
        public const string TypeColorColumnId = "Color";
        public const string TypeColorColumnText = "Color";
    }
}
