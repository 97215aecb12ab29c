using System.Configuration;
using System.Globalization;
using Microsoft.Practices.Unity;

namespace Telvimex.LabCore.Configuration
{
    /// <summary>
    /// Represents a collection of named, polymorphic elements which has the ability to configure itself.
    /// </summary>
    public abstract class NamedUnityElementCollection<TElement> : PolymorphicElementCollection<TElement>, IUnityElement where TElement : ConfigurationElement, INamedUnityElement, IPolymorphicElement, IKeyedElement, new()
    {
        private const string DefaultProperty = "default";

        /// <summary>
        /// Gets or sets the default element from the collection, if any.
        /// </summary>
        /// <value>The default element.</value>
        [ConfigurationProperty("default")]
        public string Default
        {
            get { return (string) this[DefaultProperty]; }
            set { this[DefaultProperty] = value; }
        }

        /// <summary>
        /// Is called to validate the element with the collection.
        /// </summary>
        protected override void ValidateElement()
        {
            // An empty default is allowed; a non-empty one must name an element that exists in the
            // collection.
            if (!string.IsNullOrEmpty(Default) && BaseGet(Default) == null)
            {
                throw new ConfigurationErrorsException(string.Format(CultureInfo.InvariantCulture, "Configured default element '{0}' not found.", Default));
            }
        }

        /// <summary>
        /// Configures the container with any given named elements.
        /// </summary>
        /// <param name="container">The container.</param>
        public virtual void Configure(IUnityContainer container)
        {
            Guard.ArgumentIsNotNull(container, "container");

            if (!string.IsNullOrEmpty(Default))
            {
                var element = BaseGet(Default) as TElement;
                if (element != null)
                {
                    // The default is registered unnamed first, then every element is also
                    // registered by name in the loop below, so the default ends up with both
                    // registrations.
                    element.Configure(container);
                }
                else
                {
                    // Rechecked here because Default can be changed in code after validation has
                    // run.
                    throw new ConfigurationErrorsException(string.Format(CultureInfo.InvariantCulture, "Configured default element '{0}' not found.", Default));
                }
            }

            foreach (INamedUnityElement element in this)
            {
                element.ConfigureNamed(container);
            }
        }
    }
}
