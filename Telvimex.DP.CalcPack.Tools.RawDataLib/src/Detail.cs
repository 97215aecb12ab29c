namespace Telvimex.DP.CalcPack.Tools.RawDataLib
{
    using System;
    using System.Xml.Serialization;

    /// <summary>
    /// Measurement details are extra items such as R2, R511, R520 of Light Cycler 480
    /// </summary>
    [Serializable]
    public class Detail
    {
        #region Public Properties

        /// <summary>
        /// Gets or sets key
        /// </summary>
        /// <value>Key string</value>
        [XmlAttribute]
        public string Key { get; set; }

        /// <summary>
        /// Gets or sets value
        /// </summary>
        /// <value>Detail</value>
        public string Value { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="Detail"/> class.
        /// Create new instance.
        /// </summary>
        public Detail()
        {

        }
        #endregion
    }
}
