namespace Telvimex.LabCore.UI.Controls.Tools {
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    using System.Linq.Expressions;
    using System.Reflection;
    using System.Runtime.Serialization;
    using System.Text.RegularExpressions;

    /// <summary>
    ///     Helper methods for reflection.
    /// </summary>
    public static class ReflectionTools {
        /// <summary>
        ///     Gets the values of an emunerated type.
        /// </summary>
        /// <param name="enumerationType">
        ///     The enumeration type to inspect.
        /// </param>
        /// <exception cref="System.ArgumentNullException">
        ///     If <paramref name="enumerationType" /> is null.
        /// </exception>
        /// <returns>
        ///     The enumerated values.
        /// </returns>
        public static IEnumerable<Enum> GetEnumValues(Type enumerationType) {
            if (enumerationType == null) {
                throw new ArgumentNullException("enumerationType");
            }

            // The public static fields of an enum are exactly its named members, so each value is
            // read with a null instance; values are produced lazily on enumeration.
            return enumerationType
                .GetFields(BindingFlags.Static | BindingFlags.Public)
                .Select(field => (Enum)field.GetValue(null));
        }

        /// <summary>
        ///     Gets the values of an emunerated type.
        ///     Emulates a LINQ Cast.
        /// </summary>
        /// <param name="enumerationType">
        ///     The enumeration type to inspect.
        /// </param>
        /// <typeparam name="T">
        ///     The return type.
        /// </typeparam>
        /// <exception cref="System.ArgumentNullException">
        ///     If <paramref name="enumerationType" /> is null.
        /// </exception>
        /// <returns>
        ///     The enumerated values.
        /// </returns>
        public static IEnumerable<T> GetEnumValues<T>(Type enumerationType) {
            if (enumerationType == null) {
                throw new ArgumentNullException("enumerationType");
            }

            // Cast<T> is lazy, so a wrong T throws only when the sequence is enumerated.
            return enumerationType
                .GetFields(BindingFlags.Static | BindingFlags.Public)
                .Select(field => (Enum)field.GetValue(null)).Cast<T>();
        }

        /// <summary>
        ///     Gets a value from the given resource that has two parts, i.e  Resource.Property.
        /// </summary>
        /// <param name="bindingPath">
        ///     The binding path of the resource value.
        /// </param>
        /// <param name="source">
        ///     The resource source.
        /// </param>
        /// <exception cref="System.Reflection.AmbiguousMatchException">
        ///     If there is more than Resource and Property in <paramref name="bindingPath" />.
        /// </exception>
        /// <exception cref="System.ArgumentException">
        ///     If the Resource or Property given in <paramref name="bindingPath" /> cannot be found be reflection in their types.
        /// </exception>
        /// <returns>
        ///     The resource string value.
        /// </returns>
        public static string GetResourceValue(string bindingPath, object source) {
            Guard.ArgumentIsNotNull(source, () => source);
            // The pattern matches a run of word characters followed by any single character, so
            // "Resource.Property" yields "Resource." and "Property".
            var regex = new Regex("\\w*.");
            var matches = regex.Matches(bindingPath);
            // More than two matches means more than two parts in the path.
            if (matches.Count > 2) {
                throw new AmbiguousMatchException("DataGridColumnHeader BindingException: Resource cannot be found.");
            }

            // The trailing dot is stripped from the first part to get the property name on the
            // source.
            var propertyName = matches[0].Value.Replace(".", string.Empty);

            PropertyInfo resourceTypeInfo = source.GetType().GetProperty(propertyName);

            if (resourceTypeInfo != null) {
                PropertyInfo resourcePropertyInfo = resourceTypeInfo.PropertyType.GetProperty(matches[1].Value);

                if (resourcePropertyInfo != null) {
                    // The property is read with a null instance, so it must be static, as is usual
                    // for generated resource classes.
                    return resourcePropertyInfo.GetValue(null, null).ToString();
                }

                throw new ArgumentException(
                    string.Format(
                        CultureInfo.InvariantCulture,
                        "DataGridColumnHeader BindingException: Resource {0} cannot be found.",
                        matches[1].Value));
            }

            throw new ArgumentException(
                string.Format(
                    CultureInfo.InvariantCulture,
                    "DataGridColumnHeader BindingException: Property {0} cannot be found.",
                    propertyName));
        }

