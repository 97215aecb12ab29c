/*
 * Holds one participant object of an audit trail entry for XML serialization: its index, its id,
 * its type, its id type and its property changes. DetailReportBuilder shows the type and the id as
 * a caption.
 */
namespace Telvimex.LabCore.ArchiveViewer.AuditTrail.ParticipantObjects;

using System;
using System.Collections.ObjectModel;
using System.Xml.Serialization;

[Serializable]
public class ParticipantObject
{
    [XmlElement("Index")]
    public int Index { get; set; }

    /// <summary>
    /// Gets or sets participant object Id.
    /// </summary>
    [XmlElement("ParticipantObjectId")]
    public string ParticipantObjectId { get; set; }

    [XmlElement("ParticipantObjectType")]
    public ParticipantObjectType ParticipantObjectType { get; set; }

    [XmlElement("ParticipantObjectIdType")]
    public ParticipantObjectIdType ParticipantObjectIdType { get; set; }

    /// <summary>
    /// The changes serialize as a PropertyChanges element that wraps one PropertyChange element per
    /// entry. The value must not be null when passed to DetailReportBuilder, which reads Count
    /// directly.
    /// </summary>
    [XmlArray("PropertyChanges")]
    [XmlArrayItem("PropertyChange")]
    public Collection<PropertyChange> PropertyChanges { get; set; }
}
