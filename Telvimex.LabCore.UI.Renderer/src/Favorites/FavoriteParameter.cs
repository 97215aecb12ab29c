using System;
using System.Collections.Generic;
using System.Globalization;

namespace Telvimex.LabCore.UI.Renderer.Favorites
{
    /// <summary>
    /// Represents a favorite parameter.
    /// </summary>
    public class FavoriteParameter
    {
        /// <summary>
        /// Whitelist of simple types a favorite can store; exact Type match only, so subclasses,
        /// enums and nullable types not listed here (such as a nullable Uri wrapper) are rejected.
        /// </summary>
        internal static readonly HashSet<Type> AllowedTypes;

        static FavoriteParameter()
        {
            // Nullable forms are listed separately because typeof(int?) and typeof(int) are
            // distinct Type objects and HashSet lookup compares them exactly.
            AllowedTypes = new HashSet<Type>
                               {
                                   typeof(byte),
                                   typeof(sbyte),
                                   typeof(short),
                                   typeof(int),
                                   typeof(long),
                                   typeof(ushort),
                                   typeof(uint),
                                   typeof(ulong),
                                   typeof(float),
                                   typeof(double),
                                   typeof(bool),
                                   typeof(char),
                                   typeof(decimal),
                                   typeof(string),
                                   typeof(DateTime),
                                   typeof(DateTimeOffset),
                                   typeof(TimeSpan),
                                   typeof(Guid),
                                   typeof(Uri),
                                   typeof(System.Xml.XmlQualifiedName),
                                   typeof(byte[]),
                                   typeof(byte?),
                                   typeof(sbyte?),
                                   typeof(short?),
                                   typeof(int?),
                                   typeof(long?),
                                   typeof(ushort?),
                                   typeof(uint?),
                                   typeof(ulong?),
                                   typeof(float?),
                                   typeof(double?),
                                   typeof(bool?),
                                   typeof(char?),
                                   typeof(decimal?),
                                   typeof(DateTime?),
                                   typeof(DateTimeOffset?),
                                   typeof(TimeSpan?),
                                   typeof(Guid?)
                               };
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="FavoriteParameter"/> class.
        /// </summary>
        /// <param name="name">The parameter name.</param>
        /// <param name="value">The parameter value.</param>
        /// <param name="type">The type.</param>
        /// <exception cref="System.ArgumentOutOfRangeException">value.</exception>
        /// <remarks><paramref name="type"/> must be one of the built-in .NET simple datatypes.</remarks>
        public FavoriteParameter(string name, object value, Type type)
        {
            // Argument checks run before any assignment, so a failed guard leaves no partly built
            // parameter.
            Guard.ArgumentIsNotNullOrEmpty(name, () => name);
            Guard.ArgumentIsNotNull(type, () => type);
            // Rejects any type outside AllowedTypes, even when value is null, so every stored
            // ParameterType is persistable.
            Guard.ArgumentIsInRange(AllowedTypes.Contains(type),
                                    string.Format(CultureInfo.InvariantCulture, "The type {0} is not supported.", type));
            // A null value skips the assignability check, so null is accepted for any allowed
            // type, including non-nullable value types such as int.
            if (value != null)
            {
                Guard.ArgumentIsAssignable(type, value, "value");
            }

            this.Name = name;
            this.Value = value;
            this.ParameterType = type;
        }

        /// <summary>
        /// Gets the name.
        /// </summary>
        public string Name { get; private set; }

        /// <summary>
        /// Gets the value.
        /// </summary>
        public object Value { get; private set; }

        /// <summary>
        /// Gets the type of the parameter.
        /// </summary>
        public Type ParameterType { get; private set; }

        /// <summary>
        /// Determines whether a specified type is an simple .NET datatype, to satisfy persistence in favorites.
        /// </summary>
        /// <param name="type">The type to test.</param>
        /// <returns></returns>
        public static bool IsSupportedType(Type type)
        {
            // Same exact-type lookup the constructor uses; a true result means the constructor
            // will not reject the type itself.
            return AllowedTypes.Contains(type);
        }
    }
}
