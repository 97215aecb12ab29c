namespace Telvimex.LC120.Core
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO;
    using System.Net;
    using System.Reflection;
    using System.Xml;

    /// <summary>Represents an XML resource resolver for XML resources kept as embaded resources in assembly.</summary>
    public class AssemblyXmlResolver : XmlResolver
    {
        /// <summary>Mapping between XML resource URIs and embaded resources in assembly.</summary>
        private Dictionary<string, string> xmlResourceMap;

        #region XmlResolver implementation

        /// <summary>
        /// When overridden in a derived class, sets the credentials used to authenticate Web requests.
        /// </summary>
        public override ICredentials Credentials
        {
            set { throw new NotImplementedException(); }
        }

        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="AssemblyXmlResolver"/> class.
        /// </summary>
        /// <param name="xmlResourceMap">The mapping between XML resource URIs and embaded resources paths in assembly.</param>
        public AssemblyXmlResolver(Dictionary<string, string> xmlResourceMap)
        {
            if (xmlResourceMap == null)
            {
                throw new ArgumentNullException("xmlResourceMap");
            }

            // The map is copied, so later changes to the caller's dictionary do not affect
            // resolution.
            this.xmlResourceMap = new Dictionary<string, string>(xmlResourceMap);
        }

        #region XmlResolver overrides

        /// <summary>
        /// When overridden in a derived class, maps a URI to an object that contains the actual resource.
        /// </summary>
        /// <param name="absoluteUri">An absolute URI representing the XML resource to return.</param>
        /// <param name="role">Not used.</param>
        /// <param name="ofObjectToReturn">The Type of object to return.</param>
        /// <returns>A stream containing requested resource.</returns>
        public override object GetEntity(Uri absoluteUri, string role, Type ofObjectToReturn)
        {
            if (absoluteUri == null)
            {
                throw new ArgumentNullException("absoluteUri");
            }

            // Only stream results are supported. Any other requested type, including null, is
            // rejected before the URI is examined.
            if (ofObjectToReturn == null || !ofObjectToReturn.Equals(typeof(Stream)))
            {
                throw new XmlException("Type of object to return has to be System.IO.Stream.");
            }

            if (!absoluteUri.IsAbsoluteUri)
            {
                throw new UriFormatException("xML resource Uri has to be absolute.");
            }

            string uri = absoluteUri.OriginalString;

            int lastSlashIndex = uri.LastIndexOf("/", StringComparison.Ordinal) + 1;
            string fileName = uri.Substring(lastSlashIndex);

            // The lookup is keyed on the file name alone, so two URIs that end in the same file
            // name resolve to the same resource.
            if (this.xmlResourceMap.ContainsKey(fileName))
            {
                string resourcePath = this.xmlResourceMap[fileName];

                if (string.IsNullOrEmpty(resourcePath))
                {
                    throw new InvalidOperationException("Assembly resource path cannot be empty");
                }

                // A resource path has the form "assembly/embedded.resource.name" and is split at
                // the first slash. A path with no slash, or with the slash as its last character,
                // is rejected.
                int assemblyDivider = resourcePath.IndexOf("/", StringComparison.Ordinal);
                if (assemblyDivider == -1 || assemblyDivider == resourcePath.Length - 1)
                {
                    throw new InvalidOperationException(string.Format(
                        CultureInfo.CurrentCulture, "Invalid assembly resource path: '{0}'", new object[] { resourcePath }));
                }

                string assemblyName = resourcePath.Substring(0, assemblyDivider);
                if (string.IsNullOrEmpty(assemblyName))
                {
                    throw new InvalidOperationException("Assembly name cannot be empty");
                }

                // The length is everything after the slash. For "Core/A.xsd", the divider is 4 and
                // the call is Substring(5, 10 - 1 - 4 = 5), which gives "A.xsd".
                string embededResourcePath = resourcePath.Substring(assemblyDivider + 1, resourcePath.Length - 1 - assemblyName.Length);
                if (string.IsNullOrEmpty(embededResourcePath))
                {
                    throw new InvalidOperationException("Embeded resource path cannot be empty");
                }

                return this.GetResourceStream(assemblyName, embededResourcePath);
            }
            else
            {
                throw new InvalidOperationException(
                    string.Format(CultureInfo.CurrentCulture, "XML resource URI '{0}' is not mapped.", new object[] { uri }));
            }
        }

        #endregion

        /// <summary>
        /// Gets xml resource stream.
        /// </summary>
        /// <param name="assemblyName">The assembly name.</param>
        /// <param name="resourcePath">Path to the embedded resource in assembly.</param>
        /// <returns>The stream of requested schema.</returns>
        private Stream GetResourceStream(string assemblyName, string resourcePath)
        {
            Assembly assembly = null;

            try
            {
                // AssemblyName.GetAssemblyName reads an assembly file, so the assembly part of the
                // map entry is a file path rather than a display name.
                assembly = Assembly.Load(AssemblyName.GetAssemblyName(assemblyName));
            }
            catch (FileNotFoundException e)
            {
                throw new InvalidOperationException(string.Format(CultureInfo.CurrentCulture, "Assembly '{0}' cannot be found.", new object[] { assemblyName }), e);
            }
            catch (FileLoadException e)
            {
                throw new InvalidOperationException(string.Format(CultureInfo.CurrentCulture, "Assembly '{0}' cannot be loaded.", new object[] { assemblyName }), e);
            }
            catch (BadImageFormatException e)
            {
                throw new InvalidOperationException(string.Format(CultureInfo.CurrentCulture, "Assembly '{0}' is not valid.", new object[] { assemblyName }), e);
            }

            Stream stream = null;

            try
            {
                stream = assembly.GetManifestResourceStream(resourcePath);
            }
            catch (FileNotFoundException e)
            {
                throw new InvalidOperationException(string.Format(CultureInfo.CurrentCulture, "Resource '{0}' cannot be found.", new object[] { resourcePath }), e);
            }
            catch (FileLoadException e)
            {
                throw new InvalidOperationException(string.Format(CultureInfo.CurrentCulture, "Resource '{0}' cannot be loaded.", new object[] { resourcePath }), e);
            }
            catch (BadImageFormatException e)
            {
                throw new InvalidOperationException(string.Format(CultureInfo.CurrentCulture, "Resource '{0}' is not valid.", new object[] { resourcePath }), e);
            }

            return stream;
        }
    }
}
