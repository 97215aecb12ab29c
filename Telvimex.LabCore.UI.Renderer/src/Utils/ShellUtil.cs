using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using Telvimex.LabCore.Collections;

namespace Telvimex.LabCore.UI.Renderer.Utils
{
    public static class ShellUtil
    {
        /// <summary>
        /// The binding has no path, so the property is bound to the source object itself.
        /// </summary>
        public static void BindObjectToProperty(FrameworkElement targetControl, object source, DependencyProperty property)
        {
            Guard.ArgumentIsNotNull(targetControl, () => targetControl);
            var binding = new Binding
            {
                Source = source
            };

            targetControl.SetBinding(property, binding);
        }

        /// <summary>
        /// <c>
        /// GetResource tries to find resource of a specified key in the given dictionary.
        /// </c>
        /// </summary>
        /// <param name="dictionary">Dictionary where resources are stored.</param>
        /// <param name="key">Key whose corresponding resource will be searched.</param>
        /// <returns>Resource of the specified key; null if the key is not found.</returns>
        public static object GetResource(IList<ResourceDictionary> dictionary, string key)
        {
            Guard.ArgumentIsNotNull(dictionary, () => dictionary);
            // Dictionaries are searched in list order, and the first non-null value wins; a key
            // that maps to null counts as not found.
            return dictionary
                .Select(item => item[key])
                .FirstOrDefault(value => value != null);
        }

        /// <summary>
        /// GetResources returns resources of specified keys in the given dictionary.
        /// </summary>
        /// <param name="dictionary">Dictionary where resources are stored.</param>
        /// <param name="keys">Keys whose corresponding resources will be searched.</param>
        /// <returns>Resource dictionary of found resources.</returns>
        public static ResourceDictionary GetResources( ICollection<ResourceDictionary> dictionary, IEnumerable<string> keys )
        {
            Guard.ArgumentIsNotNull( dictionary, () => dictionary );
            Guard.ArgumentIsNotNull( keys, () => keys );
            ResourceDictionary foundResources = new ResourceDictionary();

            // Earlier dictionaries take precedence: a key already found is not overwritten by a
            // later dictionary.
            foreach (ResourceDictionary dict in dictionary)
            {
                foreach (string current in keys)
                {
                    object resource = dict[current];
                    // Null values are skipped, so keys without a resource are absent from the
                    // result rather than mapped to null.
                    if (resource != null  && !foundResources.Contains(current))
                    {
                        foundResources.Add(current, resource);
                    }
                }
            }
            return foundResources;
        }
    }
}
