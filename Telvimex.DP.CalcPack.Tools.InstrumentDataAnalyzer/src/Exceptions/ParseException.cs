using System;
using System.Runtime.Serialization;

namespace Telvimex.DP.CalcPack.Tools.InstrumentDataAnalyzer.Exceptions
{
  /// <summary>
  /// Parsing Exception
  /// </summary>
  [Serializable]
  public class ParseException : Exception
  {
    /// <summary>
    ///   Constructor
    /// </summary>
    public ParseException()
    {
    }

    /// <summary>
    ///   Constructor
    /// </summary>
    /// <param name="errorMessage"></param>
    public ParseException(string errorMessage)
      : base(errorMessage)
    {
    }

    /// <summary>
    ///   Constructor
    /// </summary>
    /// <param name="errorMessage"></param>
    /// <param name="innerEx"></param>
    public ParseException(string errorMessage, Exception innerEx) : base(errorMessage, innerEx)
    {
        
    }

    /// <summary>
    ///   Constructor
    /// </summary>
    /// <param name="info"></param>
    /// <param name="context"></param>
    protected ParseException(SerializationInfo info, StreamingContext context)
      : base(info, context)
    {
    }
  }
}
