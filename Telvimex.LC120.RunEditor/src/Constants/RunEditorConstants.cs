namespace Telvimex.LC120.RunEditor.Constants
{
    /// <summary>
    /// Contains mnemonics related to RunEditor module.
    /// </summary>
    public sealed class RunEditorConstants
    {
        public const string RunEditorTitle = "Run Editor";

        /// <summary>
        /// Menu caption and title are the same text.
        /// </summary>
        public const string WorkspaceMenuCaption = RunEditorTitle;

        private RunEditorConstants() { }


    }
}
