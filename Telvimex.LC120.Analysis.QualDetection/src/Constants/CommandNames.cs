/*
 * Command name constants for this module, inheriting every name from the shared infrastructure
 * class and adding none.
 */
using Telvimex.LC120.Infrastructure.Interface.Constants;

namespace Telvimex.LC120.Analysis.QualDetection.Constants
{
    public class CommandNames : Infrastructure.Interface.Constants.CommandNames
    {
        #region Methods
        #endregion Methods       
    }
}
