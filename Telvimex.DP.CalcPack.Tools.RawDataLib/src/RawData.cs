namespace Telvimex.DP.CalcPack.Tools.RawDataLib
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Xml;
    using System.Xml.Serialization;

    /// <summary>
    /// The Raw Data of a file with measurements
    /// </summary>
    [Serializable]
    [XmlRoot(IsNullable = false)]
    public class RawData
    {
        /// <summary>
        /// dictionary holding Well objects for each Well
        /// </summary>
        private Dictionary<int, Well> wells;

        /// <summary>
        /// Initializes a new instance of the <see cref="RawData"/> class.
        /// </summary>
        public RawData()
        {
            wells = new Dictionary<int, Well>();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="RawData"/> class.
        /// </summary>
        /// <param name="version">Version information</param>
        public RawData(string version) : this()
        {
            Version = version;
        }

        /// <summary>
        /// Gets or sets ID for making reference to this raw data from derived data
        /// </summary>
        /// <value>Reference ID</value>
        [XmlAttribute]
        public string RefId { get; set; }

        /// <summary>
        /// Gets or sets Version of source data
        /// </summary>
        /// <value>Version of the alayzed data</value>
        [XmlAttribute]
        public string Version { get; set; }

        /// <summary>
        /// Gets or sets well measurements.
        /// </summary>
        /// <value> Well objects</value>
        [XmlArray(IsNullable = false)]
        [XmlArrayItem(IsNullable = false)]
        public Well[] Wells
        {
            // Each get builds a new array, so callers cannot add wells through it; use AddWell
            // instead.
            get { return Utilities<Well>.ConvertToArray(wells); }

            set
            {
                wells.Clear();

                if (value != null)
                {
                    foreach (Well well in Utilities<Well>.Convert(value))
                    {
                        // Wells are keyed by Position, so two wells with the same position throw
                        // ArgumentException while the XML is being read.
                        wells.Add(well.Position, well);
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets Collection of filter types.
        /// </summary>
        /// <value>Filter types</value>
        [XmlElement(IsNullable = false)]
        public FilterTypes FilterTypes { get; set; }

        /// <summary>
        /// Deserialize a fileinto <see cref="RawData"/> object
        /// </summary>
        /// <param name="node">
        /// XML Node
        /// </param>
        /// <returns>
        /// RawData object
        /// </returns>
        public static RawData Deserialize(XmlNode node)
        {
            if (node == null)
            {
                throw new ArgumentNullException("node");
            }

            RawData rawData;
            using (Stream stream = new MemoryStream())
            {
                using (XmlWriter xmlWriter = XmlWriter.Create(stream))
                {                    
                    // The node is first written to a memory stream so it can go through the same
                    // stream-based deserializer.
                    node.WriteTo(xmlWriter);
                    xmlWriter.Close();
                }

                // The writer leaves the stream positioned at its end, so it has to be rewound
                // before it can be read back.
                stream.Seek(0, SeekOrigin.Begin);
                rawData = Deserialize(stream);
            }

            return rawData;
        }

        /// <summary>
        /// Deserialize a file into <see cref="RawData"/> object.
        /// </summary>
        /// <param name="stream">
        /// XML stream
        /// </param>
        /// <returns>
        /// RawData object
        /// </returns>
        public static RawData Deserialize(Stream stream)
        {
            if (stream == null)
            {
                throw new ArgumentNullException("stream");
            }

            RawData rawData = null;

            XmlSerializer xmlSerializer = new XmlSerializer(typeof(RawData));
            try
            {
                // Schema or format errors surface from XmlSerializer as InvalidOperationException,
                // and these make the method return null instead of throwing.
                rawData = xmlSerializer.Deserialize(stream) as RawData;
            }
            catch (InvalidOperationException)
            {
            }

            return rawData;
        }

        /// <summary>
        /// Serialize a <see cref="RawData"/> object into a file
        /// </summary>
        /// <param name="rawData">
        /// RawData object
        /// </param>
        /// <param name="stream">
        /// File stream
        /// </param>        
        public static void Serialize(RawData rawData, Stream stream)
        {
            if (rawData == null)
            {
                throw new ArgumentNullException("rawData");
            }
            
            if (stream == null)
            {
                throw new ArgumentNullException("stream");
            }

            XmlSerializer xmlSerializer = new XmlSerializer(typeof(RawData));
            try
            {
                // Serialization failures are passed on to the caller; the stream may be left
                // empty or partly written.
                xmlSerializer.Serialize(stream, rawData);
            }
            catch (InvalidOperationException)
            {
                throw;
            }
        }

        /// <summary>
        /// get the raw data from xml node.
        /// this method is used for rawdata validations.
        /// </summary>
        /// <param name="xmlNode">xml.</param>
        /// <returns>rawdata.</returns>
        public static RawData GetRawData(XmlNode xmlNode)
        { 
            // Any failure, including a null node, gives null; the reader is not closed if
            // deserialization throws.
            try
            {
                XmlSerializer xmlSerializer = new XmlSerializer(typeof(RawData));
                XmlNodeReader rawDataReader = new XmlNodeReader(xmlNode);
                RawData rawData = xmlSerializer.Deserialize(rawDataReader) as RawData;
                rawDataReader.Close();
                return rawData;
            }
            catch
            {
                return null;
            }
        }
        /// <summary>
        /// Serialize a <see cref="RawData"/> object into a node
        /// </summary>
        /// <param name="rawData">
        /// RawData object
        /// </param>        
        /// <returns>XML node</returns>
        public static XmlNode Serialize(RawData rawData)
        {
            if (rawData == null)
            {
                throw new ArgumentNullException("rawData");
            }

            XmlNode xmlNode;

            using (Stream stream = new MemoryStream())
            {
                // If the inner Serialize fails, its exception reaches the caller before Load runs.
                Serialize(rawData, stream);

                // seek back to beginning before reading...
                stream.Seek(0, SeekOrigin.Begin);

                XmlDocument xmlDocument = new XmlDocument();
                xmlDocument.Load(stream);
                xmlNode = xmlDocument.DocumentElement;
            }

            return xmlNode;
        }
        
        /// <summary>
        /// Adds the well.
        /// </summary>
        /// <param name="well">The well.</param>
        public void AddWell(Well well)
        {
            if (well != null)
            {
                // A null well is ignored, and a Position that is already present throws.
                wells.Add(well.Position, well);
            }
        }

        /// <summary>
        /// Returns data for a well.
        /// </summary>
        /// <param name="position">well position</param>
        /// <returns>Data objects</returns>
        public Well Well(int position)
        {
            // Returns null when there is no well at this position.
            return Utilities<Well>.Item(position, wells);
        }
    }
}
