/*
 * Holds the analysis module's string constants: its tab title, module id and workspace menu
 * caption, each "Analysis".
 */
using AnalysisConstantsInterface = Telvimex.LC120.Analysis.Interface.Constants.AnalysisConstants;

namespace Telvimex.LC120.Analysis.Constants
{
    internal class AnalysisConstants : AnalysisConstantsInterface
    {
        public const string AnalysisTitle = "Analysis";
        public const string ModuleId = "Analysis";
        public const string WorkspaceMenuCaption = "Analysis";
    }
}
