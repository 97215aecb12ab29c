using System;
using System.Globalization;
using System.Xml.XPath;

namespace Telvimex.LabCore.Xml.XPath
{
    /// <summary>
    /// Provides extension methods for the <see cref="XPathNavigator"/> class.
    /// </summary>
    public static class XPathExtensions
    {
        #region Fields

        internal const string XPathAttributeIdentifier = "@";

        #endregion

        #region Methods

        /// <summary>
        /// Gets the attribute using the specified navigator, attribute name. If the attribute does not exist it returns the <c>default value</c>.
        /// </summary>
        /// <typeparam name="TValue">The value's type.</typeparam>
        /// <param name="navigator">The XML navigator.</param>
        /// <param name="attributeName">The name of the attribute.</param>
        /// <returns>The attribute as a specified type instance.</returns>
        public static TValue GetAttribute<TValue>(this XPathNavigator navigator, string attributeName)
        {
            // For reference types the fallback is null; for value types it is zero or false.
            return navigator.GetAttribute(attributeName, default(TValue));
        }

        /// <summary>
        /// Gets the attribute using the specified navigator, attribute name and the default value. If the attribute does not exist
        /// it returns the default value.
        /// </summary>
        /// <typeparam name="TValue">The value's type.</typeparam>
        /// <param name="navigator">The XML navigator.</param>
        /// <param name="attributeName">The name of the attribute.</param>
        /// <param name="defaultValue">The default value.</param>
        /// <returns>The attribute as a specified type instance.</returns>
        public static TValue GetAttribute<TValue>(this XPathNavigator navigator, string attributeName, TValue defaultValue)
        {
            Guard.ArgumentIsNotNull(navigator, "navigator");
            Guard.ArgumentIsNotNullOrEmpty(attributeName, "attributeName");

            TValue attributeValue = defaultValue;
            // The name is used as an XPath expression, so it must be a plain attribute name; a
            // value with XPath syntax changes the query.
            var attributeNavigator = navigator.SelectSingleNode(XPathAttributeIdentifier + attributeName);
            if (attributeNavigator != null)
            {
                // Converts with the XPath type rules; a value that cannot convert throws rather
                // than falling back to the default.
                attributeValue = (TValue)attributeNavigator.ValueAs(typeof(TValue));
            }

            return attributeValue;
        }

        /// <summary>
        /// Gets the attribute using the specified navigator, attribute name and the string representation of a <see cref="DateTime"/> value.
        /// If the attribute does not exist, it returns the <paramref name="defaultValue"/> as time of day.
        /// </summary>
        /// <param name="navigator">The naviagtor.</param>
        /// <param name="attributeName">The name of the attribute.</param>
        /// <param name="defaultValue">The default value.</param>
        /// <returns>The parsec <see cref="DateTime"/> instance.</returns>
        public static DateTime GetTimeAttribute(this XPathNavigator navigator, string attributeName, DateTime defaultValue)
        {
            string attribute = navigator.GetAttribute<string>(attributeName, string.Empty);
            if (string.IsNullOrEmpty(attribute))
            {
                // Only the time of day of the default is kept; its date part is discarded.
                attribute = defaultValue.TimeOfDay.ToString();
            }
            // Invariant culture makes parsing independent of the machine locale;
            // NoCurrentDateDefault yields date 0001-01-01 when only a time is given, so results
            // compare as times.
            return DateTime.Parse(attribute, CultureInfo.InvariantCulture.DateTimeFormat, DateTimeStyles.NoCurrentDateDefault);
        }

        /// <summary>
        /// Gets the attribute using the specified xpath navigator, attribute name and the default value as an enumeration instance. If the attribute does not exist
        /// it returns the default value.
        /// </summary>
        /// <typeparam name="TEnum">The enumeration's type.</typeparam>
        /// <param name="navigator">The XML navigator.</param>
        /// <param name="attributeName">The name of the attribute.</param>
        /// <param name="defaultValue">The default value.</param>
        /// <returns>The attribute as a specified type instance.</returns>
        public static TEnum GetEnumAttribute<TEnum>(this XPathNavigator navigator, string attributeName, TEnum defaultValue)
        {
            Guard.ArgumentIsNotNullOrEmpty(attributeName, "attributeName");

            TEnum attributeValue = defaultValue;
            // Missing and empty attributes both yield the default.
            string rawValue = navigator.GetAttribute<string>(attributeName);
            if (!string.IsNullOrEmpty(rawValue))
            {
                // Case-sensitive parse; an unknown name throws rather than falling back.
                attributeValue = (TEnum)Enum.Parse(typeof(TEnum), rawValue);
            }

            return attributeValue;
        }

        #endregion
    }
}
