/*
 * Module-local event topic name constants, inheriting every name from the shared infrastructure
 * EventTopicNames class.
 */
namespace Telvimex.LC120.Analysis.EndpointGenotyping.Constants
{
    public class EventTopicNames : Telvimex.LC120.Infrastructure.Interface.Constants.EventTopicNames
    {
    }
}
