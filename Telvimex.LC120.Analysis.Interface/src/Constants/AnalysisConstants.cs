namespace Telvimex.LC120.Analysis.Interface.Constants
{
    /// <summary>
    /// Base of the analysis modules' constants classes.
    /// </summary>
    public class AnalysisConstants
    {
    }
}
