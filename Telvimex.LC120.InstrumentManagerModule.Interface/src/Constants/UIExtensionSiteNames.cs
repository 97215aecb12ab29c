namespace Telvimex.LC120.InstrumentManagerModule.Interface.Constants
{
  /// <summary>
  /// Names of extension sites exposed by instrument manager
  /// </summary>
  public class UIExtensionSiteNames : Telvimex.LC120.Infrastructure.Interface.Constants.UIExtensionSiteNames
  {
  }
}
