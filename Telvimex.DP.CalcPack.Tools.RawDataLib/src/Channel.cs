using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Telvimex.DP.CalcPack.Tools.RawDataLib;

namespace Telvimex.DP.CalcPack.Tools.RawDataLib
{
    /// <summary>
    /// Represents a channel for a specific combination of excitation and emission filter.
    /// </summary>
    [Serializable]
    public class Channel
    {
        /// <summary>
        /// List of all measurement types
        /// </summary>
        readonly private Dictionary< PcrMeasurementType, MeasurementType > measurementTypes;

        /// <summary>
        /// Initializes a new instance of the <see cref="Channel"/> class.
        /// </summary>
        public Channel()
        {
            measurementTypes = new Dictionary<PcrMeasurementType, MeasurementType>();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Channel"/> class.
        /// </summary>
        /// <param name="excitationFilterId">The id of the excitation filter.</param>
        /// <param name="emissionFilterId">The id of the emission filter.</param>
        public Channel(int excitationFilterId, int emissionFilterId)
            : this()
        {
            ExcitationFilterId = excitationFilterId;
            EmissionFilterId = emissionFilterId;
        }

        [XmlAttribute]
        public int EmissionFilterId { get; set; }

        [XmlAttribute]
        public int ExcitationFilterId { get; set; }

        /// <summary>
        /// XmlSerializer round-trips the dictionary through this array property; the key is rebuilt
        /// from each item's Type.
        /// </summary>
        [XmlArray(IsNullable = false), XmlArrayItem(IsNullable = false)]
        public MeasurementType[] MeasurementTypes
        {
            get
            {
                return Utilities<MeasurementType>.ConvertToArray(measurementTypes);
            }
            set
            {
                // Clearing first makes a null value leave the channel with no measurement types.
                measurementTypes.Clear();
                if (value != null)
                {
                    // A duplicate Type among the values throws on Add, unlike Program, which
                    // replaces channels with the same filter pair.
                    foreach (MeasurementType measurement in Utilities<MeasurementType>.Convert(value))
                    {
                        measurementTypes.Add(measurement.Type, measurement);
                    }
                }
            }
        }

        /// <summary>
        /// Method to add a measurement type to the channel object
        /// </summary>
        /// <param name="measurementType">The measurement type.</param>
        public void AddMeasurementType(MeasurementType measurementType)
        {
            if (measurementType != null)
            {
                // Throws if this type is already present; there is no replace path, so each
                // PcrMeasurementType occurs at most once.
                measurementTypes.Add(measurementType.Type, measurementType);
            }
        }

        /// <summary>
        /// Return a type of measurement.
        /// </summary>
        /// <param name="type">The measurement type.</param>
        /// <returns>A <see cref="MeasurementType"/></returns>
        public MeasurementType MeasurementType(PcrMeasurementType type)
        {
            // The lookup is keyed by the enum value, so each kind of measurement has one entry per
            // channel.
            return Utilities<MeasurementType>.Item<PcrMeasurementType>(type, measurementTypes);
        }
    }
}
