namespace Telvimex.LC120.InstrumentManagerModule.Interface.Constants
{
  /// <summary>
  /// Event topic names
  /// </summary>
  public class EventTopicNames : Telvimex.LC120.Infrastructure.Interface.Constants.EventTopicNames
  {
  }
}
