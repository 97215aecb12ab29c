namespace Telvimex.LC120.Infrastructure.Interface.BusinessEntities
{
    using System.Xml;

    /// <summary>
    /// The module data that can be saved to database.
    /// </summary>
    public class ModuleData
    {
        /// <summary>
        /// Gets or sets GeneralData.
        /// </summary>
        public XmlElement[] GeneralData { get; set; }

        /// <summary>
        /// Gets or sets CalculatedData.
        /// </summary>
        public XmlElement[] CalculatedData { get; set; }

        /// <summary>
        /// Determines if the data are not existed.
        /// </summary>
        public bool IsEmpty
        {
            get
            {
                // A null array and an empty array count the same; the data is empty only when both
                // parts have no elements, for example GeneralData null and CalculatedData of
                // length 0.
                return 
                    (this.GeneralData == null || this.GeneralData.Length == 0)
                    && (this.CalculatedData == null || this.CalculatedData.Length == 0);
            }
        }
    }
}
