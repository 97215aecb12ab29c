using System;
using System.Runtime.Serialization;

namespace Telvimex.LabCore.Filter
{
    /// <summary>
    /// Describes a field of an entity as filters, sorting and grouping see it: the entity and field
    /// types (assembly qualified), the property name and the text shown for it.
    /// </summary>
    [DataContract(Namespace = Contracts.Namespace, Name = "FieldMetadata")]
    public class FieldMetadata : Operand
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="FieldMetadata" /> class from a field
        /// description; the field can be filtered, sorted and grouped.
        /// </summary>
        /// <param name="fieldDescription">The field description.</param>
        public FieldMetadata(FieldDescription fieldDescription)
        {
            Guard.ArgumentIsNotNull(fieldDescription, "fieldDescription");

            EntityTypeQualifiedName = fieldDescription.EntityType.AssemblyQualifiedName;
            FieldTypeQualifiedName = fieldDescription.FieldType.AssemblyQualifiedName;
            FieldName = fieldDescription.FieldName;
            DisplayText = fieldDescription.DisplayText;
            NestedFieldPropertyMetadata = CreatePropertyPath(fieldDescription.EntityType, fieldDescription.FieldName);
            Filter = true;
            Sort = true;
            Group = true;
        }

        /// <summary>
        /// The properties to follow from the entity to the field (the field name may be a dotted
        /// path), or null where the entity type has no such properties (the field is then known
        /// by its name only, as a column is).
        /// </summary>
        private static FieldPropertyMetadata CreatePropertyPath(Type entityType, string fieldName)
        {
            FieldPropertyMetadata first = null;
            FieldPropertyMetadata last = null;
            Type type = entityType;
            foreach (string propertyName in fieldName.Split('.'))
            {
                var property = type.GetProperty(propertyName);
                if (property == null)
                {
                    return null;
                }

                var step = new FieldPropertyMetadata { FieldName = propertyName, FieldTypeQualifiedName = property.PropertyType.AssemblyQualifiedName };
                if (first == null)
                {
                    first = step;
                }
                else
                {
                    last.NestedFieldPropertyMetadata = step;
                }

                last = step;
                type = property.PropertyType;
            }

            return first;
        }

        /// <summary>
        /// Gets or sets the assembly qualified name of the entity type that has the field.
        /// </summary>
        [DataMember(Name = "EntityTypeQualifiedName", IsRequired = true)]
        public string EntityTypeQualifiedName { get; set; }

        /// <summary>
        /// Gets or sets the assembly qualified name of the field's type.
        /// </summary>
        [DataMember(Name = "FieldTypeQualifiedName", IsRequired = true)]
        public string FieldTypeQualifiedName { get; set; }

        /// <summary>
        /// Gets or sets the property name of the field.
        /// </summary>
        [DataMember(Name = "FieldName", IsRequired = true)]
        public string FieldName { get; set; }

        /// <summary>
        /// Gets or sets the text shown for the field.
        /// </summary>
        [DataMember(Name = "DisplayText")]
        public string DisplayText { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether a date field compares by day only.
        /// </summary>
        [DataMember(Name = "IsDateOnly")]
        public bool IsDateOnly { get; set; }

        /// <summary>
        /// Gets or sets the path of properties from the entity to the field.
        /// </summary>
        [DataMember(Name = "NestedFieldPropertyMetadata")]
        public FieldPropertyMetadata NestedFieldPropertyMetadata { get; set; }

        /// <summary>
        /// Gets or sets the operators offered for the field (null for those of its type).
        /// </summary>
        [DataMember(Name = "Operators")]
        public OperatorCollection Operators { get; set; }

        /// <summary>
        /// Gets or sets the values offered for the field.
        /// </summary>
        [DataMember(Name = "DefaultValues")]
        public DefaultValueCollection DefaultValues { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether a value other than the offered ones may be entered.
        /// </summary>
        [DataMember(Name = "ValueListEditable")]
        public bool ValueListEditable { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the field can be filtered.
        /// </summary>
        [DataMember(Name = "Filter")]
        public bool Filter { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the field can be sorted.
        /// </summary>
        [DataMember(Name = "Sort")]
        public bool Sort { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the field can be grouped.
        /// </summary>
        [DataMember(Name = "Group")]
        public bool Group { get; set; }

        /// <summary>
        /// Returns the text shown for the field.
        /// </summary>
        public override string ToString()
        {
            return DisplayText;
        }
    }

    /// <summary>
    /// One step of the path from an entity to a nested field: the property to follow and its type.
    /// </summary>
    [DataContract(Namespace = Contracts.Namespace, Name = "FieldPropertyMetadata")]
    public class FieldPropertyMetadata
    {
        /// <summary>
        /// Gets or sets the property name.
        /// </summary>
        [DataMember(Name = "FieldName", IsRequired = true)]
        public string FieldName { get; set; }

        /// <summary>
        /// Gets or sets the assembly qualified name of the property's type.
        /// </summary>
        [DataMember(Name = "FieldTypeQualifiedName", IsRequired = true)]
        public string FieldTypeQualifiedName { get; set; }

        /// <summary>
        /// Gets or sets the next step of the path (null at the field itself).
        /// </summary>
        [DataMember(Name = "NestedFieldPropertyMetadata")]
        public FieldPropertyMetadata NestedFieldPropertyMetadata { get; set; }
    }

    /// <summary>
    /// What a field is: the entity type that has it, its type, its property name and display text.
    /// </summary>
    public class FieldDescription
    {
        public FieldDescription(Type entityType, Type fieldType, string fieldName, string displayText)
        {
            Guard.ArgumentIsNotNull(entityType, "entityType");
            Guard.ArgumentIsNotNull(fieldType, "fieldType");
            Guard.ArgumentIsNotNullOrEmpty(fieldName, "fieldName");

            EntityType = entityType;
            FieldType = fieldType;
            FieldName = fieldName;
            DisplayText = displayText;
        }

        public Type EntityType { get; private set; }

        public Type FieldType { get; private set; }

        public string FieldName { get; private set; }

        public string DisplayText { get; private set; }
    }
}
