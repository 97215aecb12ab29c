namespace Telvimex.LabCore.ArchiveViewer.Contracts
{
    using System;

    /// <summary>
    /// Class containing the description of information for an instrument.
    /// </summary>
    public class InstrumentInformation
    {
        /// <summary>
        /// Gets or sets the name of the instrument.
        /// </summary>
        /// <value>The name.</value>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the serial number for the instrument.
        /// </summary>
        /// <value>The serial number.</value>
        public string SerialNumber { get; set; }

        /// <summary>
        /// Gets or sets the manufacturer of the instrument.
        /// </summary>
        /// <value>The manufacturer.</value>
        public string Manufacturer { get; set; }

        /// <summary>
        /// Gets or sets the version for the instrument.
        /// </summary>
        /// <value>The version.</value>
        public string Version { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="InstrumentInformation"/> class.
        /// </summary>
        public InstrumentInformation()
        {
            // Defaults are empty strings so display code can read them without null checks. The
            // four-argument constructor applies no such defaults and can store nulls.
            this.Name = string.Empty;
            this.SerialNumber = string.Empty;
            this.Manufacturer = string.Empty;
            this.Version = string.Empty;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="InstrumentInformation"/> class.
        /// </summary>
        public InstrumentInformation(string name, string serialNumber, string manufacturer, string version)
        {
            this.Name = name;
            this.SerialNumber = serialNumber;
            this.Manufacturer = manufacturer;
            this.Version = version;
        }
    }
}
