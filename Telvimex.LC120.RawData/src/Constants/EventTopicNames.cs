namespace Telvimex.LC120.RawData.Constants
{
    /// <summary>
    /// Has to registers all Module localized event topics.
    /// </summary>
    public class EventTopicNames : Telvimex.LC120.RawData.Interface.Constants.EventTopicNames
    {
    }
}
