namespace Telvimex.LC120.RunEditor.Interface.RunEditorConfiguration
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using System.Linq;
    using System.Xml.Serialization;
    using Telvimex.LC120.RunEditor.Interface.ExperimentDefinition;

    ///<summary>
    /// <c>ChannelDefinition</c> holds a list of channels (all supported channels).
    /// </summary>
    [Serializable]
    [XmlRoot("ChannelDefinition", IsNullable = false)]
    public class ChannelDefinition : ICloneable
    {
        #region private fields

        /// <summary>
        /// Null until set or deserialized, and Clone throws while it is null.
        /// </summary>
        private Channel[] channels; // list object with defined format.
        /// <summary>
        /// This one value backs both MeasuringMode and MeasuringModeEnum, so setting either changes
        /// the other.
        /// </summary>
        private MeasuringMod measuringMode;

        #endregion private fields
        /// <summary>
        /// List of channels.
        /// </summary>
        [SuppressMessage("Microsoft.Performance", "CA1819:PropertiesShouldNotReturnArrays", Justification = "Calss is used during serialization/deserialization to/from xml.")]
        [XmlArrayItem(IsNullable = false)]
        [System.Xml.Serialization.XmlArray(IsNullable = false)]
        public Channel[] Channels
        {
            get
            {
                // Returns the stored array itself, so changes a caller makes to its elements
                // change this definition.
                return channels;
            }
            set
            {
                // Keeps the given array without copying it.
                channels = value;
            }
        }

        /// <summary>
        /// Property which returns the MeasuringMode as int.
        /// </summary>
        [XmlAttribute]
        public int MeasuringMode
        {
            get
            {
                // The XML holds this integer, for example 1 for Dynamic.
                return (int)measuringMode;
            }

            set
            {
                // Any integer is cast without a range check, so a value like 7 is stored even
                // though no member matches it.
                measuringMode = (MeasuringMod)value;
            }
        }

        /// <summary>
        /// Property to return the measuring mode as MeasuringMod enum.
        /// </summary>
        [XmlIgnore]
        public MeasuringMod MeasuringModeEnum
        {
            get
            {
                // Ignored by XML; this is the typed view of the same value that MeasuringMode
                // writes.
                return measuringMode;
            }

            set
            {
                measuringMode = value;
            }
        }

        /// <summary>
        /// Enumerator for possible measuring modes. 
        /// </summary>
        /// <remarks>
        /// Measuring mode is taken over from experiment templates.
        /// </remarks>
        [SuppressMessage("Microsoft.Design", "CA1034:NestedTypesShouldNotBeVisible", Justification = "MeasuringMod enum is tight to ChannelDefinition and therefore is nested.")]
        public enum MeasuringMod : int
        {
            /// <summary>
            /// MeasuringModDefault.
            /// </summary>
            Default = 0,

            /// <summary>
            /// MeasuringModDynamic.
            /// </summary>
            Dynamic = 1,

            /// <summary>
            /// MeasuringModManual.
            /// </summary>
            Manual = 2,

            /// <summary>
            /// The name the chart calculation uses for the manual mode: the integration time is fixed.
            /// </summary>
            MeasurementFixed = Manual,

            /// <summary>
            /// The name the run editor report uses for the manual mode: it shows the integration time.
            /// </summary>
            Endpoint = Manual,
        }

        #region ICloneable Members

        /// <summary>
        /// Return a copy of the current channel definition.
        /// </summary>
        /// <returns>Copy of the object</returns>
        public object Clone()
        {
            // Each channel is cloned into a new array, so the copy shares no Channel objects with
            // this definition.
            return new ChannelDefinition
            {
                MeasuringModeEnum = this.measuringMode,
                Channels = (channels.Select(channel => (channel.Clone() as Channel))).ToArray()
            };
        }
        #endregion
    }
}
