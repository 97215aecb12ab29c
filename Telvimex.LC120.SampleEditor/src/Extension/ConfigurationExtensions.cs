using System.Globalization;
using System.IO;
using System.Xml.Serialization;

namespace Telvimex.LC120.SampleEditor.Extension
{
    /// <summary>
    /// Helpers on the generated configuration classes (see ModuleData.xsd).
    /// </summary>
    public static class ConfigurationExtensions
    {
        /// <summary>
        /// Appends the gene and concentration visibility of the dye with the given key.
        /// </summary>
        public static void AddReactionVisibilityConfig(this visibilityConfig visibility, int dyeKey, bool geneVisible, bool concentrationVisible)
        {
            var reaction = new reactionConfig
            {
                key = dyeKey.ToString(CultureInfo.InvariantCulture),
                hasGeneVisible = geneVisible,
                hasConcentrationVisible = concentrationVisible
            };

            reactionConfig[] reactions = visibility.reaction ?? new reactionConfig[0];
            var extended = new reactionConfig[reactions.Length + 1];
            reactions.CopyTo(extended, 0);
            extended[reactions.Length] = reaction;
            visibility.reaction = extended;
        }

        /// <summary>
        /// Gets a deep copy of the plate view configuration.
        /// </summary>
        public static plateViewConfig Clone(this plateViewConfig configuration)
        {
            var serializer = new XmlSerializer(typeof(plateViewConfig));
            using (var stream = new MemoryStream())
            {
                serializer.Serialize(stream, configuration);
                stream.Position = 0;
                return (plateViewConfig)serializer.Deserialize(stream);
            }
        }
    }
}
