/*
 * Validates one or more XML documents against a schema passed as text, taking included schemas
 * from the embedded resources of the assembly that called ValidateFile. The schema is read and
 * compiled once into a set whose resolver is EmbeddedSchemaResolver, then each document is
 * streamed through a validating reader. A document's errors and warnings are gathered and, if
 * there are any, thrown together as one ParsingException, and the first failing document stops the
 * run.
 */
namespace Telvimex.DP.CalcPack.Common.IO
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using System.Text;
    using System.Xml;
    using System.Xml.Schema;
    using System.Xml.XPath;

    using Telvimex.DP.CalcPack.Common.Exception;

    /// <summary>
    /// Validates XML against a schema given as text. Schemas the text includes by file name are
    /// read from the embedded resources of the calling assembly. Any error or warning (an element
    /// the schema does not declare included) makes the document invalid.
    /// </summary>
    public static class XmlSchemaValidator
    {
        /// <summary>
        /// NoInlining keeps GetCallingAssembly pointing at the code that called ValidateFile; if
        /// this method were inlined, includes would be looked up among the resources of a different
        /// assembly.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void ValidateFile(IXPathNavigable document, string schema)
        {
            Validate(new[] { document }, schema, Assembly.GetCallingAssembly());
        }

        /// <summary>
        /// XmlNode implements IXPathNavigable, so the sequence passes on through interface
        /// covariance.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void ValidateFile(IEnumerable<XmlNode> documents, string schema)
        {
            Validate(documents, schema, Assembly.GetCallingAssembly());
        }

        private static void Validate(IEnumerable<IXPathNavigable> documents, string schema, Assembly schemaAssembly)
        {
            if (documents == null)
            {
                throw new ArgumentNullException("documents");
            }

            if (string.IsNullOrEmpty(schema))
            {
                throw new ArgumentNullException("schema");
            }

            // The resolver must be set before the schema is added, since its includes are fetched
            // while the set processes it.
            var schemaSet = new XmlSchemaSet { XmlResolver = new EmbeddedSchemaResolver(schemaAssembly) };
            using (var reader = new StringReader(schema))
            {
                schemaSet.Add(XmlSchema.Read(reader, null));
            }

            // Compiled once here and shared by every document below.
            schemaSet.Compile();

            foreach (var document in documents)
            {
                if (document == null)
                {
                    throw new ParsingException("No XML document given.", string.Empty);
                }

                // A fresh buffer for each document, so a message lists only that document's
                // problems.
                var errors = new StringBuilder();
                var settings = new XmlReaderSettings
                    {
                        ConformanceLevel = ConformanceLevel.Auto,
                        ValidationType = ValidationType.Schema,
                        Schemas = schemaSet,
                        ValidationFlags = XmlSchemaValidationFlags.ReportValidationWarnings
                    };
                // Warnings are collected like errors, so an undeclared element also fails the
                // document; the line is 0 when the event carries no exception.
                settings.ValidationEventHandler += (sender, e) => errors.AppendLine(
                    string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0}: {1} (line {2})", e.Severity, e.Message, e.Exception == null ? 0 : e.Exception.LineNumber));

                try
                {
                    using (var reader = XmlReader.Create(document.CreateNavigator().ReadSubtree(), settings))
                    {
                        // Reading to the end is what drives validation; the loop body stays empty.
                        while (reader.Read())
                        {
                        }
                    }
                }
                catch (XmlException ex)
                {
                    throw new ParsingException(ex, string.Empty);
                }

                if (errors.Length > 0)
                {
                    throw new ParsingException("The document does not match its schema: " + errors, string.Empty);
                }
            }
        }

        /// <summary>
        /// Resolves an included schema by its file name among the manifest resources of an
        /// assembly.
        /// </summary>
        private sealed class EmbeddedSchemaResolver : XmlResolver
        {
            private readonly Assembly assembly;

            public EmbeddedSchemaResolver(Assembly assembly)
            {
                this.assembly = assembly;
            }

            public override System.Net.ICredentials Credentials
            {
                set { }
            }

            public override Uri ResolveUri(Uri baseUri, string relativeUri)
            {
                return new Uri("resource:///" + Path.GetFileName(relativeUri));
            }

            public override object GetEntity(Uri absoluteUri, string role, Type ofObjectToReturn)
            {
                var fileName = Path.GetFileName(absoluteUri.AbsolutePath);
                // Matches the bare name or a namespaced resource name ending in it, e.g. types.xsd
                // matches X.Schemas.types.xsd; the first match wins.
                var name = this.assembly.GetManifestResourceNames()
                    .FirstOrDefault(n => n.Equals(fileName, StringComparison.OrdinalIgnoreCase)
                                         || n.EndsWith("." + fileName, StringComparison.OrdinalIgnoreCase));
                if (name == null)
                {
                    throw new FileNotFoundException("Included schema not found among the resources of " + this.assembly.GetName().Name, fileName);
                }

                return this.assembly.GetManifestResourceStream(name);
            }
        }
    }
}
