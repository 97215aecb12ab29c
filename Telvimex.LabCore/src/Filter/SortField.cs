using System.Runtime.Serialization;

namespace Telvimex.LabCore.Filter
{
    /// <summary>
    /// Represents an ascending or descending sort field.
    /// </summary>
    [DataContract]
    public class SortField
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SortField" /> class.
        /// </summary>
        /// <param name="fieldMetadata">The field metadata.</param>
        /// <param name="ascending">if set to <c>true</c> [ascending].</param>
        public SortField(FieldMetadata fieldMetadata, bool ascending)
        {
            // No null check here. Deserialization bypasses this constructor, and IsRequired only
            // demands that the element be present, so a null can still arrive.
            this.FieldMetadata = fieldMetadata;
            // True sorts ascending and false sorts descending; the serialized Ascending element
            // must always be present.
            this.Ascending = ascending;
        }

        /// <summary>
        /// Gets or sets the field metadata.
        /// </summary>
        /// <value>The field metadata.</value>
        [DataMember(Name = "FieldMetadata", IsRequired = true)]
        public FieldMetadata FieldMetadata { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether ascending sorting is in effect.
        /// </summary>
        /// <value><c>true</c> if <c>true</c> [ascending]; otherwise, <c>false</c>.</value>
        [DataMember(Name = "Ascending", IsRequired = true)]
        public bool Ascending { get; set; }
    }
}
