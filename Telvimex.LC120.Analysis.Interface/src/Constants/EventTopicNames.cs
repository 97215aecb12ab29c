namespace Telvimex.LC120.Analysis.Interface.Constants
{
    /// <summary>
    /// The analysis modules' EventTopicNames; derives from the infrastructure's.
    /// </summary>
    public class EventTopicNames : Telvimex.LC120.Infrastructure.Interface.Constants.EventTopicNames
    {
    }
}
