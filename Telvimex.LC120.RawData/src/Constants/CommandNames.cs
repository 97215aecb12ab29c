using Microsoft.Practices.CompositeUI.Commands;

namespace Telvimex.LC120.RawData.Constants
{
    /// <summary>
    /// All commands of the module have to be registered here.
    /// </summary>
    [CommandSetNamespaceAttribute("http://Telvimex.LC120.REVAMP.RawData/Commands")]
    public class CommandNames : Telvimex.LC120.RawData.Interface.Constants.CommandNames
    {
    }
}
