using System;
using System.Runtime.Serialization;

namespace Telvimex.DP.CalcPack.Tools.InstrumentDataAnalyzer.Exceptions
{
  /// <summary>
  /// Reporter Exception
  /// </summary>
  [Serializable]
  public class ReportingException : Exception
  {
    /// <summary>
    ///  Constructor
    /// </summary>
    public ReportingException()
    {
    }

    /// <summary>
    ///  Constructor
    /// </summary>
    /// <param name="errorMessage"></param>
    public ReportingException(string errorMessage) : base(errorMessage)
    {
    }

    /// <summary>
    ///   Constructor
    /// </summary>
    /// <param name="errorMessage"></param>
    /// <param name="innerEx"></param>
    public ReportingException(string errorMessage, Exception innerEx) : base(errorMessage, innerEx)
    {

    }
    /// <summary>
    ///   Constructor
    /// </summary>
    /// <param name="info"></param>
    /// <param name="context"></param>
    protected ReportingException(SerializationInfo info, StreamingContext context) : base(info, context)
    {

    }
  }
}
