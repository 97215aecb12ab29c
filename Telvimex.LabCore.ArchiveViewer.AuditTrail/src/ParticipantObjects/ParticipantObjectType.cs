using System.Runtime.Serialization;

namespace Telvimex.LabCore.ArchiveViewer.AuditTrail.ParticipantObjects
{
  /// <summary>
  /// The type of object that participated in an event.
  /// </summary>
  public enum ParticipantObjectType
  {
    /// <summary>
    /// The type of object that participated in an event has not been specified.
    /// </summary>
    [EnumMember]
    None,
    /// <summary>
    /// Human, a woman or a man.
    /// </summary>
    [EnumMember]
    Person,
    /// <summary>
    /// May represent a hardware device such as a keyboard, printer or CD-ROM Reader. May also expand to include
    /// application...
    /// </summary>
    [EnumMember]
    SystemObject,
    /// <summary>
    /// A unit of people. A department, a hospital facility, a corporation, a creditor, a living population...
    /// </summary>
    [EnumMember]
    Organization,
    /// <summary>
    /// None of the above.
    /// </summary>
    [EnumMember]
    Other
  }
}
