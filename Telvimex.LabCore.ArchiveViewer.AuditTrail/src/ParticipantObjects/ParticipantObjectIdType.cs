using System.Runtime.Serialization;

namespace Telvimex.LabCore.ArchiveViewer.AuditTrail.ParticipantObjects
{
  /// <summary>
  /// The type of object that participated in an event.
  /// </summary>
  public enum ParticipantObjectIdType
  {
    /// <summary>
    /// The identifier for this participant object has not been specified.
    /// </summary>
    [EnumMember]
    None,
    /// <summary>
    /// In many cases dealing with medical systems, the MRN is the best unique identifier for a patient.
    /// </summary>
    [EnumMember]
    MedicalRecordNumber,
    /// <summary>
    /// Some systems use a very odd way to identify patients.
    /// </summary>
    [EnumMember]
    PatientNumber,
    /// <summary>
    /// Each occurrence of a Patient interacting with an Organization for a discrete service is a unique encounter.
    /// </summary>
    [EnumMember]
    EncounterNumber,
    /// <summary>
    /// Drug manufacturing and / or Insurance industry identifier.
    /// </summary>
    [EnumMember]
    EnrolleeNumber,
    /// <summary>
    /// US Social Security Number.
    /// </summary>
    [EnumMember]
    SocialSecurityNumber,
    /// <summary>
    /// Financial identifier.
    /// </summary>
    [EnumMember]
    AccountNumber,
    /// <summary>
    /// Financial identifier for guarantor of service.
    /// </summary>
    [EnumMember]
    GuarantorNumber,
    /// <summary>
    /// Specified name of a report.
    /// </summary>
    [EnumMember]
    ReportName,
    /// <summary>
    /// Specified number of a report.
    /// </summary>
    [EnumMember]
    ReportNumber,
    /// <summary>
    /// The search criteria specified. Lists of names, addresses, phone numbers, etc. should be placed here.
    /// </summary>
    [EnumMember]
    SearchCriteria,
    /// <summary>
    /// The user identifier specified.
    /// </summary>
    [EnumMember]
    UserIdentifier,
    /// <summary>
    /// There is an EVN.3 element dedicated for this kind of value, but it is seldom used by
    /// Systems. If populated, URL shall be placed here.
    /// </summary>
    [EnumMember]
    Uri
  }
}
