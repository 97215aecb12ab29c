namespace Telvimex.LabCore.UI.Renderer.Favorites
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Runtime.Serialization;
    using System.Xml;
    using Telvimex.LabCore.Settings;

    /// <summary>
    /// Data of a favorite
    /// </summary>
    [DataContract(Namespace = "http://schemas.telvimex.com/labcore", Name = "FavoriteData")]
    public class FavoriteData
    {
        /// <summary>
        /// Create a new instance of the <see cref="FavoriteData"/> class.
        /// </summary>
        public FavoriteData()
        {
        }

        /// <summary>
        /// Gets or sets the target to open.
        /// </summary>
        [DataMember(Name = "Target", IsRequired = true)]
        public FavoriteDataTarget Target
        {
            // Required: a stored favorite without a Target element fails to deserialize. A null
            // Target is still written, as a nil element, and reads back as null.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets if the favorite is for just this user or can be shared with all other users at this shell.
        /// </summary>
        [DataMember(Name = "IsPrivate", IsRequired = false)]
        public bool IsPrivate
        {
            // Optional, so data without this element reads back as false.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the time stamp when the favorite has been created.
        /// </summary>
        [DataMember(Name = "CreationTimestamp", IsRequired = true)]
        public DateTime CreationTimestamp
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets a value indicating whether this is a new favorite.
        /// </summary>
        [DataMember(Name = "IsNew", IsRequired = true)]
        public bool IsNew
        {
            // Required like Target: a document missing IsNew fails to load.
            get; 
            set;
        }

        /// <summary>
        /// Gets or sets the description of the favorite.
        /// </summary>
        /// <value>
        /// The description.
        /// </value>
        [DataMember(Name = "Description", IsRequired = true)]
        public string Description
        {
            // Required, but null is allowed: it is written as nil and reads back as null.
            get;
            set;
        }
    }

    /// <summary>
    /// Target for a favorite
    /// </summary>
    [DataContract(Namespace = "http://schemas.telvimex.com/labcore", Name = "FavoriteDataTarget")]
    public class FavoriteDataTarget
    {
        /// <summary>
        /// Gets or sets the name of the resource.
        /// </summary>
        [DataMember(Name = "ResourceName", IsRequired = true)]
        public string ResourceName
        {
            // Required; the resource name is the only part of the target that must be present.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the parameters.
        /// </summary>
        [DataMember(Name = "Parameters", IsRequired = false)]
        public Collection<FavoriteDataParameter> Parameters
        {
            // Optional, so this is null, not empty, for data saved without parameters.
            get;
            set;
        }
    }

    /// <summary>
    /// Parameter for a favorite.
    /// </summary>
    [DataContract(Namespace = "http://schemas.telvimex.com/labcore", Name = "FavoriteDataParameter")]
    public class FavoriteDataParameter
    {
        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        [DataMember(Name = "Name", IsRequired = true)]
        public string Name
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the value.
        /// </summary>
        [DataMember(Name = "Value", IsRequired = false)]
        public object Value
        {
            // The serializer records the runtime type next to the value. Primitives, string,
            // DateTime and similar types work as is. Any other type must be declared as a known
            // type, or serialization fails.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the type of the parameter.
        /// Can map to one one well-known type listed below.
        /// Enable more types via KnownTypes attributes.
        /// </summary>
        [DataMember(Name = "ParameterType", IsRequired = true)]
        public SerializableType ParameterType
        {
            // Describes the parameter's type separately from Value, so the type is kept even when
            // Value is null.
            get;
            set;
        }
    }

    /// <summary>
    /// A serializable type.
    /// Can map to one one well-known type listed below.
    /// Enable more types via KnownTypes attributes.
    /// </summary>
    [DataContract(Namespace = "http://schemas.telvimex.com/labcore", Name = "DataContract")]
    public class SerializableType
    {
        /// <summary>
        /// Fixed short names for common types, looked up in both directions by linear search with
        /// the first match winning, so names and types must each stay unique. These names resolve
        /// without Type.GetType. Example: typeof(int?) is stored as "Nullable`1[Int32]" and read
        /// back from it.
        /// </summary>
        private static readonly List<Tuple<string, Type>> WellKnownTypes = new List<Tuple<string,Type>>
                                                               {
                                                                   Tuple.Create("Byte", typeof(Byte)),
                                                                   Tuple.Create("SByte", typeof(SByte)),
                                                                   Tuple.Create("Int16", typeof(Int16)),
                                                                   Tuple.Create("Int32", typeof(Int32)),
                                                                   Tuple.Create("Int64", typeof(Int64)),
                                                                   Tuple.Create("UInt16", typeof(UInt16)),
                                                                   Tuple.Create("UInt32", typeof(UInt32)),
                                                                   Tuple.Create("UInt64", typeof(UInt64)),

                                                                   Tuple.Create("Single", typeof(Single)),
                                                                   Tuple.Create("Double", typeof(Double)),

                                                                   Tuple.Create("Boolean", typeof(Boolean)),
                                                                   Tuple.Create("Char", typeof(Char)),
                                                                   Tuple.Create("Decimal", typeof(Decimal)),
                                                                   Tuple.Create("Guid", typeof(Guid)),
                                                                   Tuple.Create("DateTime", typeof(DateTime)),
                                                                   Tuple.Create("DateTimeOffset", typeof(DateTimeOffset)),
                                                                   Tuple.Create("TimeSpan", typeof(TimeSpan)),

                                                                   Tuple.Create("Nullable`1[Byte]", typeof(Byte?)),
                                                                   Tuple.Create("Nullable`1[SByte]", typeof(SByte?)),
                                                                   Tuple.Create("Nullable`1[Int16]", typeof(Int16?)),
                                                                   Tuple.Create("Nullable`1[Int32]", typeof(Int32?)),
                                                                   Tuple.Create("Nullable`1[Int64]", typeof(Int64?)),
                                                                   Tuple.Create("Nullable`1[UInt16]", typeof(UInt16?)),
                                                                   Tuple.Create("Nullable`1[UInt32]", typeof(UInt32?)),
                                                                   Tuple.Create("Nullable`1[UInt64]", typeof(UInt64?)),

                                                                   Tuple.Create("Nullable`1[Single]", typeof(Single?)),
                                                                   Tuple.Create("Nullable`1[Double]", typeof(Double?)),

                                                                   Tuple.Create("Nullable`1[Boolean]", typeof(Boolean?)),
                                                                   Tuple.Create("Nullable`1[Char]", typeof(Char?)),
                                                                   Tuple.Create("Nullable`1[Decimal]", typeof(Decimal?)),
                                                                   Tuple.Create("Nullable`1[Guid]", typeof(Guid?)),
                                                                   Tuple.Create("Nullable`1[DateTime]", typeof(DateTime?)),
                                                                   Tuple.Create("Nullable`1[DateTimeOffset]", typeof(DateTimeOffset?)),
                                                                   Tuple.Create("Nullable`1[TimeSpan]", typeof(TimeSpan?)),

                                                                   Tuple.Create("Byte[]", typeof(Byte[])),
                                                                   Tuple.Create("String", typeof(String)),
                                                                   Tuple.Create("Uri", typeof(Uri)),
                                                                   Tuple.Create("XmlQualifiedName", typeof(XmlQualifiedName))
                                                               };

        /// <summary>
        /// Not serialized itself; TypeName is the only data member and converts this field to and
        /// from text.
        /// </summary>
        private Type type;

        /// <summary>
        /// Initializes a new instance of the <see cref="SerializableType"/> class.
        /// </summary>
        /// <param name="type">The .Net type.</param>
        public SerializableType(Type type)
        {
            // A null type is accepted; TypeName then reads as null.
            this.type = type;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SerializableType"/> class.
        /// </summary>
        public SerializableType()
        {
        }

        /// <summary>
        /// Gets or sets the name of the LabCore type.
        /// </summary>
        [DataMember(Name = "TypeName", IsRequired = true)]
        public string TypeName
        {
            get
            {
                // Known types get their short name, and any other type gets its FullName, which
                // carries no assembly name. Example: typeof(int) gives "Int32",
                // typeof(System.Version) gives "System.Version".
                return this.type == null
                    ? null
                    : ToShortName(this.type) ?? this.type.FullName;
            }

            set
            {
                // A null name clears the type.
                if (value == null)
                {
                    this.type = null;
                }
                else
                {
                    // Short names are tried first. Otherwise Type.GetType resolves the name.
                    // Without an assembly name it finds only types in mscorlib or the calling
                    // assembly, and it returns null when nothing matches, leaving the type null.
                    this.type = FromShortName(value) ?? Type.GetType(value);
                }
            }
        }

        private static Type FromShortName(string value)
        {
            // Exact, case-sensitive match; "int32" does not resolve here.
            return WellKnownTypes.Where(s => s.Item1 == value).Select(s => s.Item2).FirstOrDefault();
        }

        private static string ToShortName(Type value)
        {
            // Matched by Type identity, so Int32 and Nullable<Int32> are separate entries.
            return WellKnownTypes.Where(s => s.Item2 == value).Select(s => s.Item1).FirstOrDefault();
        }

        /// <summary>
        /// Performs an implicit conversion from <see cref="Telvimex.LabCore.UI.Renderer.Favorites.SerializableType"/> to <see cref="System.Type"/>.
        /// </summary>
        /// <param name="serializableType">Type of the labcore.</param>
        /// <returns>The result of the conversion.</returns>
        public static implicit operator Type(SerializableType serializableType)
        {
            // Null maps to null in both directions, so an absent ParameterType stays absent.
            if (serializableType == null)
            {
                return null;
            }

            // Also null when a stored name could not be resolved.
            return serializableType.type;
        }

        /// <summary>
        /// Performs an implicit conversion from <see cref="System.Type"/> to <see cref="SerializableType"/>.
        /// </summary>
        /// <param name="type">The type.</param>
        /// <returns>The result of the conversion.</returns>
        public static implicit operator SerializableType(Type type)
        {
            if (type == null)
            {
                return null;
            }

            // Each conversion creates a new wrapper.
            return new SerializableType(type);
        }
    }

    /// <summary>
    /// Data of all favorites of a user.
    /// </summary>
    [DataContract(Namespace = "http://schemas.telvimex.com/labcore", Name = "UserFavoritesData")]
    [SettingsTypeName("Telvimex.LabCore.UI.Renderer.Favorites.UserFavoritesData")]
    public class UserFavoritesData
    {
        /// <summary>
        /// Create a new instance of the <see cref="UserFavoritesData"/> class.
        /// </summary>
        public UserFavoritesData()
        {
        }

        /// <summary>
        /// Gets or sets the favorites.
        /// </summary>
        [DataMember(Name = "Favorites", IsRequired = false)]
        public Collection<FavoriteData> Favorites
        {
            // Deserialization runs neither constructors nor initializers, so without a Favorites
            // element this stays null rather than empty.
            get;
            set;
        }
    }
}
