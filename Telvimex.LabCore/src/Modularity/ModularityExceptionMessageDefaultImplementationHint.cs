/*
 * Supplies hint text for module-loading error messages from an XML dictionary embedded in this
 * class's own assembly. The dictionary is read once in the constructor, and GetModulesHint returns
 * the entry for an interface name, or null when there is none.
 */
using System.IO;
using System.Reflection;
using System.Xml;

namespace Telvimex.LabCore.Modularity
{
    public class ModularityExceptionMessageDefaultImplementationHint : IModularityExceptionMessageDefaultImplementationHint
    {
        private const string EmbeddedResourceName = "Telvimex.LabCore.ModularityHintDictionary.xml";
        private SerializableDictionary<string, string> dictionaryModules;

        public ModularityExceptionMessageDefaultImplementationHint()
        {
            LoadDictionaryFromXml();
        }

        public string GetModulesHint(string interfaceToSearch)
        {
            if (!dictionaryModules.ContainsKey(interfaceToSearch))
                return null;

            return dictionaryModules[interfaceToSearch];
        }

        private void LoadDictionaryFromXml()
        {
            this.dictionaryModules = new SerializableDictionary<string, string>();
            var currentAssembly = GetType().Assembly;
            var stream = currentAssembly.GetManifestResourceStream(EmbeddedResourceName);
            // If the resource is absent, the dictionary stays empty and every hint lookup returns
            // null.
            if (stream != null)
            {
                using (var reader = XmlReader.Create(stream))
                {
                    this.dictionaryModules.ReadXml(reader);
                }
            }
        }
    }
}
