namespace Telvimex.LabCore.Filter
{
    /// <summary>
    /// Defines the types of operations a field can take part in.
    /// </summary>
    public class FieldParameters
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="FieldParameters"/> class.
        /// </summary>
        public FieldParameters()
            : this(true, true, true)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="FieldParameters"/> class.
        /// </summary>
        /// <param name="filter">if set to <c>true</c> this instance can be filtered on.</param>
        /// <param name="group">if set to <c>true</c> this instance can be grouped on.</param>
        /// <param name="sort">if set to <c>true</c> this instance can be sorted on.</param>
        public FieldParameters(bool filter, bool group, bool sort)
        {
            // The parameterless constructor sets all three flags to true.
            this.Filter = filter;
            this.Group = group;
            this.Sort = sort;
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance can be filtered on.
        /// </summary>
        /// <value>
        ///     <c>true</c> if the field can be filtered on, <c>false</c> otherwise.
        /// </value>
        public bool Filter { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance can be sorted on.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance can be sorted on; otherwise, <c>false</c>.
        /// </value>
        public bool Sort { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance can be grouped on.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance can be grouped on; otherwise, <c>false</c>.
        /// </value>
        public bool Group { get; set; }
    }
}
