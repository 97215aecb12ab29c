namespace Telvimex.LC120.InstrumentManagerModule.Interface.Constants
{
  /// <summary>
  /// Event topic names
  /// </summary>
  public class EventTopicNames : Telvimex.LC120.Infrastructure.Interface.Constants.EventTopicNames
  {
    /// <summary>
    /// Published with the experiment files the user chose in the Instrument Manager, for the shell
    /// to open (EventArgs&lt;OpenExperiementsFromInstrumentManagerEventArgs&gt;).
    /// </summary>
    public const string OpenExperimentsFromInstrument = "OpenExperimentsFromInstrument";
  }
}
