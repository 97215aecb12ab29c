/*
 * Empty subclass that exposes the inherited CommandNames members under this module's namespace.
 */
namespace Telvimex.LC120.Analysis.RelQuant.Constants
{
    public class CommandNames : Telvimex.LC120.Infrastructure.Interface.Constants.CommandNames
    {
    }
}
