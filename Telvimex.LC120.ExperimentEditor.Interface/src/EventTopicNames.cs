namespace Telvimex.LC120.ExperimentEditor.Interface.Constants
{
    /// <summary>
    /// This class is that one place to look to understand what events this module subscribes to and publishes.
    /// </summary>
    public class EventTopicNames : Telvimex.LC120.Infrastructure.Interface.Constants.EventTopicNames
    {
    }
}
