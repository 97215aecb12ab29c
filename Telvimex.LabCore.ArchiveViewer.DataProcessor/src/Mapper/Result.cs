namespace Telvimex.LabCore.ArchiveViewer.DataProcessor.Mapper
{
    using System;
    using System.Collections.ObjectModel;
    using System.Xml.Serialization;

    /// <summary>
    /// A processing result as archived: the sample it belongs to, its general items, run times,
    /// the consumables and reagents used and the flags raised.
    /// </summary>
    [Serializable]
    [XmlRoot("Result")]
    public class Result
    {
        public Result()
        {
            this.GeneralItems = new Collection<GeneralItem>();
            this.Consumables = new Collection<ConsumableItem>();
            this.Reagents = new Collection<ReagentItem>();
            this.Flags = new Collection<FlagItem>();
            this.TransferredFlags = new Collection<FlagItem>();
        }

        [XmlElement("SampleId")]
        public string SampleId { get; set; }

        [XmlElement("RunStart")]
        public DateTime? RunStart { get; set; }

        [XmlElement("RunEnd")]
        public DateTime? RunEnd { get; set; }

        [XmlElement("DoorOpen")]
        public DateTime? DoorOpen { get; set; }

        [XmlArray("GeneralItems")]
        [XmlArrayItem("GeneralItem")]
        public Collection<GeneralItem> GeneralItems { get; set; }

        [XmlArray("Consumables")]
        [XmlArrayItem("Consumable")]
        public Collection<ConsumableItem> Consumables { get; set; }

        [XmlArray("Reagents")]
        [XmlArrayItem("Reagent")]
        public Collection<ReagentItem> Reagents { get; set; }

        [XmlArray("Flags")]
        [XmlArrayItem("Flag")]
        public Collection<FlagItem> Flags { get; set; }

        [XmlArray("TransferredFlags")]
        [XmlArrayItem("Flag")]
        public Collection<FlagItem> TransferredFlags { get; set; }
    }

    /// <summary>
    /// A named value of a result.
    /// </summary>
    [Serializable]
    public class GeneralItem
    {
        [XmlAttribute("Name")]
        public string Name { get; set; }

        [XmlAttribute("Value")]
        public string Value { get; set; }
    }

    /// <summary>
    /// A consumable used for a result.
    /// </summary>
    [Serializable]
    public class ConsumableItem
    {
        [XmlAttribute("Type")]
        public string Type { get; set; }

        [XmlAttribute("SerialNumber")]
        public string SerialNumber { get; set; }

        [XmlAttribute("LotNumber")]
        public string LotNumber { get; set; }

        [XmlAttribute("ExpirationDate")]
        public DateTime ExpirationDate { get; set; }
    }

    /// <summary>
    /// A reagent used for a result.
    /// </summary>
    [Serializable]
    public class ReagentItem
    {
        [XmlAttribute("Name")]
        public string Name { get; set; }

        [XmlAttribute("SerialNumber")]
        public string SerialNumber { get; set; }

        [XmlAttribute("LotNumber")]
        public string LotNumber { get; set; }

        [XmlAttribute("ExpirationDate")]
        public DateTime ExpirationDate { get; set; }
    }

    /// <summary>
    /// A flag raised for a result.
    /// </summary>
    [Serializable]
    public class FlagItem
    {
        [XmlAttribute("Flag")]
        public string Flag { get; set; }

        [XmlAttribute("Description")]
        public string Description { get; set; }

        [XmlAttribute("Severity")]
        public string Severity { get; set; }
    }

    /// <summary>
    /// Formats values of results the way the details and reports show them.
    /// </summary>
    public static class DisplayFormatExtensions
    {
        /// <summary>
        /// Formats a time stamp as general date and time of the current culture.
        /// </summary>
        public static string ConvertToDisplayFormat(this DateTime value)
        {
            return value.ToString("G", System.Globalization.CultureInfo.CurrentCulture);
        }
    }
}
