namespace Telvimex.DP.CalcPack.Tools.RawDataLib
{
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// Utilites Used by <see cref="RawData"/>
    /// </summary>
    /// <typeparam name="T">Generic Type</typeparam>
    public static class Utilities<T>
    {
        /// <summary>
        /// Convert a collection to a list object.
        /// </summary>
        /// <param name="source">Source collection object.</param>
        /// <param name="dest">Destination list object.</param>
        public static void Convert(ICollection source, out List<T> dest)
        {
            // A null source throws NullReferenceException, and any element that is not of type T
            // makes Cast throw InvalidCastException.
            dest = new List<T>(source.Count);
            dest.AddRange(source.Cast<T>());
        }

        /// <summary>
        /// Convert a collection to a list object.
        /// </summary>
        /// <param name="src">Collection to convert.</param>
        /// <returns>List object.</returns>
        public static List<T> Convert(ICollection src)
        {
            List<T> lst;
            Convert(src, out lst);
            return lst;
        }

        #region Methods

        /// <summary>
        /// Convert directory values to array
        /// T must be some Item type objec
        /// </summary>
        /// <param name="dictionary">The dictionary.</param>
        /// <returns>Array of T</returns>
        public static T[] ConvertToArray(IDictionary dictionary)
        {
            // The array follows the dictionary's enumeration order, which is not guaranteed to be
            // insertion order and is not sorted by key.
            T[] items = new T[dictionary.Count];

            dictionary.Values.CopyTo(items, 0);

            return items;
        }

        /// <summary>
        /// Returns the value associated with the specified dictionary.
        /// </summary>
        /// <typeparam name="TIdentifier">
        /// The type of the identifier.
        /// </typeparam>
        /// <param name="identifier">
        /// The identifier to use to get the element.
        /// </param>
        /// <param name="dictionary">Dictionary instance</param>
        /// <returns>
        /// The item.
        /// </returns>
        public static T Item<TIdentifier>
            (TIdentifier identifier, Dictionary<TIdentifier, T> dictionary)
        {
            T item;

            // When the key is missing, TryGetValue leaves the default value of T, which is null
            // for the model classes; a null key throws.
            dictionary.TryGetValue(identifier, out item);

            return item;
        }
        #endregion
    }
}
