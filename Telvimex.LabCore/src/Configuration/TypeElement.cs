/*
 * Configuration element for a required .NET type, given by name in a 'type' attribute and
 * converted with TypeNameConverter. CreateProperties defines the property with a validator that
 * passes each value to the virtual ValidateConfiguredType, so subclasses can reject types.
 * ResourceTypeElement adds nothing to it.
 */
namespace Telvimex.LabCore.Configuration
{
    using System;
    using System.ComponentModel;
    using System.Configuration;

    public class TypeElement : ElementBase
    {
        public const string ConfiguredTypeProperty = "type";

        [TypeConverter(typeof (TypeNameConverter))]
        [ConfigurationProperty(ConfiguredTypeProperty, IsRequired = true)]
        public Type ConfiguredType
        {
            get { return (Type) this[ConfiguredTypeProperty]; }
            set { this[ConfiguredTypeProperty] = value; }
        }

        public string ConfiguredTypeName
        {
            get
            {
                // Gives an empty string, not null, when no type is set.
                var name = String.Empty;

                if ( this.ConfiguredType != null )
                {
                    name = this.ConfiguredType.AssemblyQualifiedName;
                }

                return name;
            }
        }

        protected override ConfigurationPropertyCollection CreateProperties()
        {
            var properties =
                new ConfigurationPropertyCollection
                {
                    CreateConfiguredTypeProperty()
                };

            return properties;
        }

        protected ConfigurationProperty CreateConfiguredTypeProperty()
        {
            var converter = new TypeNameConverter();

            var validator =
                new ActionValidator<Type>(
                    delegate(Type type)
                    {
                        this.ValidateConfiguredType(type);
                    });

            var property =
                new ConfigurationProperty(
                    ConfiguredTypeProperty,
                    typeof (Type),
                    null,
                    converter,
                    validator,
                    ConfigurationPropertyOptions.IsRequired);

            return property;
        }

        protected virtual void ValidateConfiguredType(Type configuredType)
        {
        }
    }

    public class ResourceTypeElement : TypeElement
    {
    }
}
