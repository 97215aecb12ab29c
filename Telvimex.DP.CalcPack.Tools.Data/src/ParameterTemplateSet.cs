using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Telvimex.DP.CalcPack.Tools.Data
{
    /// <summary>
    /// Collection of <see cref="ParameterTemplate"/>s.
    /// </summary>
    public class ParameterTemplateSet : ICollection<ParameterTemplate>
    {
        /// <summary>
        /// This dictionary contains all <see cref="ParameterTemplate"/>s of the set.
        /// </summary>
        readonly SortedDictionary<String, ParameterTemplate> parameterFullNameToTemplate
            = new SortedDictionary<String, ParameterTemplate>();

        /// <summary>
        /// Adds the given non-null <see cref="ParameterTemplate"/> to the set.
        /// </summary>
        /// <param name="item">The template to be added to this set.</param>
        public void Add(ParameterTemplate item)
        {
            if (item != null)
            {
                // SortedDictionary.Add throws ArgumentException when a template with the same
                // FullName is already present; null items are silently ignored.
                parameterFullNameToTemplate.Add(item.FullName, item);
            }
        }

        /// <summary>
        /// Removes all elements from this set.
        /// </summary>
        public void Clear() { parameterFullNameToTemplate.Clear(); }

        /// <summary>
        /// Returns a value indicating whether the given <see cref="ParameterTemplate"/> is contained in this set.
        /// </summary>
        /// <param name="item">The template to test for inclusion.</param>
        /// <returns>True if <code>item</code> is contained in this set, false otherwise.</returns>
        public Boolean Contains(ParameterTemplate item)
        {
            if (item == null) { return false; }
            // Membership is decided by FullName alone, so a template with the same name but a
            // different DefaultType still counts as contained.
            return parameterFullNameToTemplate.ContainsKey(item.FullName);
        }

        /// <summary>
        /// Copies the contents of this set to the given array, starting at the specified start index.
        /// </summary>
        /// <param name="array">To array to copy the templates to, must be large enough to accommodate all elements</param>
        /// <param name="arrayIndex">The start index to store the first template.</param>
        public void CopyTo(ParameterTemplate[] array, Int32 arrayIndex)
        {
            // Templates are copied in the dictionary's ordinal FullName order.
            parameterFullNameToTemplate.Values.CopyTo(array, arrayIndex);
        }

        /// <returns>The number of templates stored by this set.</returns>
        public Int32 Count { get { return parameterFullNameToTemplate.Count; } }

        /// <returns>False.</returns>
        public Boolean IsReadOnly { get { return false; } }

        /// <summary>
        /// Removes the given template from this set, if such a template is present.
        /// </summary>
        /// <param name="item">The template to remove from this set.</param>
        /// <returns>True if the template was removed, false otherwise.</returns>
        public Boolean Remove(ParameterTemplate item)
        {
            if (item == null) { return false; }
            // Removes any stored template whose FullName matches, even if it is a different
            // object.
            return parameterFullNameToTemplate.Remove(item.FullName);
        }

        /// <returns>An enumerator which enumerates all <see cref="ParameterTemplate"/>s in this set in no particular order.</returns>
        public System.Collections.Generic.IEnumerator<ParameterTemplate> GetEnumerator()
        {
            // The enumeration follows the SortedDictionary key order, which is ordinal by
            // FullName.
            return parameterFullNameToTemplate.Values.GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() { return parameterFullNameToTemplate.Values.GetEnumerator(); }
    }
}
