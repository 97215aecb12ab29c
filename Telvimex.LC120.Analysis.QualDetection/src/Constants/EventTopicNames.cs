/*
 * Event topic name constants, inheriting all topics from the infrastructure class unchanged.
 */
namespace Telvimex.LC120.Analysis.QualDetection.Constants
{
    public class EventTopicNames : Infrastructure.Interface.Constants.EventTopicNames
    {
        #region Methods
        #endregion Methods       
    }
}
