/*
 * Binds an InstrumentInformation XML document to a Contracts.InstrumentInformation object. Each
 * element maps to a property that reads and writes straight through to a contract instance created
 * in the constructor, so deserialized values land directly in it. Unlike the entity version,
 * Version stays a plain string and is not parsed.
 */
using System;
using System.Xml.Serialization;

namespace Telvimex.LabCore.ArchiveViewer.ArchiveFileAccess
{
    [Serializable]
    [XmlRoot("InstrumentInformation")]
    public class InstrumentInformationXml
    {
        [XmlElement("Name")]
        public string Name
        {
            get => instrumentInformation.Name;
            set => instrumentInformation.Name = value;
        }

        [XmlElement("SerialNumber")]
        public string SerialNumber
        {
            get => instrumentInformation.SerialNumber;
            set => instrumentInformation.SerialNumber = value;
        }

        [XmlElement("Manufacturer")]
        public string Manufacturer
        {
            get => instrumentInformation.Manufacturer;
            set => instrumentInformation.Manufacturer = value;
        }

        [XmlElement("Version")]
        public string Version
        {
            get => instrumentInformation.Version;
            set => instrumentInformation.Version = value;
        }

        /// <summary>
        /// Returns the same instance the setters fill, so later changes through either this wrapper
        /// or the contract show in both.
        /// </summary>
        public Contracts.InstrumentInformation InstrumentInformation => instrumentInformation;

        [NonSerialized]
        private Contracts.InstrumentInformation instrumentInformation;

        public InstrumentInformationXml()
        {
            instrumentInformation = new Contracts.InstrumentInformation();
        }
    }
}
