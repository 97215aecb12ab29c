namespace Telvimex.LC120.Analysis.RelQuant.Constants
{
    /// <summary>
    /// Defines the well known event topic names for the relation quantification module.
    /// </summary>
    public class EventTopicNames : Telvimex.LC120.Infrastructure.Interface.Constants.EventTopicNames
    {
     
    }
}
