namespace Telvimex.DP.CalcPack.Tools.RawDataLib
{
    using System;
    using System.Collections.Generic;
    using System.Xml.Serialization;

    /// <summary>
    /// Measurement Series
    /// </summary>
    [Serializable]
    public class MeasurementType
    {
        /// <summary>
        /// dictionary holding Measurement objects for Channel Mesurements
        /// </summary>
        private readonly Dictionary<int, Measurement> measurements;

        /// <summary>
        /// Initializes a new instance of the <see cref="MeasurementType"/> class
        /// </summary>
        public MeasurementType()
        {
            measurements = new Dictionary<int, Measurement>();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="MeasurementType"/> class
        /// </summary>
        /// <param name="type">Pcr Measurement Type</param>
        public MeasurementType(PcrMeasurementType type)
            : this()
        {
            Type = type;
        }

        /// <summary>
        /// Gets or sets Measurement objects this Channel
        /// </summary>
        /// <value>Measurement objects</value>
        [XmlArray(IsNullable = false)]
        [XmlArrayItem(IsNullable = false)]
        public Measurement[] Measurements
        {
            // Each get builds a new array from the dictionary values, so changing the returned
            // array does not change this object; new items must go through AddMeasurement.
            get { return Utilities<Measurement>.ConvertToArray(measurements); }

            set
            {
                // Assigning replaces the whole set rather than merging, so the XML serializer's
                // single assignment defines the full contents; a null value leaves the collection
                // empty.
                measurements.Clear();

                if (value != null)
                {
                    foreach (Measurement measurement in Utilities<Measurement>.Convert(value))
                    {
                        // Entries are keyed by Sequence, so two measurements with the same
                        // sequence number make Dictionary.Add throw an ArgumentException, and the
                        // collection has already been cleared at that point.
                        measurements.Add(measurement.Sequence, measurement);
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets measurement type. <see cref="PcrMeasurementType"/>
        /// </summary>
        /// <value>Measurement type</value>
        [XmlAttribute]
        public PcrMeasurementType Type { get; set; }

        /// <summary>
        /// Adds the mesurement.
        /// </summary>
        /// <param name="measurement">The mesurement.</param>
        public void AddMeasurement(Measurement measurement)
        {
            if (measurement != null)
            {
                // A duplicate Sequence throws here too; a null measurement is silently ignored.
                measurements.Add(measurement.Sequence, measurement);
            }
        }

        /// <summary>
        /// Returns data for a measurement.
        /// </summary>
        /// <param name="sequence">Sequence number</param>
        /// <returns>Measurement data</returns>
        public Measurement Measurement(int sequence)
        {
            // Returns null when no measurement has this sequence number, rather than throwing.
            return Utilities<Measurement>.Item(sequence, measurements);
        }
    }
}
