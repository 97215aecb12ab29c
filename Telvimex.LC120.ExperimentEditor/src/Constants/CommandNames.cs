/*
 * Groups the command names that the experiment editor module adds to the shared infrastructure
 * set.
 */
namespace Telvimex.LC120.ExperimentEditor.Constants
{
    public class CommandNames : Interface.Constants.CommandNames
    {
        #region constants

        /// <summary>
        /// Command name the editor contributes on top of the inherited command names.
        /// </summary>
        public const string OpenNotesCommand = "OpenNotesCommand";

        #endregion
    }
}
