namespace Telvimex.LC120.Infrastructure.Common.Controls.Charts
{
    /// <summary>
    /// represents a bar chart dimension
    /// </summary>
    public class DimItem
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DimItem"/> class.
        /// </summary>
        /// <param name="value">The value.</param>
        public DimItem(string value)
        {
            // The value is not checked. A null or empty string is stored as given and can be
            // replaced later through the public setter.
            this.Value = value;
        }

        /// <summary>
        /// Gets or sets the value.
        /// </summary>
        /// <value>The value.</value>
        public string Value { get; set; }
    }
}
