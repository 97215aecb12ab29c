namespace Telvimex.LC120.Analysis.Interface.Constants
{
    /// <summary>
    /// The analysis modules' CommandNames; derives from the infrastructure's.
    /// </summary>
    public class CommandNames : Telvimex.LC120.Infrastructure.Interface.Constants.CommandNames
    {
    }
}
