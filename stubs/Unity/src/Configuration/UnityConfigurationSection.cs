// Stand-in for Microsoft.Practices.Unity.Configuration (Unity 2.x/3.x): the "unity" section of a
// configuration file, reduced to type registrations:
//   <unity><container><register type="..." mapTo="..." name="..." lifetime="singleton|perresolve|transient" /></container></unity>
namespace Microsoft.Practices.Unity.Configuration
{
    using System;
    using System.Configuration;

    public class UnityConfigurationSection : ConfigurationSection
    {
        [ConfigurationProperty("", IsDefaultCollection = true)]
        [ConfigurationCollection(typeof(ContainerElement), AddItemName = "container")]
        public ContainerElementCollection Containers
        {
            get { return (ContainerElementCollection)this[""]; }
        }

        /// <summary>Applies the registrations of the unnamed container.</summary>
        public IUnityContainer Configure(IUnityContainer container)
        {
            return Configure(container, string.Empty);
        }

        /// <summary>Applies the registrations of the named container.</summary>
        public IUnityContainer Configure(IUnityContainer container, string configuredContainerName)
        {
            if (container == null)
            {
                throw new ArgumentNullException("container");
            }

            // A name no container has makes this stub apply nothing and return the container;
            // Unity throws ArgumentException instead.
            foreach (ContainerElement element in Containers)
            {
                if (string.Equals(element.Name ?? string.Empty, configuredContainerName ?? string.Empty, StringComparison.Ordinal))
                {
                    foreach (RegisterElement register in element.Registrations)
                    {
                        register.Apply(container);
                    }
                }
            }

            return container;
        }
    }

    public class ContainerElementCollection : ConfigurationElementCollection
    {
        protected override ConfigurationElement CreateNewElement()
        {
            return new ContainerElement();
        }

        protected override object GetElementKey(ConfigurationElement element)
        {
            return ((ContainerElement)element).Name ?? string.Empty;
        }
    }

    public class ContainerElement : ConfigurationElement
    {
        [ConfigurationProperty("name", DefaultValue = "")]
        public string Name
        {
            get { return (string)this["name"]; }
        }

        [ConfigurationProperty("", IsDefaultCollection = true)]
        [ConfigurationCollection(typeof(RegisterElement), AddItemName = "register")]
        public RegisterElementCollection Registrations
        {
            get { return (RegisterElementCollection)this[""]; }
        }
    }

    public class RegisterElementCollection : ConfigurationElementCollection
    {
        protected override ConfigurationElement CreateNewElement()
        {
            return new RegisterElement();
        }

        protected override object GetElementKey(ConfigurationElement element)
        {
            var register = (RegisterElement)element;
            return register.TypeName + "|" + register.Name;
        }
    }

    public class RegisterElement : ConfigurationElement
    {
        [ConfigurationProperty("type", IsRequired = true)]
        public string TypeName
        {
            get { return (string)this["type"]; }
        }

        [ConfigurationProperty("mapTo", DefaultValue = "")]
        public string MapToName
        {
            get { return (string)this["mapTo"]; }
        }

        [ConfigurationProperty("name", DefaultValue = "")]
        public string Name
        {
            get { return (string)this["name"]; }
        }

        [ConfigurationProperty("lifetime", DefaultValue = "")]
        public string Lifetime
        {
            get { return (string)this["lifetime"]; }
        }

        internal void Apply(IUnityContainer container)
        {
            // Type.GetType needs assembly-qualified names outside the calling assembly and
            // mscorlib; Unity also resolves aliases and names via alias, namespace and assembly
            // elements.
            Type from = Type.GetType(TypeName, true);
            Type to = string.IsNullOrEmpty(MapToName) ? from : Type.GetType(MapToName, true);
            container.RegisterType(from, to, string.IsNullOrEmpty(Name) ? null : Name, CreateLifetime());
        }

        private LifetimeManager CreateLifetime()
        {
            // Unity also knows perthread, external and hierarchical, which throw here, and reads
            // the lifetime from a child lifetime element, not an attribute.
            switch ((Lifetime ?? string.Empty).ToLowerInvariant())
            {
                case "":
                case "transient":
                    return null;
                case "singleton":
                    return new ContainerControlledLifetimeManager();
                case "perresolve":
                    return new PerResolveLifetimeManager();
                default:
                    throw new ConfigurationErrorsException("Unknown lifetime: " + Lifetime);
            }
        }
    }
}
