using Telvimex.LC120.RunEditor.Interface.Constants;

namespace Telvimex.LC120.RunEditor.Constants
{
    /// <summary>
    /// Definition of event topic names.
    /// </summary>
    public class EventTopicNames : Telvimex.LC120.RunEditor.Interface.Constants.EventTopicNames
    {
    }
}
