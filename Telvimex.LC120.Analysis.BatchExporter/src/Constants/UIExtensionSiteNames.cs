using Telvimex.LC120.Analysis.BatchExporter.Interface.Constants;

namespace Telvimex.LC120.Analysis.BatchExporter.Constants
{
  /// <summary>
  /// UI Extension Site Names
  /// </summary>
  public class UIExtensionSiteNames : Interface.Constants.UIExtensionSiteNames
  {
  }
}
