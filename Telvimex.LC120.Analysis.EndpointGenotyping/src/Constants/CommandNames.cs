/*
 * Module-local command name constants, inheriting every name from the shared infrastructure
 * CommandNames class.
 */
namespace Telvimex.LC120.Analysis.EndpointGenotyping.Constants
{
    public class CommandNames : Telvimex.LC120.Infrastructure.Interface.Constants.CommandNames
    {
    }
}
