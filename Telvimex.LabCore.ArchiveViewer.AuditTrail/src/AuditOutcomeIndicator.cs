using System.Runtime.Serialization;

namespace Telvimex.LabCore.ArchiveViewer.AuditTrail
{
  /// <summary>
  /// Indicates whether the event completed successfully, or to what extent it completed.
  /// </summary>
  public enum AuditOutcomeIndicator
  {
    /// <summary>
    /// An event has not been assigned to this indicator.
    /// </summary>
    [EnumMember]
    None,
    /// <summary>
    /// The operation completed successfully (disregarding any applicable Product Specific Outcome Indicator codes).
    /// </summary>
    [EnumMember]
    Success,
    /// <summary>
    /// The action was not successful because some aspect of the attempted action was invalid.
    /// </summary>
    [EnumMember]
    InvalidInput,
    /// <summary>
    /// The action was not successful because some aspect of the attempted action encountered a problem, but it is
    /// not known if a repetition of the action will have a similar result.
    /// </summary>
    [EnumMember]
    ServiceError,
    /// <summary>
    /// The action was not successful for an unknown reason.
    /// </summary>
    [EnumMember]
    Failure
  }
}
