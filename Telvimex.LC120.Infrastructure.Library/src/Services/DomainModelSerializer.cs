/*
 * Serializes an experiment's entity graph to one XML element and rebuilds it. Write numbers the
 * entities Collect finds, from 1 in that order. It writes references to the study and the
 * categories first, then each entity with its values, complex values and links by number. Read
 * validates against the embedded schema and creates all entities with their values in a first
 * pass. It sets the links in a second pass, so a link may point to an entity later in the file.
 * Reflection over the Entity Framework attributes, cached per type in EntityDescription, decides
 * which properties are values, complexes, references and collections.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.Objects.DataClasses;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Schema;
using Telvimex.LC120.Infrastructure.Interface.DomainModel;

namespace Telvimex.LC120.Infrastructure.Library.Services
{
    /// <summary>
    /// Writes the entity graph of an experiment (the study, everything reachable from it and the
    /// available categories) as the "experiment" XML of ExperimentFile.xsd and reads it back:
    /// every entity once with its scalar and complex values, the links between entities by
    /// number. On reading, setting the single-valued links fills the collections on their other
    /// ends (in file order), links between two collections are written from one side.
    /// </summary>
    internal static class DomainModelSerializer
    {
        /// <summary>The version of the file format this program writes and reads.</summary>
        public static readonly Version FormatVersion = new Version(1, 0);

        /// <summary>
        /// One description per type, built once and shared by writing and reading; every access
        /// goes through Describe under a lock.
        /// </summary>
        private static readonly Dictionary<Type, EntityDescription> Descriptions = new Dictionary<Type, EntityDescription>();

        /// <summary>
        /// Built on first use and then kept. It is only stored after Compile succeeds, so a failed
        /// load leaves it null and the next access tries again.
        /// </summary>
        private static XmlSchemaSet schemas;

        /// <summary>The schema of the experiment file entries (embedded in this assembly).</summary>
        public static XmlSchemaSet Schemas
        {
            get
            {
                if (schemas == null)
                {
                    XmlSchemaSet set = new XmlSchemaSet();
                    using (Stream stream = typeof(DomainModelSerializer).Assembly.GetManifestResourceStream("Telvimex.LC120.Infrastructure.Library.Services.ExperimentFile.xsd"))
                    using (XmlReader reader = XmlReader.Create(stream))
                    {
                        // A null target namespace makes the set take the one the schema itself
                        // declares.
                        set.Add(null, reader);
                    }
                    set.Compile();
                    schemas = set;
                }
                return schemas;
            }
        }

        public static void Write(DomainModelContainer container, Stream stream)
        {
            // Ids follow Collect's order from 1, so the study always gets id 1 and every id is
            // known before any link is written.
            List<EntityObject> entities = Collect(container);
            Dictionary<EntityObject, int> ids = new Dictionary<EntityObject, int>();
            foreach (EntityObject entity in entities)
            {
                ids.Add(entity, ids.Count + 1);
            }

            // CloseOutput false leaves the caller's stream open; disposing the writer flushes it.
            using (XmlWriter writer = XmlWriter.Create(stream, new XmlWriterSettings { Indent = true, CloseOutput = false }))
            {
                writer.WriteStartElement("experiment");
                // Only two components are written, as "1.0"; Read compares just the major number.
                writer.WriteAttributeString("version", FormatVersion.ToString(2));
                writer.WriteAttributeString("calculationPerformed", XmlConvert.ToString(container.CalculationPerformed));
                writer.WriteStartElement("study");
                writer.WriteAttributeString("ref", Id(ids, container.DimStudy));
                writer.WriteEndElement();
                // Categories are written as refs in their own order, which Read keeps. Collect
                // also enqueues each of them, so each one is written in full below as well.
                foreach (DimCategory category in container.AvailableCategories ?? new DimCategory[0])
                {
                    writer.WriteStartElement("category");
                    writer.WriteAttributeString("ref", Id(ids, category));
                    writer.WriteEndElement();
                }
                foreach (EntityObject entity in entities)
                {
                    // Entities go out in Collect's order, each one before the entities first
                    // reached through it.
                    WriteEntity(writer, entity, ids);
                }
                writer.WriteEndElement();
            }
        }

        /// <summary>
        /// Reads the experiment XML (checked against the schema) into a new container.
        /// </summary>
        /// <exception cref="InvalidOperationException">The XML does not meet the schema (inner
        /// XmlSchemaValidationException) or names an unknown entity, value or link.</exception>
        /// <exception cref="NotSupportedException">The file was written in a newer format
        /// version (the message is the version).</exception>
        public static DomainModelContainer Read(Stream stream)
        {
            // Validation covers the whole document before any entity is made, so a file that fails
            // the schema creates nothing.
            XElement root = LoadValidated(stream).Root;
            Version version = new Version((string)root.Attribute("version"));
            // Only a newer major version is refused: 1.7 is read as 1.0 is, while 2.0 throws.
            if (version.Major > FormatVersion.Major)
            {
                throw new NotSupportedException(version.ToString());
            }

            // First pass: every entity is created with its values and complexes and filed by id.
            // Links wait for the second pass, so they can point forwards or backwards in the file.
            Dictionary<int, EntityObject> entities = new Dictionary<int, EntityObject>();
            List<KeyValuePair<EntityObject, XElement>> elements = new List<KeyValuePair<EntityObject, XElement>>();
            Assembly modelAssembly = typeof(DimStudy).Assembly;
            foreach (XElement element in root.Elements("entity"))
            {
                string typeName = (string)element.Attribute("type");
                // The type attribute is a short class name, looked up only in the namespace and
                // assembly of DimStudy. Any other name, or a type not derived from EntityObject,
                // is rejected.
                Type type = modelAssembly.GetType(typeof(DimStudy).Namespace + "." + typeName);
                if (type == null || !typeof(EntityObject).IsAssignableFrom(type))
                {
                    throw new InvalidOperationException("Unknown entity type '" + typeName + "'.");
                }
                // The entity type needs a public parameterless constructor.
                EntityObject entity = (EntityObject)Activator.CreateInstance(type);
                EntityDescription description = Describe(type);
                foreach (XElement value in element.Elements("value"))
                {
                    SetValue(entity, description.Scalars, value);
                }
                foreach (XElement complex in element.Elements("complex"))
                {
                    PropertyInfo property = Find(description.Complexes, (string)complex.Attribute("name"));
                    // A complex value is a fresh instance of the property's declared type, filled
                    // from its value elements and then assigned whole.
                    object complexValue = Activator.CreateInstance(property.PropertyType);
                    EntityDescription complexDescription = Describe(property.PropertyType);
                    foreach (XElement value in complex.Elements("value"))
                    {
                        SetValue(complexValue, complexDescription.Scalars, value);
                    }
                    property.SetValue(entity, complexValue, null);
                }
                foreach (PropertyInfo property in description.Complexes.Where(p => !element.Elements("complex").Any(c => (string)c.Attribute("name") == p.Name)))
                {
                    // Written only when it was set: a complex value the file does not hold was null.
                    property.SetValue(entity, null, null);
                }
                // A repeated id makes Dictionary.Add throw ArgumentException.
                entities.Add((int)element.Attribute("id"), entity);
                elements.Add(new KeyValuePair<EntityObject, XElement>(entity, element));
            }

            // Second pass, entity by entity in file order, so collection items are added in the
            // order their links appear.
            foreach (KeyValuePair<EntityObject, XElement> pair in elements)
            {
                EntityDescription description = Describe(pair.Key.GetType());
                foreach (XElement link in pair.Value.Elements("link"))
                {
                    string name = (string)link.Attribute("name");
                    EntityObject target = Resolve(entities, (int)link.Attribute("ref"));
                    // A link name is tried as a single-valued reference first, then as a
                    // collection; a name that is neither throws through Find.
                    PropertyInfo reference = description.References.FirstOrDefault(p => p.Name == name);
                    if (reference != null)
                    {
                        reference.SetValue(pair.Key, target, null);
                    }
                    else
                    {
                        PropertyInfo collection = Find(description.Collections, name);
                        // EntityCollection's Add is called by reflection, since the item type
                        // differs per property.
                        collection.PropertyType.GetMethod("Add").Invoke(collection.GetValue(pair.Key, null), new object[] { target });
                    }
                }
            }

            // The study ref must resolve, or Resolve throws, and must point to a DimStudy.
            DimStudy study = Resolve(entities, (int)root.Element("study").Attribute("ref")) as DimStudy;
            if (study == null)
            {
                throw new InvalidOperationException("The study of the experiment file is not a study.");
            }
            // A category ref to a missing id throws, while a ref to an entity of another type is
            // dropped by OfType.
            DimCategory[] categories = root.Elements("category").Select(c => Resolve(entities, (int)c.Attribute("ref"))).OfType<DimCategory>().ToArray();
            return new DomainModelContainer(categories)
            {
                DimStudy = study,
                CalculationPerformed = (bool)root.Attribute("calculationPerformed"),
            };
        }

        /// <summary>
        /// Loads an XML entry checked against the experiment file schema; a schema error is
        /// thrown as InvalidOperationException with the XmlSchemaValidationException inside.
        /// </summary>
        public static XDocument LoadValidated(Stream stream)
        {
            // Without a ValidationEventHandler, the first schema error is thrown as
            // XmlSchemaValidationException. Flags None leaves out inline schemas, schema location
            // hints, identity constraints and warnings.
            XmlReaderSettings settings = new XmlReaderSettings
            {
                ValidationType = ValidationType.Schema,
                ValidationFlags = XmlSchemaValidationFlags.None,
                Schemas = Schemas,
                IgnoreWhitespace = true,
                IgnoreComments = true,
            };
            try
            {
                // XmlReader.Create leaves the stream open by default, so the caller still owns it.
                using (XmlReader reader = XmlReader.Create(stream, settings))
                {
                    return XDocument.Load(reader);
                }
            }
            catch (XmlSchemaValidationException exception)
            {
                throw new InvalidOperationException("Schema validation error.", exception);
            }
            catch (XmlException exception)
            {
                // Malformed XML is wrapped too, so callers handle one exception type for both
                // kinds of bad input.
                throw new InvalidOperationException("The experiment file holds no valid XML.", exception);
            }
        }

        /// <summary>
        /// Every entity of the model: breadth first from the study and the categories, each
        /// collection in its order, so children are listed in the order of their parent's
        /// collection. A category's collections are not followed: they hold whatever links to the
        /// category, also what the experiment no longer holds (steps the run editor replaced,
        /// removed dyes).
        /// </summary>
        private static List<EntityObject> Collect(DomainModelContainer container)
        {
            // result is the output order, seen keeps cycles of references and collections from
            // visiting an entity twice, and queue holds the entities still to expand.
            List<EntityObject> result = new List<EntityObject>();
            HashSet<EntityObject> seen = new HashSet<EntityObject>();
            Queue<EntityObject> queue = new Queue<EntityObject>();
            Action<EntityObject> enqueue = entity =>
            {
                // DimAnalysis entities are neither listed nor followed, so what is reachable only
                // through them is left out too. WriteEntity drops links to them because they get
                // no id.
                if (entity != null && !(entity is DimAnalysis) && seen.Add(entity))
                {
                    queue.Enqueue(entity);
                }
            };
            // Checked here because enqueue would skip a null study silently.
            if (container.DimStudy == null)
            {
                throw new InvalidOperationException("The experiment has no study.");
            }
            enqueue(container.DimStudy);
            foreach (DimCategory category in container.AvailableCategories ?? new DimCategory[0])
            {
                enqueue(category);
            }
            while (queue.Count > 0)
            {
                EntityObject entity = queue.Dequeue();
                result.Add(entity);
                EntityDescription description = Describe(entity.GetType());
                // References are followed before collections, which decides the ids of entities
                // reachable both ways.
                foreach (PropertyInfo reference in description.References)
                {
                    enqueue((EntityObject)reference.GetValue(entity, null));
                }
                foreach (PropertyInfo collection in entity is DimCategory ? new PropertyInfo[0] : description.Collections)
                {
                    foreach (EntityObject item in (IEnumerable)collection.GetValue(entity, null))
                    {
                        enqueue(item);
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Links are written only to entities that have an id, so references and items outside the
        /// collected graph are left out without error.
        /// </summary>
        private static void WriteEntity(XmlWriter writer, EntityObject entity, Dictionary<EntityObject, int> ids)
        {
            EntityDescription description = Describe(entity.GetType());
            writer.WriteStartElement("entity");
            // Only the short type name is written; Read looks it up in the model namespace.
            writer.WriteAttributeString("type", entity.GetType().Name);
            writer.WriteAttributeString("id", Id(ids, entity));
            WriteValues(writer, entity, description);
            foreach (PropertyInfo property in description.Complexes)
            {
                object complex = property.GetValue(entity, null);
                // A null complex writes nothing, and Read sets the property back to null.
                if (complex != null)
                {
                    writer.WriteStartElement("complex");
                    writer.WriteAttributeString("name", property.Name);
                    WriteValues(writer, complex, Describe(property.PropertyType));
                    writer.WriteEndElement();
                }
            }
            foreach (PropertyInfo property in description.References)
            {
                EntityObject target = (EntityObject)property.GetValue(entity, null);
                if (target != null && ids.ContainsKey(target))
                {
                    WriteLink(writer, property.Name, Id(ids, target));
                }
            }
            // Only collections written from this side; Read rebuilds the others from the links of
            // their items.
            foreach (PropertyInfo property in description.WrittenCollections)
            {
                foreach (EntityObject target in ((IEnumerable)property.GetValue(entity, null)).Cast<EntityObject>().Where(ids.ContainsKey))
                {
                    WriteLink(writer, property.Name, Id(ids, target));
                }
            }
            writer.WriteEndElement();
        }

        private static void WriteValues(XmlWriter writer, object item, EntityDescription description)
        {
            foreach (PropertyInfo property in description.Scalars)
            {
                object value = property.GetValue(item, null);
                // A null scalar is left out, so on reading the property keeps the value the new
                // instance starts with.
                if (value != null)
                {
                    writer.WriteStartElement("value");
                    writer.WriteAttributeString("name", property.Name);
                    writer.WriteString(ToText(value));
                    writer.WriteEndElement();
                }
            }
        }

        private static void WriteLink(XmlWriter writer, string name, string id)
        {
            writer.WriteStartElement("link");
            writer.WriteAttributeString("name", name);
            writer.WriteAttributeString("ref", id);
            writer.WriteEndElement();
        }

        private static string Id(Dictionary<EntityObject, int> ids, EntityObject entity)
        {
            return ids[entity].ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// An id not among the file's entities throws, with the id in the message.
        /// </summary>
        private static EntityObject Resolve(Dictionary<int, EntityObject> entities, int id)
        {
            EntityObject entity;
            if (!entities.TryGetValue(id, out entity))
            {
                throw new InvalidOperationException("The experiment file links to the missing entity " + id.ToString(CultureInfo.InvariantCulture) + ".");
            }
            return entity;
        }

        /// <summary>
        /// Used for values, complexes and collection links alike, so any unknown name fails the
        /// whole read.
        /// </summary>
        private static PropertyInfo Find(IEnumerable<PropertyInfo> properties, string name)
        {
            PropertyInfo property = properties.FirstOrDefault(p => p.Name == name);
            if (property == null)
            {
                throw new InvalidOperationException("Unknown property '" + name + "' in the experiment file.");
            }
            return property;
        }

        private static void SetValue(object item, IEnumerable<PropertyInfo> scalars, XElement value)
        {
            PropertyInfo property = Find(scalars, (string)value.Attribute("name"));
            // Nullable properties are parsed as their underlying type, so a double? written as 2.5
            // reads back as 2.5.
            Type type = Nullable.GetUnderlyingType(property.PropertyType) ?? property.PropertyType;
            property.SetValue(item, FromText(value.Value, type), null);
        }

        private static string ToText(object value)
        {
            // Round-trip mode keeps the DateTime Kind (UTC, local or unspecified) through writing
            // and reading.
            if (value is DateTime)
            {
                return XmlConvert.ToString((DateTime)value, XmlDateTimeSerializationMode.RoundtripKind);
            }
            // XmlConvert gives culture-free text that reads back to the same double, with INF,
            // -INF and NaN for the special values.
            if (value is double)
            {
                return XmlConvert.ToString((double)value);
            }
            if (value is bool)
            {
                return XmlConvert.ToString((bool)value);
            }
            // Other types use invariant-culture text, so numbers never depend on the machine's
            // culture.
            return Convert.ToString(value, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Mirrors ToText. Guid needs its own case because Convert.ChangeType cannot turn a string
        /// into a Guid.
        /// </summary>
        private static object FromText(string text, Type type)
        {
            if (type == typeof(string))
            {
                return text;
            }
            if (type == typeof(Guid))
            {
                return new Guid(text);
            }
            if (type == typeof(DateTime))
            {
                return XmlConvert.ToDateTime(text, XmlDateTimeSerializationMode.RoundtripKind);
            }
            if (type == typeof(double))
            {
                return XmlConvert.ToDouble(text);
            }
            if (type == typeof(bool))
            {
                return XmlConvert.ToBoolean(text);
            }
            // The remaining types go through Convert.ChangeType in invariant culture; text that
            // does not parse throws FormatException.
            return Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
        }

        private static EntityDescription Describe(Type type)
        {
            // The cache is shared static state, so lookup and insert happen under one lock.
            lock (Descriptions)
            {
                EntityDescription description;
                if (!Descriptions.TryGetValue(type, out description))
                {
                    description = new EntityDescription(type);
                    Descriptions.Add(type, description);
                }
                return description;
            }
        }

        /// <summary>The properties of an entity (or complex) class the file holds.</summary>
        private sealed class EntityDescription
        {
            public EntityDescription(Type type)
            {
                // Only public instance properties count, and the Edm attributes are looked up
                // including inherited ones.
                PropertyInfo[] properties = type.GetProperties(BindingFlags.Public | BindingFlags.Instance);
                // Scalars and complexes without a setter are skipped, since Read could not set
                // them.
                this.Scalars = properties.Where(p => p.IsDefined(typeof(EdmScalarPropertyAttribute), true) && p.CanWrite).ToArray();
                this.Complexes = properties.Where(p => p.IsDefined(typeof(EdmComplexPropertyAttribute), true) && p.CanWrite).ToArray();
                PropertyInfo[] navigations = properties.Where(p => p.IsDefined(typeof(EdmRelationshipNavigationPropertyAttribute), true)).ToArray();
                // References are navigation properties of an EntityObject type with a setter;
                // collections are those of type EntityCollection<T>.
                this.References = navigations.Where(p => typeof(EntityObject).IsAssignableFrom(p.PropertyType) && p.CanWrite).ToArray();
                this.Collections = navigations.Where(p => IsCollection(p.PropertyType)).ToArray();
                this.WrittenCollections = this.Collections.Where(p => WrittenFromThisSide(type, p)).ToArray();
            }

            public PropertyInfo[] Scalars { get; private set; }

            public PropertyInfo[] Complexes { get; private set; }

            public PropertyInfo[] References { get; private set; }

            public PropertyInfo[] Collections { get; private set; }

            /// <summary>
            /// Collections whose other end is no reference (many to many): written by the class
            /// whose name sorts first, or by this class when the other end has no property; the
            /// other collections are written as the links of their items.
            /// </summary>
            public PropertyInfo[] WrittenCollections { get; private set; }

            private static bool IsCollection(Type type)
            {
                return type.IsGenericType && type.GetGenericTypeDefinition() == typeof(EntityCollection<>);
            }

            private static bool WrittenFromThisSide(Type type, PropertyInfo collection)
            {
                // The other ends are the item type's properties on the same relationship. If one
                // of them is a single reference, the items write the link and this side does not.
                // With collections on both ends, the type whose name sorts first by ordinal
                // comparison writes: between classes named Probe and Sample, Probe writes. With no
                // other end at all, this side writes.
                string relationship = Relationship(collection);
                Type target = collection.PropertyType.GetGenericArguments()[0];
                PropertyInfo[] otherEnds = target.GetProperties(BindingFlags.Public | BindingFlags.Instance)
                    .Where(p => Relationship(p) == relationship).ToArray();
                if (otherEnds.Any(p => typeof(EntityObject).IsAssignableFrom(p.PropertyType)))
                {
                    return false;
                }
                return otherEnds.Length == 0 || string.CompareOrdinal(type.Name, target.Name) <= 0;
            }

            private static string Relationship(PropertyInfo property)
            {
                // A property without the navigation attribute yields null, so it never matches a
                // collection's relationship name.
                EdmRelationshipNavigationPropertyAttribute attribute = (EdmRelationshipNavigationPropertyAttribute)Attribute.GetCustomAttribute(property, typeof(EdmRelationshipNavigationPropertyAttribute), true);
                return attribute != null ? attribute.RelationshipName : null;
            }
        }
    }
}
