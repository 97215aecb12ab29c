using Telvimex.LC120.Analysis.BatchExporter.Interface.Constants;

namespace Telvimex.LC120.Analysis.BatchExporter.Constants
{
  /// <summary>
  /// Command Names
  /// </summary>
  public class CommandNames : Interface.Constants.CommandNames
  {       
  }
}
