/*
 * Makes the infrastructure command name constants available under this module's namespace, adding
 * none of its own.
 */
using Telvimex.LC120.Infrastructure.Interface.Constants;

namespace Telvimex.LC120.SampleEditor.Interface.Constants
{
    public class CommandNames : global::Telvimex.LC120.Infrastructure.Interface.Constants.CommandNames
    {
    }
}
