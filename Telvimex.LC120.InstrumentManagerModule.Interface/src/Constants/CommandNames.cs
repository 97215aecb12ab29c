namespace Telvimex.LC120.InstrumentManagerModule.Interface.Constants
{
  /// <summary>
  /// Mediator command names 
  /// </summary>
  public class CommandNames : Telvimex.LC120.Infrastructure.Interface.Constants.CommandNames
  {
    /// <summary>
    /// Shows the Instrument Manager.
    /// </summary>
    public const string ShowInstrumentManager = "ShowInstrumentManager";
  }
}
