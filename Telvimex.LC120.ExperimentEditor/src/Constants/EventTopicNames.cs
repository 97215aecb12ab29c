/*
 * Extends the shared event topic names with nothing of its own.
 */
namespace Telvimex.LC120.ExperimentEditor.Constants
{
    public class EventTopicNames : Interface.Constants.EventTopicNames
    {
   } 
}
