using System;
using System.Collections;
using System.Collections.Generic;
using System.Configuration;

namespace Telvimex.LabCore.Configuration
{
    /// <summary>
    /// Represents a collection of configuration elements.
    /// </summary>
    public class ElementCollection<TElement> : ConfigurationElementCollection, IEnumerable<TElement>, ICollection<TElement> where TElement : ConfigurationElement, IKeyedElement, new()
    {
        /// <summary>
        /// Both caches are built once per instance under a lock on this instance, using the
        /// double-check pattern.
        /// </summary>
        private ConfigurationElementProperty cachedElementProperty;
        private ConfigurationPropertyCollection cachedProperties;

        /// <summary>
        /// Gets the value specified by the <paramref name="propertyName"/>; with the variables replaced by the actual value.
        /// </summary>
        /// <param name="propertyName">The property name.</param>
        /// <value>The value, if any exists, which has any variable replaced by its actual value.</value>
        protected new object this[string propertyName]
        {
            get
            {
                // Reads through this indexer get variables expanded, while writes store the raw
                // value, so a value read back can differ from the value written.
                return base[propertyName].ExpandVariables();
            }

            set
            {
                base[propertyName] = value;
            }
        }

        /// <summary>
        /// When overridden in a derived class, gets the type of the <see cref="T:System.Configuration.ConfigurationElementCollection"/>.
        /// </summary>
        /// <returns></returns>
        /// <value>The collection type.</value>
        public override ConfigurationElementCollectionType CollectionType
        {
            get
            {
                // BasicMap means elements are plain entries under ElementName, with no add, remove
                // or clear directives.
                return ConfigurationElementCollectionType.BasicMap;
            }
        }

        /// <summary>
        /// When overridden in a derived class, gets a value indicating whether an attempt to add a duplicate <see cref="T:System.Configuration.ConfigurationElement"/> to the <see cref="T:System.Configuration.ConfigurationElementCollection"/> will cause an exception to be thrown.
        /// </summary>
        /// <returns>
        /// True if attempting to add a duplicate <see cref="T:System.Configuration.ConfigurationElement"/> to the <see cref="T:System.Configuration.ConfigurationElementCollection"/> will cause an exception to be thrown; otherwise, false.
        /// </returns>
        /// <value>When true, will throw exceptions on duplicate elements.</value>
        protected override bool ThrowOnDuplicate
        {
            get
            {
                // A duplicate key throws instead of silently replacing the earlier element.
                return true;
            }
        }

        /// <summary>
        /// When overridden in a derived class, gets the name used to identify this collection of elements in the configuration file when overriding.
        /// </summary>
        /// <returns>The name of the <see cref="ConfigurationElementCollectionType.BasicMap"/> add element.</returns>
        /// <value>The name of configuration element the <see cref="ConfigurationElementCollection"/> applies to.</value>
        protected override string ElementName
        {
            get { return AddElementName; }
        }

        /// <summary>
        /// Gets the configuration element property.
        /// </summary>
        /// <value>The type of the configuration element.</value>
        protected override ConfigurationElementProperty ElementProperty
        {
            get
            {
                if (cachedElementProperty == null)
                {
                    lock (this)
                    {
                        if (cachedElementProperty == null)
                        {
                            // The collection-level validation is attached to the element property,
                            // so ValidateElement runs whenever the framework validates the
                            // collection's elements.
                            var validator = new ActionValidator(() => ValidateElement());
                            cachedElementProperty = new ConfigurationElementProperty(validator);
                        }
                    }
                }

                return cachedElementProperty;
            }
        }

        /// <summary>
        /// Gets the properties collection.
        /// </summary>
        /// <value>The properties collection.</value>
        protected override ConfigurationPropertyCollection Properties
        {
            get
            {
                if (cachedProperties == null)
                {
                    lock (this)
                    {
                        if (cachedProperties == null)
                        {
                            // Each collection instance builds its own property set, so
                            // CreateProperties may add per-type properties before the base ones
                            // are appended.
                            cachedProperties = CollectProperties();
                        }
                    }
                }

                return cachedProperties;
            }
        }

        /// <summary>
        /// Collects the configuration proeprties.
        /// </summary>
        /// <returns>The configuration properties collection.</returns>
        protected ConfigurationPropertyCollection CollectProperties()
        {
            var properties = CreateProperties();
            foreach (ConfigurationProperty prop in base.Properties)
            {
                // Base properties are appended after derived ones; a name that appears in both
                // makes Add throw.
                properties.Add(prop);
            }

            return properties;
        }

        /// <summary>
        /// Creates the configuration properties collection.
        /// </summary>
        /// <returns>The configuration proeprties collection.</returns>
        protected virtual ConfigurationPropertyCollection CreateProperties()
        {
            return new ConfigurationPropertyCollection();
        }

        /// <summary>
        /// Is called to validate the element with the collection.
        /// </summary>
        protected virtual void ValidateElement()
        {
        }

        /// <summary>
        /// Creates a new <see cref="ConfigurationElement"/>.
        /// </summary>
        /// <returns>A new <see cref="ConfigurationElement"/>.</returns>
        protected override ConfigurationElement CreateNewElement()
        {
            return new TElement();
        }

