using Telvimex.LC120.Infrastructure.Interface.Constants;
namespace Telvimex.LC120.Reports.Interface.Constants
{
    /// <summary>
    /// Topics for events produced/consumed by this application module
    /// </summary>
    public class EventTopicNames : Infrastructure.Interface.Constants.EventTopicNames
    {

    }
}
