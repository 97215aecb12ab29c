/*
 * Archived user message record that XmlSerializer fills from an ArchiveUserMessageLogEvent
 * element, each property from the child element of the same name; every value except EventTime is
 * kept as plain text.
 */
namespace Telvimex.LabCore.ArchiveViewer.UserMessage.EntityProvider
{
    using System;
    using System.Xml.Serialization;

    /// <summary>
    /// A message shown to a user, as archived.
    /// </summary>
    [Serializable]
    [XmlRoot("ArchiveUserMessageLogEvent")]
    public class ArchiveUserMessageLogEvent
    {
        [XmlElement("EventTime")]
        public DateTime EventTime { get; set; }

        [XmlElement("MessageCode")]
        public string MessageCode { get; set; }

        [XmlElement("Message")]
        public string Message { get; set; }

        [XmlElement("Severity")]
        public string Severity { get; set; }

        [XmlElement("Status")]
        public string Status { get; set; }

        [XmlElement("User")]
        public string User { get; set; }
    }
}
