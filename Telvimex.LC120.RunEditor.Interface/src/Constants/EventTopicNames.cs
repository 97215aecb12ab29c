/*
 * Inherits the infrastructure EventTopicNames members unchanged and declares none of its own.
 */
namespace Telvimex.LC120.RunEditor.Interface.Constants
{
    public class EventTopicNames : Infrastructure.Interface.Constants.EventTopicNames
    {
    }
}
