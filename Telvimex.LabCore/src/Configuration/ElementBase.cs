/*
 * Base for configuration elements that lazily builds its property collection and validator. Values
 * read through its indexer pass through VariableReplace.ExpandVariables, so a subclass's typed
 * properties return expanded values while the stored values stay raw. Subclasses add properties by
 * overriding CreateProperties and add element checks by overriding ValidateElement.
 */
namespace Telvimex.LabCore.Configuration
{
    using System.Configuration;

    public abstract class ElementBase : ConfigurationElement
    {
        /// <summary>
        /// Hides the ConfigurationElement indexer, so only reads that go through this type get the
        /// expansion; the setter stores the value unchanged.
        /// </summary>
        protected object this[string propertyName]
        {
            get { return VariableReplace.ExpandVariables(base[propertyName]); }
            set { base[propertyName] = value; }
        }

        ConfigurationElementProperty cachedElementProperty;
        protected override ConfigurationElementProperty ElementProperty
        {
            get
            {
                // Double-checked locking on this instance builds the validator once; the validator
                // then runs ValidateElement whenever the element is validated.
                if ( this.cachedElementProperty == null )
                {
                    lock ( this )
                    {
                        if ( this.cachedElementProperty == null )
                        {
                            var validator =
                                new ActionValidator(
                                    delegate
                                    {
                                        this.ValidateElement();
                                    });

                            this.cachedElementProperty = new ConfigurationElementProperty(validator);
                        }
                    }
                }

                return this.cachedElementProperty;
            }
        }

        protected virtual void ValidateElement()
        {
        }

        ConfigurationPropertyCollection cachedProperties;
        protected override ConfigurationPropertyCollection Properties
        {
            get
            {
                if ( this.cachedProperties == null )
                {
                    lock ( this )
                    {
                        if ( this.cachedProperties == null )
                        {
                            // Built once per instance, so later changes to what CreateProperties
                            // would return have no effect.
                            this.cachedProperties = this.CollectProperties();
                        }
                    }
                }

                return this.cachedProperties;
            }
        }

        protected ConfigurationPropertyCollection CollectProperties()
        {
            var properties = this.CreateProperties();

            // The properties the base class reports are appended after those from
            // CreateProperties.
            foreach (ConfigurationProperty property in base.Properties)
            {
                properties.Add(property);
            }

            return properties;
        }

        protected virtual ConfigurationPropertyCollection CreateProperties()
        {
            var properties = new ConfigurationPropertyCollection();

            return properties;
        }
    }
}
