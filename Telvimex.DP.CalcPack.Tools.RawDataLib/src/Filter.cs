namespace Telvimex.DP.CalcPack.Tools.RawDataLib
{
    using System;
    using System.Xml.Serialization;

    /// <summary>
    /// Excitation or Emission Filter
    /// </summary>
    [Serializable]
    public class Filter
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="Filter"/> class.
        /// </summary>
        public Filter()
        {
        }
        
        /// <summary>
        /// Initializes a new instance of the <see cref="Filter"/> class.
        /// Create new instance.
        /// </summary>
        /// <param name="id">
        /// Filter id.
        /// </param>
        public Filter(int id)
        {
            // The Id is the dictionary key in FilterTypes and the lookup key used by channels, so
            // it has to be unique within each filter list.
            Id = id;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Filter"/> class.
        /// Create new instance
        /// </summary>
        /// <param name="id">
        /// Filter id.
        /// </param>
        /// <param name="name">
        /// Filter name.
        /// </param>
        public Filter(int id, string name)
            : this(id)
        {
            Name = name;
        }

        /// <summary>
        /// Gets or sets identifier for any optical compoenent
        /// </summary>
        /// <value>Filter Id</value>
        [XmlAttribute]
        public int Id { get; set; }

        /// <summary>
        /// Gets or sets name of the composanet
        /// </summary>
        /// <value>Filter name</value>
        [XmlAttribute]
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets position of the filter of filter wheel
        /// or poistion if the filter is in automated machine
        /// </summary>
        /// <value>Filter position</value>
        public int Position { get; set; }

        /// <summary>
        /// Gets or sets the wave lenfth of the filter
        /// measured in nanometers
        /// </summary>
        /// <value>Wavelength in Nanometer</value>
        public double WaveLength { get; set; }
    }
}
