/*
 * One changed property, given as a key, a change type, and old and new values as strings, each
 * marked as a DataMember.
 */
namespace Telvimex.LabCore.ArchiveViewer.AuditTrail.ParticipantObjects;

using System.Runtime.Serialization;

public class PropertyChange
{
    [DataMember]
    public string Key { get; set; }

    [DataMember]
    public string ChangeType { get; set; }

    [DataMember]
    public string OldValue { get; set; }

    [DataMember]
    public string NewValue { get; set; }
}
