/*
 * Inherits the infrastructure CommandNames members unchanged and declares none of its own.
 */
namespace Telvimex.LC120.RunEditor.Interface.Constants
{
    public class CommandNames : Infrastructure.Interface.Constants.CommandNames
    {
    }
}
