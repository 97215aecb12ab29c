using Telvimex.LC120.RunEditor.Interface.Constants;

namespace Telvimex.LC120.RunEditor.Constants
{
    /// <summary>
    /// Definition of command names.
    /// </summary>
    public class CommandNames : Telvimex.LC120.RunEditor.Interface.Constants.CommandNames
    {
    }
}
