using System.Runtime.Serialization;

namespace Telvimex.LabCore.Filter
{
    /// <summary>
    /// Defines a column in the filter builder.
    /// </summary>
    [DataContract]
    public class ConfigColumnDefinition
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ConfigColumnDefinition">ConfigColumnDefinition</see> class.
        /// </summary>
        /// <param name="displayName">The display name.</param>
        /// <param name="bindingName">The binding name.</param>
        /// <param name="isImmutable"><c>True</c> if ConfigColumnDefinition is Immutable.</param>
        public ConfigColumnDefinition(string displayName, string bindingName, bool isImmutable)
        {
            DisplayName = displayName;
            // ColumnName is the only DataMember. DisplayName and IsImmutable are not serialized
            // and come back null and false after deserialization.
            ColumnName = bindingName;
            IsImmutable = isImmutable;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ConfigColumnDefinition">ConfigColumnDefinition</see> class.
        /// </summary>
        /// <param name="displayName">The display name.</param>
        /// <param name="bindingName">The binding name.</param>
        public ConfigColumnDefinition(string displayName, string bindingName)
            : this(displayName, bindingName, false)
        {
        }

        /// <summary>
        /// Gets or sets the display name.
        /// </summary>
        /// <value>The display name.</value>
        public string DisplayName { get; set; }

        /// <summary>
        /// Gets or sets the binding name.
        /// </summary>
        /// <value>The binding name.</value>
        [DataMember]
        public string ColumnName { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether definition can be modified or is immutable.
        /// </summary>
        /// <value><c>True</c> if is immutable.</value>
        public bool IsImmutable { get; set; }

        /// <summary>
        /// Returns a <see cref="System.String">String</see> that represents the current <see cref="System.Object">Object</see>.
        /// </summary>
        /// <returns>
        /// A <see cref="System.String">String</see> that represents the current <see cref="System.Object">Object</see>.
        /// </returns>
        public override string ToString()
        {
            // Falls back to the type name when no column name is set.
            return this.ColumnName ?? base.ToString();
        }
    }
}
