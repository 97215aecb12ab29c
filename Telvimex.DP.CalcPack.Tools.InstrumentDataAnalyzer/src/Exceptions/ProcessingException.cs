using System;
using System.Runtime.Serialization;

namespace Telvimex.DP.CalcPack.Tools.InstrumentDataAnalyzer.Exceptions
{
  /// <summary>
  /// ProcessingException of the calc engine
  /// </summary>
  [Serializable]
  public class ProcessingException : Exception
  {
    /// <summary>
    /// Constructor
    /// </summary>
    public ProcessingException()
    {
    }

    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="errorMessage"></param>
    public ProcessingException(string errorMessage) : base(errorMessage)
    {
    }

    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="info"></param>
    /// <param name="context"></param>
    protected ProcessingException(SerializationInfo info, StreamingContext context)
      : base(info, context)
    {
    }

    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="errorMessage"></param>
    /// <param name="innerEx"></param>
    public ProcessingException(string errorMessage, Exception innerEx) : base(errorMessage, innerEx)
    {
        
    }

  }
}
