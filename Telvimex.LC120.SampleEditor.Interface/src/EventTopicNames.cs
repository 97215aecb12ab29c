/*
 * Makes the infrastructure event topic name constants available under this module's namespace,
 * adding none.
 */
using Telvimex.LC120.Infrastructure.Interface.Constants;

namespace Telvimex.LC120.SampleEditor.Interface.Constants
{
    public class EventTopicNames : global::Telvimex.LC120.Infrastructure.Interface.Constants.EventTopicNames
    {
    }
}
