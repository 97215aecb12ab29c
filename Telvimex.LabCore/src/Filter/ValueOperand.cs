using System.Runtime.Serialization;

namespace Telvimex.LabCore.Filter
{
    /// <summary>
    /// Represents an operand whose operand value is a primitive value.
    /// </summary>
    [DataContract(Namespace = Contracts.Namespace, Name = "ValueOperand")]
    public class ValueOperand : Operand
    {
        /// <summary>
        /// Holds either a non-enum value exactly as given, or an enum already converted to its int
        /// value.
        /// </summary>
        private object internalValue;

        /// <summary>
        /// Initializes a new instance of the <see cref="ValueOperand" /> class.
        /// </summary>
        /// <param name="value">The primitive value.</param>
        /// <param name="fieldTypeQualifiedName">
        /// The fully qualified name of the type of the <see cref="FieldMetadata" />.
        /// </param>
        public ValueOperand(object value, string fieldTypeQualifiedName)
        {
            // The cast unboxes directly to int, so it only succeeds for enums whose underlying
            // type is int. An enum backed by byte or long throws InvalidCastException.
            if (value != null && value.GetType().IsEnum)
            {
                // convert enum to int, if a enum type is passed in
                Value = (int)value;
            }
            else
            {
                // Null and non-enum values are stored unchanged, and null is allowed.
                Value = value;
            }

            // The field type is kept as a name because the int value alone no longer says which
            // enum it came from.
            FieldTypeQualifiedName = fieldTypeQualifiedName;
        }

        /// <summary>
        /// Gets the value that is applied to the filter expression.
        /// </summary>
        [DataMember(Name = "Value", IsRequired = true)]
        public object Value
        {
            get
            {
                return this.internalValue;
            }

            set
            {
                // The serializer sets the value through this property, so the conversion to int
                // applies to deserialized values as well as values set in code. Red.Value = 2 for
                // an int enum, for example.
                if (value != null && value.GetType().IsEnum)
                {
                    // This throws InvalidCastException for enums not backed by int, as in the
                    // constructor.
                    this.internalValue = (int)value;
                }
                else
                {
                    this.internalValue = value;
                }
            }
        }

        /// <summary>
        /// Gets or sets the fully qualified name of the type of the <see cref="FieldMetadata" />.
        /// </summary>
        [DataMember(Name = "FieldTypeQualifiedName", IsRequired = true)]
        public string FieldTypeQualifiedName { get; set; }
    }
}
