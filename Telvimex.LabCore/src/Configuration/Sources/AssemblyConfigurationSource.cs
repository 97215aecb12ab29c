using System;
using System.Collections.Generic;
using System.Configuration;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml;
using System.Xml.XPath;

using Telvimex.LabCore.Xml.XPath;

namespace Telvimex.LabCore.Configuration.Sources
{
    /// <summary>
    /// Represents a complex configuration source based on configuration embedded in an <see cref="Assembly"/>.
    /// </summary>
    public class AssemblyConfigurationSource
    :
        ConfigurationSourceBase
    {
        #region Constant and Data Members

        /// <summary>
        /// Default name for a section name attribute.
        /// </summary>
        private const string NameAttribute = "name";

        /// <summary>
        /// Default name for a section type attribute.
        /// </summary>
        private const string TypeAttribute = "type";

        /// <summary>
        /// XPath query to use when selecting section declarations.
        /// </summary>
        /// <value>
        /// The following XML structure is expected:
        /// <code lang="xml">
        /// <![CDATA[
        /// <configuration>
        ///   <configSections>
        ///     <!-- A section declaration with a qualified name (source.type carries an assembly name) -->
        ///     <section name="assemblySection" type="sourceTest.assemblyConfiguration, sourceTest.assemblyConfiguration, Version=3.2.4.2453, Culture=neutral, PublicKeyToken=null">
        ///     <!-- A section declaration with an unqualified name (source.type does not carry an assembly name) -->
        ///     <section name="typedSection" type="source.type, source.type">
        ///   </configSections>
        /// </configuration>
        /// ]]>
        /// </code>
        /// </value>
        private const string SectionDeclarationQuery = "configuration/configSections/section";

        /// <summary>
        /// Query template to query a configuration section.
        /// </summary>
        /// <value>
        /// The following XML structure is expected:
        /// <code lang="xml">
        /// <![CDATA[ 
        /// <configuration>
        ///   <typedSection></typedSection>
        /// </configuration>
        /// ]]>
        /// </code>
        /// </value>
        private const string SectionQueryTemplate = "configuration/{0}";
        #endregion

        #region Construction and Initialization

        /// <summary>
        /// Initializes a new instance of the <see cref="AssemblyConfigurationSource"/> class.
        /// </summary>
        /// <param name="assembly">The assembly from which configuration sections originate.</param>
        /// <param name="resourceName">The embedded resource carring configuration sections.</param>
        /// <exception cref="ArgumentNullException">
        /// <paramref name="assembly"/> is <see langword="null"/>.
        /// <para>OR</para>
        /// <paramref name="resourceName"/> is <see langword="null"/>.
        /// </exception>
        public AssemblyConfigurationSource(Assembly assembly, String resourceName)
        {
            // Both arguments are checked before anything is read, so a bad argument never reaches
            // the resource parsing done at the end of the constructor.
            Guard.ArgumentIsNotNull(assembly, "assembly");
            Guard.ArgumentIsNotNullOrEmpty(resourceName, "resourceName");

            Assembly = assembly;
            ResourceName = resourceName;

            // Section declarations are parsed eagerly, so an undeclarable or unloadable section
            // type makes the constructor throw instead of the first lookup.
            DefinedSections = ParseSectionDefinitions();
            // The cache starts empty. Section bodies are deserialized lazily, on the first
            // GetSection for each name.
            CachedSections = new Dictionary<string, SectionBase>();
        }
        #endregion

        #region Public Properties

        /// <summary>
        /// Gets the assembly from which configuration sections originate.
        /// </summary>
        /// <value>
        /// The assembly from which configuration sections originate.
        /// </value>
        public Assembly Assembly
        {
            get;

            private set;
        }

        /// <summary>
        /// Gets the embedded resource carring configuration sections.
        /// </summary>
        /// <value>
        /// The embedded resource carring configuration sections.
        /// </value>
        public String ResourceName
        {
            get;

            private set;
        }
        #endregion

        #region Protected Properties

        /// <summary>
        /// Gets the defined sections.
        /// </summary>
        /// <value>
        /// The defined sections.
        /// </value>
        protected Dictionary<String, Type> DefinedSections
        {
            get;

            private set;
        }

        /// <summary>
        /// Gets the cached sections.
        /// </summary>
        /// <value>
        /// The cached sections.
        /// </value>
        protected Dictionary<String, SectionBase> CachedSections
        {
            get;

            private set;
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Determines whether the configuration source contains a configuration section with the provided name.
        /// </summary>
        /// <param name="sectionName">Name of the section to look for.</param>
        /// <returns>
        /// True if the LabCore.Configuration contains a <see cref="ConfigurationSection"/> object for the provided <paramref name="sectionName">section name</paramref>.
        /// </returns>
        /// <exception cref="ArgumentNullException">
        /// <paramref name="sectionName"/> is <see langword="null"/>.
        /// </exception>
        public override bool ContainsSection(String sectionName)
        {
            Guard.ArgumentIsNotNullOrEmpty(sectionName, "sectionName");

            // Only the declarations in configSections count here. A declared name whose element is
            // missing still returns true, while GetSection for it throws from ParseSection.
            return DefinedSections.ContainsKey(sectionName);
        }

        /// <summary>
        /// Loads the <paramref name="sectionName">specified configuration service</paramref>.
        /// </summary>
        /// <param name="sectionName">Name of the section to look for.</param>
        /// <returns>
        /// An instance of the specified LabCore.Configuration <paramref name="sectionName">section</paramref> if it exists; otherwise <see langword="null"/> (Nothing in Visual Basic).
        /// </returns>
        /// <exception cref="ArgumentNullException">
        /// <paramref name="sectionName"/> is <see langword="null"/>.
        /// </exception>
        public override ConfigurationSection GetSection(String sectionName)
        {
            Guard.ArgumentIsNotNullOrEmpty(sectionName, "sectionName");

            SectionBase section = null;

            // The cache is checked first, so each section is deserialized at most once per source
            // instance and later callers get the same object.
            if (CachedSections.ContainsKey(sectionName))
            {
                section = CachedSections[sectionName];
            }
            else if (DefinedSections.ContainsKey(sectionName))
            {
                // ParseSection throws when the element is absent. The Add below is then skipped,
                // so nothing is cached and the next call parses again.
                section = ParseSection(sectionName, DefinedSections[sectionName]);

                CachedSections.Add(sectionName, section);
            }

            // Null for a name that was never declared.
            return section;
        }

        /// <summary>
        /// Returns all defined strongly typed sections.
        /// </summary>
        /// <returns>
        /// A collection of <see cref="ConfigurationSection"/> objects.
        /// </returns>
        /// <exception cref="ArgumentTypeException">
        /// <paramref name="sectionType"/> is not compatible to <see cref="ConfigurationSection"/>.
        /// </exception>
        public override IEnumerable<ConfigurationSection> GetSections(Type sectionType)
        {
            // Only SectionBase types can be declared in this source, so narrower requests are the
            // only ones that can match.
            Guard.ArgumentTypeIsAssignable(typeof(SectionBase), sectionType, "sectionType");

            // The result is lazy: sections are parsed only as enumeration reaches them. Going
            // through GetSection means each parsed section also lands in the cache.
            return DefinedSections.Where(section => sectionType.IsAssignableFrom(section.Value))
                                  .Select(section => GetSection(section.Key));
        }

        #endregion

        #region Protected Methods

        /// <summary>
        /// Parses the embedded assembly XML resource to gather all declared configuration sections.
        /// </summary>
        /// <returns>
        /// A dictionary of declared section names and their types.
        /// </returns>
        protected Dictionary<String, Type> ParseSectionDefinitions()
        {
            Dictionary<String, Type> definedSections = new Dictionary<String, Type>();

            // Open the assembly's embedded resource stream.
            using (Stream stream = Assembly.GetManifestResourceStream(ResourceName))
            {
                // The document is not kept. ParseSection opens the resource and reads it again for
                // each section it parses.
                XPathDocument xmlDoc = new XPathDocument(stream);
                XPathNavigator docNav = xmlDoc.CreateNavigator();

                // Gather all declared configuration sections.
                foreach (XPathNavigator node in docNav.Select(SectionDeclarationQuery))
                {
                    // Retrieve the section's name and type from its attributes.
                    String sectionName = node.GetAttribute<String>(NameAttribute, String.Empty);
                    // A missing attribute yields the supplied default, String.Empty, and the check
                    // below then skips the declaration.
                    String sectionTypeName = node.GetAttribute<String>(TypeAttribute, String.Empty);

                    // Only non-empty section names and section types are relevant.
                    if (!String.IsNullOrEmpty(sectionName) && !String.IsNullOrEmpty(sectionTypeName))
                    {
                        // Create the section's type.
                        try
                        {
                            // The type attribute must name a type the converter can resolve. An
                            // assembly-qualified name is needed for types outside the assemblies
                            // searched by default.
                            TypeNameConverter converter = new TypeNameConverter();
                            Type sectionType = converter.ConvertFromString(sectionTypeName) as Type;

                            // The type must derive from SectionBase because ParseSection creates
                            // it as SectionBase and calls Deserialize on it.
                            if ((sectionType != null) && (typeof(SectionBase).IsAssignableFrom(sectionType)))
                            {
                                // A second declaration with the same name also throws
                                // ArgumentException here. It is therefore reported by the catch
                                // below with the type-load message.
                                definedSections.Add(sectionName, sectionType);
                            }
                            else
                            {
                                String message = String.Format(CultureInfo.InvariantCulture,
                                                                 "The type of the configuration section '{0}' does not inherit from '{1}'. " +
                                                                 "The '{2}' can only contain configuration sections inherited from '{1}'.",
                                                                 sectionName, typeof(SectionBase).FullName, typeof(AssemblyConfigurationSource).FullName);

                                // ConfigurationErrorsException is not an ArgumentException, so it
                                // passes the catch below unchanged.
                                throw new ConfigurationErrorsException(message);
                            }
                        }
                        catch (ArgumentException ex)
                        {
                            // This catches ArgumentException from resolving the type name and from
                            // a duplicate key. The original exception is kept as the inner
                            // exception.
                            String message = String.Format(CultureInfo.InvariantCulture,
                                                             "Could not load the type '{0}' of the configuration section '{1}'.",
                                                             sectionTypeName, sectionName);

                            throw new ConfigurationErrorsException(message, ex);
                        }
                    }
                }
            }

            // Declarations with an empty name or type are skipped without error. A resource with
            // no declarations yields an empty dictionary.
            return definedSections;
        }

        /// <summary>
        /// Parses the embedded assembly XML resource to find the specified configuration section.
        /// </summary>
        /// <param name="sectionName">Name of the section to look for.</param>
        /// <param name="sectionType">Type of the section to look for.</param>
        /// <returns>
        /// A newly created configuration section.
        /// </returns>
        /// <exception cref="ConfigurationErrorsException">
        /// <paramref name="sectionName"/> could not be located in assembly.
        /// </exception>
        protected SectionBase ParseSection(String sectionName, Type sectionType)
        {
            Guard.ArgumentIsNotNullOrEmpty(sectionName, "sectionName");
            Guard.ArgumentIsNotNull(sectionType, "sectionType");

            // A fresh instance is created on every call, before the resource is opened. A type
            // that cannot be instantiated therefore fails before any XML is read.
            SectionBase section = sectionType.CreateInstance<SectionBase>();

            // Open the assembly's embedded resource stream.
            using (Stream stream = Assembly.GetManifestResourceStream(ResourceName))
            {
                // The resource is opened again because the section declarations were parsed from a
                // separate, discarded document.
                XPathDocument xmlDoc = new XPathDocument(stream);
                XPathNavigator docNav = xmlDoc.CreateNavigator();

                // Load the section's XML data.
                XPathNavigator sectionNav = docNav.SelectSingleNode(string.Format(CultureInfo.InvariantCulture, SectionQueryTemplate, sectionName));

                // The section name is inserted into the XPath as is. For example, "typedSection"
                // becomes "configuration/typedSection", so names must be valid element names
                // directly under configuration.
                if (sectionNav == null)
                {
                    String message = String.Format(CultureInfo.InvariantCulture, "Could not find configuration section '{0}'.", sectionName);

                    throw new ConfigurationErrorsException(message);
                }

                // Deserialize.
                using (StringReader stringReader = new StringReader(sectionNav.OuterXml))
                {
                    // Reading from the section's OuterXml makes the section element the root of
                    // what Deserialize sees, apart from the rest of the document.
                    XmlReader reader = XmlReader.Create(stringReader);

                    section.Deserialize(reader);
                }
            }

            return section;
        }

        #endregion
    }
}
