using System;
using System.ComponentModel;
using System.Configuration;
using System.Xml;
using Microsoft.Practices.Unity;

namespace Telvimex.LabCore.Configuration
{
    /// <summary>
    /// Represents a named, strong-typed component element which has the ability to configure itself.
    /// </summary>
    public abstract class NamedComponentElement<TComponent> : ComponentElement<TComponent>, IKeyedElement, INamedElement, IPolymorphicElement, INamedUnityElement where TComponent : class
    {
        /// <summary>
        /// Configures the named component with the Unity container.
        /// </summary>
        /// <param name="container">The container.</param>
        /// <remarks>This methods makes use of the <see cref="Name"/> property as the registered name.</remarks>
        public abstract void ConfigureNamed(IUnityContainer container);

        /// <summary>
        /// Gets the key.
        /// </summary>
        /// <remarks>The <see cref="Key"/> equals the configured value of the <see cref="Name"/> property.</remarks>
        /// <value>The key.</value>
        public object Key
        {
            get
            {
                // Null until the required name attribute has been read, and the element collection
                // uses this as its lookup key.
                return Name;
            }
        }

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        [ConfigurationProperty("name", IsRequired = true, IsKey = true)]
        public string Name
        {
            get
            {
                // Reads the raw stored value, so variables in the name are not expanded here.
                return (string) this["name"];
            }

            set
            {
                this["name"] = value;
            }
        }

        /// <summary>
        /// Gets or sets the type of the element being configured.
        /// </summary>
        /// <value>The type of the element being configured.</value>
        [TypeConverter(typeof(TypeNameConverter))]
        [ConfigurationProperty("elementType")]
        public Type ElementType
        {
            get
            {
                // Resolved by TypeNameConverter; the polymorphic collection reads the same
                // attribute from the reader before creating the element.
                return (Type) this["elementType"];
            }

            set
            {
                this["elementType"] = value;
            }
        }

        /// <summary>
        /// Deserializes a configuration element from an XML stream
        /// using an XmlReader.
        /// </summary>
        /// <param name="reader">An XmlReader at the configuration element node to be deserialized.</param>
        public void Deserialize(XmlReader reader)
        {
            Guard.ArgumentIsNotNull(reader, "reader");

            // Passing false reads the full element, not only its key, which the polymorphic
            // collection needs after creating the instance itself.
            DeserializeElement(reader, false);
        }

        /// <summary>
        /// Registers the named component.
        /// </summary>
        /// <param name="container">The container.</param>
        /// <param name="injectionMembers">The injection members to configure on the registration.</param>
        /// <remarks>The type registered against is <typeparamref name="TComponent"/>. The implementing type is
        /// determined from the <see cref="TypeElement.ConfiguredTypeName"/> property.
        /// The registered name is taken from the <see cref="Name"/> property.
        /// </remarks>
        protected void RegisterNamedType(IUnityContainer container, params InjectionMember[] injectionMembers)
        {
            RegisterNamedType(container, null, injectionMembers);
        }

        /// <summary>
        /// Registers the named component.
        /// </summary>
        /// <param name="container">The container.</param>
        /// <param name="lifetimeManager">The lifetimeManager.</param>
        /// <param name="injectionMembers">The injection members to configure on the registration.</param>
        /// <remarks>The type registered against is <typeparamref name="TComponent"/>. The implementing type is
        /// determined from the <see cref="TypeElement.ConfiguredTypeName"/> property.
        /// The registered name is taken from the <see cref="Name"/> property.
        /// </remarks>
        protected void RegisterNamedType(IUnityContainer container, LifetimeManager lifetimeManager, params InjectionMember[] injectionMembers)
        {
            Guard.ArgumentIsNotNull(container, "container");

            // The name is part of the registration, so elements with different names never replace
            // one another or the unnamed default mapping.
            container.RegisterType(typeof(TComponent), ConfiguredType, Name, lifetimeManager, injectionMembers);
        }
    }
}
