/*
 * Workspace name constants, inherited unchanged from the infrastructure base class.
 */
namespace Telvimex.LC120.Analysis.QualDetection.Constants
{
    public class WorkspaceNames : Infrastructure.Interface.Constants.WorkspaceNames
    { 
        #region Methods
        #endregion Methods
    }
}
