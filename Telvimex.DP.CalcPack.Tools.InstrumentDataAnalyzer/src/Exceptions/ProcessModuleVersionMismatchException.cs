using System;
using System.Runtime.Serialization;

namespace Telvimex.DP.CalcPack.Tools.InstrumentDataAnalyzer.Exceptions
{
  /// <summary>
  /// Exception while loading process modules, wherein the expected versions mismatch, as compared to the referenced
  /// version in ADF
  /// </summary>
  [Serializable]
  public class ProcessModuleVersionMismatchException : Exception
  {
    /// <summary>
    /// Name of the ProcessModule
    /// </summary>
    public string Name { get; private set; }

    /// <summary>
    /// Expected version of the ProcessModule
    /// </summary>
    public string ExpectedVersion { get; private set; }

    /// <summary>
    /// Current version of the ProcessModule
    /// </summary>
    public string CurrentVersion { get; private set; }

    
    /// <summary>
    ///  Constructor
    /// </summary>
    public ProcessModuleVersionMismatchException()
    {
    }

    /// <summary>
    ///  Constructor
    /// </summary>
    public ProcessModuleVersionMismatchException(String ex)
      : base(ex)
    {
    }

    /// <summary>
    ///   Constructor
    /// </summary>
    /// <param name="ex"></param>
    /// <param name="inner"></param>
    public ProcessModuleVersionMismatchException(String ex, Exception inner) : base(ex, inner)
    {
    }

    /// <summary>
    ///   Constructor
    /// </summary>
    /// <param name="info"></param>
    /// <param name="context"></param>
    protected ProcessModuleVersionMismatchException(SerializationInfo info, StreamingContext context)
      : base(info, context)
    {
    }

    /// <summary>
    /// Create a ProcessModuleVersionMismatchException
    /// </summary>
    /// <param name="name">The name of the failed Module</param>
    /// <param name="currentVersion">The version of the failed module found in the assembly</param>
    /// <param name="expectedVersion">The version of the failed module that is expected. This is typically configured in the ADF</param>
    /// <param name="errorMessage">Additional exception information</param>
    public ProcessModuleVersionMismatchException(string name, string currentVersion, string expectedVersion,
                                                 string errorMessage) : base(errorMessage)
    {
      // This constructor fills the module details; the other constructors leave Name and both
      // versions null.
      Name = name;
      CurrentVersion = currentVersion;
      ExpectedVersion = expectedVersion;
    }

    #region ISerializable Members

    /// <summary>
    /// Standard exception serializer override
    /// </summary>
    /// <param name="info">Standard serialize info</param>
    /// <param name="context">Standard streaming context</param>
    public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
    {
      // The extra fields are written after the base data under these key names; the protected
      // deserializing constructor does not read them back, so a deserialized instance has them
      // null.
      base.GetObjectData(info, context);
      info.AddValue("CurrentVersion", CurrentVersion);
      info.AddValue("ExpectedVersion", ExpectedVersion);
      info.AddValue("Name", Name);
    }

    #endregion
  }
}
