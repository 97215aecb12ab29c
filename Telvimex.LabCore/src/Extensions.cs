using System;
using System.IO;
using System.Reflection;
using System.Xml.Serialization;

namespace Telvimex.LabCore
{
    /// <summary>
    /// Extension methods on types and members.
    /// </summary>
    public static class ReflectionExtensions
    {
        /// <summary>
        /// The attribute of the given type on the member (or its ancestors), or null.
        /// </summary>
        public static TAttribute GetCustomAttribute<TAttribute>(this MemberInfo member) where TAttribute : Attribute
        {
            return member.GetCustomAttribute<TAttribute>(true);
        }

        /// <summary>
        /// The attribute of the given type on the member, or null.
        /// </summary>
        public static TAttribute GetCustomAttribute<TAttribute>(this MemberInfo member, bool inherit) where TAttribute : Attribute
        {
            Guard.ArgumentIsNotNull(member, "member");

            return (TAttribute)Attribute.GetCustomAttribute(member, typeof(TAttribute), inherit);
        }

        /// <summary>
        /// A new instance of the type, made with its parameterless constructor.
        /// </summary>
        public static T CreateInstance<T>(this Type type)
        {
            Guard.ArgumentIsNotNull(type, "type");

            return (T)Activator.CreateInstance(type);
        }
    }

    /// <summary>
    /// Extension methods on strings, dates and weak references.
    /// </summary>
    public static class ValueExtensions
    {
        /// <summary>
        /// Whether the strings are equal, whatever the case of their letters.
        /// </summary>
        public static bool EqualsIgnoreCase(this string value, string other)
        {
            return string.Equals(value, other, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// The time in UTC; a time of unspecified kind is taken as local time.
        /// </summary>
        public static DateTime ConvertToUtc(this DateTime value)
        {
            return value.Kind == DateTimeKind.Utc ? value : value.ToUniversalTime();
        }

        /// <summary>
        /// The time in UTC, or null.
        /// </summary>
        public static DateTime? ConvertToUtc(this DateTime? value)
        {
            return value.HasValue ? value.Value.ConvertToUtc() : (DateTime?)null;
        }

        /// <summary>
        /// The referenced object, or null once it has been collected.
        /// </summary>
        public static object TryGetValue(this WeakReference reference)
        {
            Guard.ArgumentIsNotNull(reference, "reference");

            return reference.Target;
        }
    }

    /// <summary>
    /// Writes objects to streams as XML and reads them back, with <see cref="XmlSerializer"/>.
    /// </summary>
    public static class XmlSerializerHelper
    {
        public static void Serialize<T>(Stream stream, T value)
        {
            Guard.ArgumentIsNotNull(stream, "stream");

            new XmlSerializer(typeof(T)).Serialize(stream, value);
        }

        public static T Deserialize<T>(Stream stream)
        {
            Guard.ArgumentIsNotNull(stream, "stream");

            return (T)new XmlSerializer(typeof(T)).Deserialize(stream);
        }
    }
}
