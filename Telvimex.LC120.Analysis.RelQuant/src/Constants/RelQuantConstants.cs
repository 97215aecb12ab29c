namespace Telvimex.LC120.Analysis.RelQuant.Constants
{
    /// <summary>
    /// Constants for identifying this module.
    /// </summary>
    internal class RelQuantConstants
    {
        /// <summary>
        /// Unique quantification module id used to identify all quantification modules.
        /// </summary>
        public const string ModuleId = "RelQuant";
    }
}
