using Telvimex.LC120.Analysis.BatchExporter.Interface.Constants;

namespace Telvimex.LC120.Analysis.BatchExporter.Constants
{
  /// <summary>
  /// Event Topic Names
  /// </summary>
  public class EventTopicNames : Interface.Constants.EventTopicNames
  {
  }
}