        /// <summary>
        /// Gets the element key for a specified configuration element when overridden in a derived class.
        /// </summary>
        /// <param name="element">The <see cref="T:System.Configuration.ConfigurationElement"/> to return the key for.</param>
        /// <returns>
        /// An <see cref="Object"/> that acts as the key for the specified <see cref="T:System.Configuration.ConfigurationElement"/>.
        /// </returns>
        protected override object GetElementKey(ConfigurationElement element)
        {
            Guard.ArgumentIsNotNull(element, "element");

            var typedElement = element as TElement;
            // The as-cast yields null for a foreign element type, and reading Key then throws
            // NullReferenceException.
            return typedElement.Key;
        }

        /// <summary>
        /// Gets the element associated with the specified <paramref name="index"/>.
        /// </summary>
        /// <param name="index">The index of the element.</param>
        /// <returns>The element located in the collection with the <paramref name="index"/>.</returns>
        public TElement GetItem(int index)
        {
            // Expansion may return a different object, and a result that is not a TElement makes
            // the cast throw.
            return (TElement) BaseGet(index).ExpandVariables();
        }

        /// <summary>
        /// Gets the element associated with the specified <paramref name="key"/>.
        /// </summary>
        /// <param name="key">The key of the element.</param>
        /// <returns>The element located in the collection with the <paramref name="key"/>.</returns>
        public TElement GetItem(object key)
        {
            Guard.ArgumentIsNotNull(key, "key");

            // A missing key returns null from BaseGet before expansion runs.
            return (TElement) BaseGet(key).ExpandVariables();
        }

        /// <summary>
        /// Adds the specified <paramref name="item"/>.
        /// </summary>
        /// <param name="item">The item to add.</param>
        public void Add(TElement item)
        {
            Guard.ArgumentIsNotNull(item, "item");

            // Passing true makes a duplicate key throw, which agrees with ThrowOnDuplicate.
            BaseAdd(item, true);
        }

        /// <summary>
        /// Determines whether this instance contains the specified <paramref name="key"/>.
        /// </summary>
        /// <param name="key">The key to locate</param>
        /// <returns>True if the item is found in the container, otherwise false.</returns>
        public bool Contains(object key)
        {
            Guard.ArgumentIsNotNull(key, "key");

            return BaseGet(key) != null;
        }

        /// <summary>
        /// Determines whether this instance contains the specified <paramref name="item"/>.
        /// </summary>
        /// <param name="item">The item to locate</param>
        /// <returns>True if the item is found in the container, otherwise false.</returns>
        public bool Contains(TElement item)
        {
            Guard.ArgumentIsNotNull(item, "item");

            return Contains(item.Key);
        }

        /// <summary>
        /// Removes the specified <paramref name="key"/>.
        /// </summary>
        /// <param name="key">The key to locate.</param>
        /// <returns>True if the key is found and removed, otherwise false.</returns>
        public bool Remove(object key)
        {
            Guard.ArgumentIsNotNull(key, "key");

            var removed = false;
            // Checking first lets a missing key report false instead of letting BaseRemove decide.
            if (BaseGet(key) != null)
            {
                BaseRemove(key);
                removed = true;
            }

            return removed;
        }

        /// <summary>
        /// Removes the specified <paramref name="item"/>.
        /// </summary>
        /// <param name="item">The item to locate.</param>
        /// <returns>True if the item is found and removed, otherwise false.</returns>
        public bool Remove(TElement item)
        {
            Guard.ArgumentIsNotNull(item, "item");

            return Remove(item.Key);
        }

        /// <summary>
        /// Clears all items from the collection.
        /// </summary>
        public void Clear()
        {
            BaseClear();
        }

        /// <summary>
        /// Copies the entire collection to a compatible one-dimensional Array, starting at the specified index of the target array.
        /// </summary>
        /// <param name="array">The one-dimensional Array that is the destination of the elements copied from System.Collections.Generic.ICollection`1. The Array must have zero-based indexing.</param>
        /// <param name="arrayIndex">The zero-based index in array at which copying begins.</param>
        public void CopyTo(TElement[] array, int arrayIndex)
        {
            Guard.ArgumentIsNotNull(array, "array");
            Guard.ArgumentIsNotNegative(arrayIndex, "arrayIndex");

            // An array too short for Count items starting at arrayIndex makes Array.Copy throw
            // ArgumentException.
            Array.Copy(ToArray(), 0, array, arrayIndex, Count);
        }

        /// <summary>
        /// Returns the collection as an array.
        /// </summary>
        /// <returns>The collection as an array.</returns>
        public TElement[] ToArray()
        {
            var array = new TElement[Count];
            var index = 0;
            // Items come from the base enumerator without variable expansion, unlike GetItem.
            foreach (TElement item in this)
            {
                array[index] = item;
                index++;
            }

            return array;
        }

        bool ICollection<TElement>.IsReadOnly
        {
            get
            {
                return IsReadOnly();
            }
        }

        IEnumerator<TElement> IEnumerable<TElement>.GetEnumerator()
        {
            // Enumerates a snapshot, so changing the collection during a loop does not disturb it.
            return new List<TElement>(this).GetEnumerator();
        }
    }
}
