/*
 * Holds one archived audit event for XmlSerializer. Each scalar property maps to a child element
 * of the same name, and the participant objects are nested in a ParticipantObjects wrapper element
 * with one ParticipantObject element per item.
 */
namespace Telvimex.LabCore.ArchiveViewer.AuditTrail
{
    using System;
    using System.Collections.ObjectModel;
    using System.Xml.Serialization;
    using Telvimex.LabCore.ArchiveViewer.AuditTrail.ParticipantObjects;

    /// <summary>
    /// An audit trail event as archived: who did what, where and when, with its outcome and the
    /// objects it changed.
    /// </summary>
    [Serializable]
    [XmlRoot("ArchiveLogEvent")]
    public class ArchiveLogEvent
    {
        public ArchiveLogEvent()
        {
            // The collection is created up front, so an event that is built in code, or read from
            // XML without that element, has an empty collection instead of null.
            this.ParticipantObjects = new Collection<ParticipantObject>();
        }

        [XmlElement("EventTime")]
        public DateTime EventTime { get; set; }

        [XmlElement("EventCode")]
        public string EventCode { get; set; }

        [XmlElement("AuditEventCode")]
        public string AuditEventCode { get; set; }

        [XmlElement("Message")]
        public string Message { get; set; }

        [XmlElement("IssuedBy")]
        public string IssuedBy { get; set; }

        [XmlElement("ControlUnitId")]
        public string ControlUnitId { get; set; }

        [XmlElement("Source")]
        public string Source { get; set; }

        [XmlElement("SensitiveData")]
        public bool SensitiveData { get; set; }

        [XmlElement("Location")]
        public string Location { get; set; }

        [XmlElement("TechnicalDetails")]
        public string TechnicalDetails { get; set; }

        /// <summary>
        /// XmlSerializer writes an enum value as its member name, or its XmlEnum name if one is
        /// given, not as a number.
        /// </summary>
        [XmlElement("AuditOutcomeIndicator")]
        public AuditOutcomeIndicator AuditOutcomeIndicator { get; set; }

        [XmlArray("ParticipantObjects")]
        [XmlArrayItem("ParticipantObject")]
        public Collection<ParticipantObject> ParticipantObjects { get; set; }
    }
}
