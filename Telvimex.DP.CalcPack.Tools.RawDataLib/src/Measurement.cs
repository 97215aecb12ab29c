namespace Telvimex.DP.CalcPack.Tools.RawDataLib
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.Remoting.Metadata.W3cXsd2001;
    using System.Xml.Serialization;

    /// <summary>
    /// Measurement. Optical reading done by a machine
    /// </summary>
    [Serializable]
    public class Measurement
    {
        /// <summary>
        /// dictionary holding Detail objects for
        /// each measurement
        /// </summary>
        private readonly Dictionary<string, Detail> details;

        /// <summary>
        /// Initializes a new instance of the <see cref="Measurement"/> class.
        /// </summary>
        public Measurement()
        {
            details = new Dictionary<string, Detail>();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Measurement"/> class
        /// </summary>
        /// <param name="sequence">Sequence of measurement</param>
        public Measurement(int sequence)
            : this()
        {
            Sequence = sequence;
        }

        /// <summary>
        /// Gets or sets Delta time elapsed. In ISO duration from start of machine.
        /// Should have the format
        /// -PnYnMnDTnHnMnS
        /// </summary>
        /// <value>Delta time in ISO duration</value>
        [XmlIgnore]
        public TimeSpan DeltaTime { get; set; }

        /// <summary>
        /// Gets or Sets Data of a Measurement
        /// </summary>
        /// <value>Value of the meaurement</value>
        public double Value { get; set; }

        /// <summary>
        /// Gets or sets Details of a measurement. Can be either primary or secondary details
        /// Based on the R2 or R511 values a measurement is normalized by.
        /// Name represent numarator in integer and denominator in power. 
        /// For example R2511 +1 = 3.16228
        /// Not supported in current release
        /// </summary>
        /// <value>Measurement details</value>
        [XmlArrayItem(IsNullable = true)]
        [XmlArray(IsNullable = false)]
        public Detail[] Details
        {
            // Each get returns a new copy of the details.
            get { return Utilities<Detail>.ConvertToArray(details); }
            set
            {
                details.Clear();

                if (value != null)
                {
                    foreach (Detail detail in Utilities<Detail>.Convert(value))
                    {
                        // Details are keyed by Key, so a duplicate key throws, and a null Key
                        // makes Dictionary.Add throw ArgumentNullException.
                        details.Add(detail.Key, detail);
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets Sequence number of a measurement
        /// </summary>
        /// <value>Measurement sequence</value>
        [XmlAttribute]
        public int Sequence { get; set; }

        /// <summary>
        /// Gets or sets Temperature if machine had a temperature device.
        /// <see cref="TemperatureSpecified"/>
        /// </summary>
        /// <value>Temperature</value>
        [XmlAttribute]
        public double Temperature { get; set; }

        /// <summary>
        /// Gets or sets Time Elapsed. ISO duration from start of machine.
        /// Should have the format
        /// -PnYnMnDTnHnMnS
        /// </summary>
        /// <value>Delta time in ISO duration</value>
        [XmlAttribute(DataType = "duration")]
        public string Time
        {
            // DeltaTime is the value that gets written, so the XML holds a normalised duration
            // string and not RawTime as it was read in.
            get { return SoapDuration.ToString(DeltaTime); }

            set
            {
                // The unparsed text is kept because the time-series mapping reads RawTime, not
                // DeltaTime.
                RawTime = value;
                // A string that is not a valid xsd:duration makes SoapDuration.Parse throw, and
                // that aborts deserialization.
                DeltaTime = SoapDuration.Parse(value);
            }
        }

        /// <summary>
        /// Gets or sets field to hold the raw time
        /// </summary>
        /// <value>Raw time</value>
        [XmlIgnore]
        public string RawTime { get; set; }

        /// <summary>
        /// Status of the measurement. If false measurement can be disregarded
        /// </summary>
        /// <value>Measurement validity</value>
        [XmlAttribute]
        public bool Validity { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether
        /// <see cref="Temperature"/> was specified or not
        /// </summary>
        /// <value>
        /// True if <see cref="Temperature"/> was specified
        /// </value>
        [XmlIgnore]
        public bool TemperatureSpecified { get; set; }

        /// <summary>
        /// Adds the detail.
        /// </summary>
        /// <param name="detail">The detail.</param>
        public void AddDetail(Detail detail)
        {
            if (detail != null)
            {
                // A null detail is ignored, and a key that is already present throws.
                details.Add(detail.Key, detail);
            }
        }

        /// <summary>
        /// Returns data for a detail.
        /// </summary>
        /// <param name="key">Key name</param>
        /// <returns>Detail data</returns>
        public Detail Detail(string key)
        {
            // Returns null for a key that is not present.
            return Utilities<Detail>.Item(key, details);
        }
    }
}