        /// <summary>
        ///     Gets the properties from a collection type that are decorated as <see cref="DataMemberAttribute" />.
        /// </summary>
        /// <param name="collectionType">
        ///     The collection type to inspect.
        /// </param>
        /// <exception cref="System.ArgumentNullException">
        ///     If <paramref name="collectionType" /> is null.
        /// </exception>
        /// <returns>
        ///     A list of strings with the property names.
        /// </returns>
        public static List<string> GetDataMembersFromType(Type collectionType) {
            Guard.ArgumentIsNotNull(collectionType, () => collectionType);
            // Only properties carrying DataMemberAttribute are kept, in reflection order.
            var properties = collectionType.GetProperties().Where(
                p => Attribute.GetCustomAttributes(p, typeof(DataMemberAttribute)).Any());
            var validPropertyNames = properties.Select(o => o.Name);

            if (validPropertyNames.Any()) {
                return validPropertyNames.ToList();
            }

            // An empty result is returned as null, not as an empty list, so callers must check for
            // null.
            return null;
        }

        /// <summary>
        ///     Gets the value of the property in the given object.
        /// </summary>
        /// <param name="target">
        ///     The object to inspect.
        /// </param>
        /// <param name="propertyName">
        ///     The property name to get the value.
        /// </param>
        /// <exception cref="System.ArgumentNullException">
        ///     If <paramref name="target" /> is null.
        /// </exception>
        /// <returns>
        ///     The value if found; otherwise null.
        /// </returns>
        public static object GetPropertyValueFromType(object target, string propertyName) {
            Guard.ArgumentIsNotNull(target, () => target);

            PropertyInfo propertyToGetValue = target.GetType().GetProperty(propertyName);
            // A property name that does not exist gives null, the same as a property whose value
            // is null.
            return propertyToGetValue == null ? null : propertyToGetValue.GetValue(target, null);
        }

        /// <summary>
        ///     Sets the value of the property.
        /// </summary>
        /// <param name="target">
        ///     The object to inspect.
        /// </param>
        /// <param name="propertyName">
        ///     The property name to set the value.
        /// </param>
        /// <exception cref="System.ArgumentNullException">
        ///     If <paramref name="target" /> is null.
        /// </exception>
        /// <param name="newValue">
        ///     The new valu e.
        /// </param>
        public static void SetPropertyValue(object target, string propertyName, object newValue) {
            Guard.ArgumentIsNotNull(target, () => target);

            PropertyInfo propertyToSetValue = target.GetType().GetProperty(propertyName);

            if (propertyToSetValue.CanWrite) {
                propertyToSetValue.SetValue(target, newValue, null);
            }
        }

        /// <summary>
        ///     Gets the property name of the given property expression.
        /// </summary>
        /// <typeparam name="T">
        ///     The value of the property.
        /// </typeparam>
        /// <param name="propertyExpression">
        ///     The expression with the property selection.
        /// </param>
        /// <typeparam name="TResult">
        ///     The type of the property.
        /// </typeparam>
        /// <exception cref="System.ArgumentNullException">
        ///     If <paramref name="propertyExpression" /> is null.
        /// </exception>
        /// <returns>
        ///     The property name.
        /// </returns>
        public static string GetPropertyName<T, TResult>(Expression<Func<T, TResult>> propertyExpression) {
            Guard.ArgumentIsNotNull(propertyExpression, () => propertyExpression);
            // The body must be a direct member access such as x => x.Name; any other shape fails
            // the cast.
            return ((MemberExpression)propertyExpression.Body).Member.Name;
        }
    }
}
