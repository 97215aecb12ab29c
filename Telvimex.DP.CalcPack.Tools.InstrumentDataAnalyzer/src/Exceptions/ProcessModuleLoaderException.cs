using System;
using System.Runtime.Serialization;

namespace Telvimex.DP.CalcPack.Tools.InstrumentDataAnalyzer.Exceptions
{
  /// <summary>
  /// This Exception occures if the loading of the processing module fails
  /// </summary>
  [Serializable]
  public class ProcessModuleLoaderException : Exception
  {
    /// <summary>
    /// Constructor
    /// </summary>
    public ProcessModuleLoaderException()
    {
    }

    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="info"></param>
    /// <param name="context"></param>
    protected ProcessModuleLoaderException(SerializationInfo info, StreamingContext context)
      : base(info, context)
    {
    }

    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="errorMessage"></param>
    public ProcessModuleLoaderException(string errorMessage) : base(errorMessage)
    {
    }

    /// <summary>
    ///   Constructor
    /// </summary>
    /// <param name="errorMessage"></param>
    /// <param name="innerEx"></param>
    public ProcessModuleLoaderException(string errorMessage, Exception innerEx) : base(errorMessage, innerEx)
    {
    }
  }
}
