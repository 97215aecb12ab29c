namespace Telvimex.LC120.Reports.Interface.Constants
{
    /// <summary>
    /// This class stores all workspace names, which are used to
    /// specify where in the Shell the views provided by this module
    /// should appear
    /// </summary>
    public class WorkspaceNames :Infrastructure.Interface.Constants.WorkspaceNames
    {
    }
}
