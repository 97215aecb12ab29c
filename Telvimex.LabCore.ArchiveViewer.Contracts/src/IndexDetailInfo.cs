namespace Telvimex.LabCore.ArchiveViewer.Contracts
{
    /// <summary>
    /// Class containing detailed information of Index content.
    /// </summary>
    public class IndexDetailInfo
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="IndexDetailInfo"/> class.
        /// </summary>
        public IndexDetailInfo()
        {
        }

        /// <summary>
        /// Constructor with optional parameter as string.
        /// </summary>
        /// <param name="name"> The name of this index.</param>
        public IndexDetailInfo(string name)
        {
            // With no data type given, the index is treated as text.
            this.Name = name;
            this.DataType = IndexDataType.Text;
        }

        /// <summary>
        /// Constructor with parameters as string and IndexDataType.
        /// </summary>
        /// <param name="name"> The name of this index.</param>
        /// <param name="dataType"> The data type of this index.</param>
        public IndexDetailInfo(string name, IndexDataType dataType)
        {
            this.Name = name;
            this.DataType = dataType;
        }

        /// <summary>
        /// Gets or sets the name of this index.
        /// </summary>
        /// <value>The name.</value>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the data type of this index.
        /// </summary>
        /// <value>The type of the data.</value>
        public IndexDataType DataType { get; set; }

        /// <summary>
        /// Gets a value indicating whether the IndexDetailInfo enclosed is equal to the current instance object.
        /// </summary>
        /// <param name="obj"> Another object to compare to the current instance.</param>
        /// <returns> True or false Whether the IndexDetailInfo enclosed is equal to the current instance object. </returns>
        public override bool Equals(object obj)
        {
            var target = obj as IndexDetailInfo;
            if (target == null)
            {
                return false;
            }

            // Comparison is based on Name
            return string.Equals(Name, target.Name);
        }

        /// <summary>
        /// Gets the hash code of the object as a unique numeric identifier.
        /// </summary>
        /// <returns> The hash code of the object as a unique numeric identifier.</returns>
        public override int GetHashCode()
        {
            // Get instance hash code based on Name
            return Name != null ? Name.GetHashCode() : 0;
        }
    }
}
