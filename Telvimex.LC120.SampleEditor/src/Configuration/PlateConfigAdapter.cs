/*
 * Exposes a plateViewConfig object as an ISampleInPlateConfig: it reads and writes the
 * sample-attribute visibility flags, the visibility of each dye's reaction and the color of each
 * sample type. Wherever the configuration holds no entry, it falls back to values from
 * Settings.Default. Setters edit the wrapped plateViewConfig in place, create missing visibility
 * and colorCodes sections as needed, and grow their arrays by one element when a key is new.
 * Lookups match entries by exact name, or by parsing the stored string key as an invariant-culture
 * integer, and take the first match. The dye and sample-type sequences given to the constructor
 * decide which keys CopyFrom and ReactionsConfiguration walk.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Globalization;
using System.Linq;
using Telvimex.LC120.Core;
using Telvimex.LC120.ControlKit;
using Telvimex.LC120.SampleEditor.Extension;
using Telvimex.LC120.SampleEditor.Model;
using Telvimex.LC120.SampleEditor.Properties;
using log4net;

namespace Telvimex.LC120.SampleEditor.Configuration
{
    /// <summary>
    /// Holds a reference to the caller's plateViewConfig rather than a copy, so edits made here are
    /// seen by every holder of that object; Clone gives an adapter over plateConfig.Clone()
    /// instead.
    /// </summary>
    public class PlateConfigAdapter : ISampleInPlateConfig, ICloneable
    {
        /// <summary>
        /// Returns the object passed to the constructor, with every edit made through this adapter.
        /// </summary>
        public plateViewConfig PlateConfig
        {
            get { return plateConfig; }
        }

        /// <summary>
        /// plateConfiguration must not be null. availableDyes and availableSampleTypes may be null,
        /// and then ReactionsConfiguration is empty and CopyFrom copies no reaction or color
        /// entries.
        /// </summary>
        public PlateConfigAdapter(plateViewConfig plateConfiguration, IEnumerable<IDye> availableDyes, IEnumerable<ISampleType> availableSampleTypes)
        {
            if (plateConfiguration == null)
            {
                throw new ArgumentNullException("plateConfiguration", "Argument can not be null.");
            }
            plateConfig = plateConfiguration;
            dyes = availableDyes;
            sampleTypes = availableSampleTypes;
        }

        #region Implementation of ISampleInPlateConfig

        /// <summary>
        /// A stored SampleCondition attribute wins over the application setting. The getter never
        /// writes the default back, so the configuration gains the attribute only once the setter
        /// runs.
        /// </summary>
        public bool IsSampleConditionVisible
        {
            get
            {
                const string SampleConditionAttributeName = "SampleCondition";
                bool result;
                bool exist = TryGetVisibilityAttribute(SampleConditionAttributeName, out result);
                if (exist)
                {
                    return result;
                }
                return Settings.Default.Plate_SampleConditionVisible;

            }
            set
            {
                SetVisibilityAttribute("SampleCondition", value);
            }
        }

        /// <summary>
        /// Same lookup as IsSampleConditionVisible, using the SampleName attribute and the
        /// Plate_SampleNameVisible setting.
        /// </summary>
        public bool IsSampleNameVisible
        {
            get
            {
                const string SampleNameAttributeName = "SampleName";
                bool result;
                bool exist = TryGetVisibilityAttribute(SampleNameAttributeName, out result);
                if (exist)
                {
                    return result;
                }

                return Settings.Default.Plate_SampleNameVisible;
            }
            set
            {
                SetVisibilityAttribute("SampleName", value);
            }
        }

        /// <summary>
        /// Same lookup as IsSampleConditionVisible, using the SampleReplicate attribute and the
        /// Plate_SampeReplicateVisible setting.
        /// </summary>
        public bool IsSampleReplicateVisible
        {
            get
            {
                const string SampleReplicateAttributeName = "SampleReplicate";
                bool result;
                bool exist = TryGetVisibilityAttribute(SampleReplicateAttributeName, out result);
                if (exist)
                {
                    return result;
                }
                return Settings.Default.Plate_SampeReplicateVisible;
            }
            set
            {
                SetVisibilityAttribute("SampleReplicate", value);
            }
        }

        /// <summary>
        /// Same lookup as IsSampleConditionVisible, using the SampleType attribute and the
        /// Plate_SampleTypeVisible setting.
        /// </summary>
        public bool IsSampleTypeVisible
        {
            get
            {
                const string SampleTypeAttributeName = "SampleType";
                bool result;
                bool exist = TryGetVisibilityAttribute(SampleTypeAttributeName, out result);
                if (exist)
                {
                    return result;
                }
                return Settings.Default.Plate_SampleTypeVisible;

            }
            set
            {
                SetVisibilityAttribute("SampleType", value);
            }
        }

        /// <summary>
        /// Builds a new list on each read, one entry per dye in the order of the dyes sequence.
        /// GetReactionConfiguration records defaults for dyes that have no entry, so reading this
        /// property can add reaction entries to the wrapped configuration.
        /// </summary>
        public ReadOnlyCollection<IReactionInPlateConfig> ReactionsConfiguration
        {
            get
            {
                var reactionInPlateConfig = new List<IReactionInPlateConfig>();

                if (dyes != null)
                {
                    foreach (IDye dye in dyes)
                    {
                        IReactionInPlateConfig configuration = GetReactionConfiguration(dye);
                        reactionInPlateConfig.Add(configuration);
                    }
                }

                return reactionInPlateConfig.AsReadOnly();
            }
        }

        /// <summary>
        /// The enable flag of colorCodes overrides Plate_UseSampleTypeColorCoding only when the
        /// colorCodes section exists. When that section is absent, the setter creates it holding
        /// just the flag.
        /// </summary>
        public bool UseColorCoding
        {
            get
            {
                bool result = Settings.Default.Plate_UseSampleTypeColorCoding;
                if (plateConfig.colorCodes != null)
                {
                    result = plateConfig.colorCodes.enable;
                }

                return result;
            }
            set
            {
                if (plateConfig.colorCodes != null)
                {
                    plateConfig.colorCodes.enable = value;
                }
                else
                {
                    plateConfig.colorCodes = new colorCodesConfig()
                        {
                            enable = value
                        };
                }
            }
        }

        /// <summary>
        /// Copies the four visibility flags and the color-coding switch, then one color per known
        /// sample type and one reaction entry per known dye; keys present only in the source are
        /// not copied. When the source is itself a PlateConfigAdapter, reading its reactions can
        /// add default entries to the source.
        /// </summary>
        public void CopyFrom(ISampleInPlateConfig sampleConfigToCopy)
        {
            if (sampleConfigToCopy == null)
            {
                throw new ArgumentNullException("sampleConfigToCopy", "Argument can not be null.");
            }
            IsSampleNameVisible = sampleConfigToCopy.IsSampleNameVisible;
            IsSampleTypeVisible = sampleConfigToCopy.IsSampleTypeVisible;
            IsSampleConditionVisible = sampleConfigToCopy.IsSampleConditionVisible;
            IsSampleReplicateVisible = sampleConfigToCopy.IsSampleReplicateVisible;
            UseColorCoding = sampleConfigToCopy.UseColorCoding;
            if (sampleTypes != null)
            {
                foreach (ISampleType sampleType in sampleTypes)
                {
                    // The source's color already has its settings fallback applied, and
                    // SetSampleTypeColor always stores an entry, so every known sample type ends
                    // up with an explicit colorCode entry here.
                    SetSampleTypeColor(sampleType.BusinessKey, sampleConfigToCopy.GetSampleTypeColor(sampleType.BusinessKey));
                }
            }
            if (dyes != null)
            {
                foreach (IDye dye in dyes)
                {
                    IReactionInPlateConfig reactionConfig = sampleConfigToCopy.GetReactionConfiguration(dye);
                    // The new reactionConfig is keyed by the source's DyeKey, and the
                    // ReactionConfigAdapter constructor checks that key against this dye, throwing
                    // InvalidOperationException if they differ.
                    var config = new reactionConfig()
                        {
                            key = reactionConfig.DyeKey.ToString(CultureInfo.InvariantCulture),
                            hasGeneVisible = reactionConfig.IsGeneVisible,
                            hasConcentrationVisible = reactionConfig.IsConcentrationVisible
                        };
                    SetReactionConfiguration(new ReactionConfigAdapter(config,dye));
                }
            }

        }

        /// <summary>
        /// Returns an adapter over the first stored entry whose key parses to the dye's
        /// BusinessKey. If there is none, the adapter wraps a new entry holding the
        /// Plate_GeneDefaultVisibility and Plate_ConcentrationDefaultVisibility settings.
        /// associatedDye must not be null, since it is dereferenced first.
        /// </summary>
        public IReactionInPlateConfig GetReactionConfiguration(IDye associatedDye)
        {
            var defaultConfig = new reactionConfig()
                                    {
                                        key = associatedDye.BusinessKey.ToString(CultureInfo.InvariantCulture),
                                        hasGeneVisible = Settings.Default.Plate_GeneDefaultVisibility,
                                        hasConcentrationVisible = Settings.Default.Plate_ConcentrationDefaultVisibility
                                    };
            // Because this section is created here, even a plain lookup leaves a visibility
            // element in the configuration.
            if (plateConfig.visibility == null)
            {
                plateConfig.visibility = new visibilityConfig();
            }

            if (plateConfig.visibility.reaction != null)
            {
                // Each stored key goes through int.Parse, so a key that is not an integer string
                // makes this lookup throw.
                IEnumerable<reactionConfig> searchedReactionConfig = plateConfig.visibility.reaction.Where(r => int.Parse(r.key, CultureInfo.InvariantCulture) == associatedDye.BusinessKey);
                if (searchedReactionConfig.Count() > 0)
                {
                    // If several entries share the key, the first in array order is used.
                    defaultConfig = searchedReactionConfig.FirstOrDefault();
                }
                else
                {
                    // When no entry matches, AddReactionVisibilityConfig is called with the dye
                    // key and the default flags; the adapter returned below still wraps
                    // defaultConfig.
                    plateConfig.visibility.AddReactionVisibilityConfig(associatedDye.BusinessKey, defaultConfig.hasGeneVisible, defaultConfig.hasConcentrationVisible);
                }
            }
            else
            {
                plateConfig.visibility.AddReactionVisibilityConfig(associatedDye.BusinessKey, defaultConfig.hasGeneVisible, defaultConfig.hasConcentrationVisible);
            }

            return new ReactionConfigAdapter(defaultConfig, associatedDye);
        }

        /// <summary>
        /// Resolves the color in two stages. First comes the built-in default from Settings.Default
        /// for the six listed sample types, or white for any other key; then a colorCodes entry
        /// whose sampleType parses to the key replaces it. For example, NTCSampleType with no
        /// stored entry yields the Plate_NtcTypeDefaultColor setting, while a stored entry yields
        /// its own converted color.
        /// </summary>
        public Color GetSampleTypeColor(int sampleTypeKey)
        {
            Color result;
            try
            {
                switch (sampleTypeKey)
                {
                    case (int)Constants.SampleType.UnknownSampleType:
                        result = ColorToStringConverter.ConvertBack(Settings.Default.Plate_UnknownTypeDefaultColor);
                        break;
                    case (int)Constants.SampleType.StandardSampleType:
                        result = ColorToStringConverter.ConvertBack(Settings.Default.Plate_StandardTypeDefaultColor);
                        break;
                    case (int)Constants.SampleType.PositiveControlSampleType:
                        result = ColorToStringConverter.ConvertBack(Settings.Default.Plate_PositiveTypeDefaultColor);
                        break;
                    case (int)Constants.SampleType.NegativeControlSampleType:
                        result = ColorToStringConverter.ConvertBack(Settings.Default.Plate_NegativeTypeDefaultColor);
                        break;
                    case (int)Constants.SampleType.NTCSampleType:
                        result = ColorToStringConverter.ConvertBack(Settings.Default.Plate_NtcTypeDefaultColor);
                        break;
                    case (int)Constants.SampleType.VirtualControlType:
                        result = ColorToStringConverter.ConvertBack(Settings.Default.Plate_NoTargetTypeColor);
                        break;
                    default:
                        result = Color.FromArgb(255, 255, 255);
                        break;
                }
            }
            catch (Exception ex)
            {
                // A settings string the converter cannot read is logged and replaced by opaque
                // white, RGB 255, 255, 255.
                if (log.IsErrorEnabled) log.Error("Error while parsing sample type color.", ex);
                result = Color.FromArgb(255, 255, 255);
            }
            // Stored entries are consulted even when UseColorCoding is false; only the presence of
            // a matching entry matters.
            if ((plateConfig.colorCodes != null) && (plateConfig.colorCodes.colorCode != null))
            {
                IEnumerable<sampleTypeColorConfig> matchingTypeColorCodes = plateConfig.colorCodes.colorCode.Where(typeColorCodes => int.Parse(typeColorCodes.sampleType, CultureInfo.InvariantCulture) == sampleTypeKey);
                sampleTypeColorConfig typeColorCode = matchingTypeColorCodes.FirstOrDefault();
                if (typeColorCode != null)
                {
                    try
                    {
                        result = ColorToStringConverter.ConvertBack(typeColorCode.color);
                    }
                    catch (Exception ex)
                    {
                        // A stored color that fails to convert gives white, not the settings
                        // default worked out above.
                        if (log.IsErrorEnabled) log.Error("Error while parsing sample type color.", ex);
                        result = Color.FromArgb(255, 255, 255);
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Updates or inserts by DyeKey: an existing entry with that key has both flags overwritten
        /// in place, and otherwise a new entry is appended. reactionConfiguration must not be null.
        /// </summary>
        public void SetReactionConfiguration(IReactionInPlateConfig reactionConfiguration)
        {
            if (reactionConfiguration == null)
            {
                throw new ArgumentNullException("reactionConfiguration", "Argument can not be null.");
            }
            if (plateConfig.visibility == null)
            {
                plateConfig.visibility = new visibilityConfig();
            }

            var reaction = new reactionConfig
            {
                key = reactionConfiguration.DyeKey.ToString(CultureInfo.InvariantCulture),
                hasGeneVisible = reactionConfiguration.IsGeneVisible,
                hasConcentrationVisible = reactionConfiguration.IsConcentrationVisible
            };
            if (plateConfig.visibility.reaction == null)
            {
                // With no reaction array yet, the new entry becomes a one-element array.
                plateConfig.visibility.reaction = new[] {reaction};
            }
            else
            {
                IEnumerable<reactionConfig> configs = plateConfig.visibility.reaction.Where(r => int.Parse(r.key, CultureInfo.InvariantCulture) == reactionConfiguration.DyeKey);
                reactionConfig config = configs.FirstOrDefault();
                if (config != null)
                {
                    config.hasConcentrationVisible = reactionConfiguration.IsConcentrationVisible;
                    config.hasGeneVisible = reactionConfiguration.IsGeneVisible;
                }
                else
                {
                    // Arrays cannot grow, so a copy one element longer is made. With two stored
                    // reactions, the new array has length 3: indices 0 and 1 are copied and the
                    // new entry goes at index 2.
                    var newReactions = new reactionConfig[plateConfig.visibility.reaction.Length + 1];
                    plateConfig.visibility.reaction.CopyTo(newReactions, 0);
                    newReactions[plateConfig.visibility.reaction.Length] = reaction;
                    plateConfig.visibility.reaction = newReactions;
                }
            }
        }

        /// <summary>
        /// Updates or inserts the color entry for the key, storing the color as text from
        /// ColorToStringConverter.Convert and the key as an invariant-culture integer string, the
        /// same form GetSampleTypeColor parses.
        /// </summary>
        public void SetSampleTypeColor(int sampleTypeKey, Color value)
        {
            if(plateConfig.colorCodes == null)
            {
                plateConfig.colorCodes = new colorCodesConfig();
            }
            if (plateConfig.colorCodes.colorCode == null)
            {
                var typeColorCode = new sampleTypeColorConfig
                                {
                                    sampleType = sampleTypeKey.ToString(CultureInfo.InvariantCulture),
                                    color = ColorToStringConverter.Convert(value)
                                };
                plateConfig.colorCodes.colorCode = new[] {typeColorCode};
            }
            else
            {
                IEnumerable<sampleTypeColorConfig> matchingTypeColorCodes = plateConfig.colorCodes.colorCode.Where(typeColorCodes => int.Parse(typeColorCodes.sampleType, CultureInfo.InvariantCulture) == sampleTypeKey);
                sampleTypeColorConfig typeColorCode = matchingTypeColorCodes.FirstOrDefault();
                if (typeColorCode != null)
                {
                    typeColorCode.color = ColorToStringConverter.Convert(value);
                }
                else
                {
                    // Appends as SetReactionConfiguration does: existing entries keep their
                    // positions and the new one goes last.
                    var newArray = new sampleTypeColorConfig[plateConfig.colorCodes.colorCode.Length + 1];
                    plateConfig.colorCodes.colorCode.CopyTo(newArray, 0);
                    var newSampleTypeConfig = new sampleTypeColorConfig
                    {
                        sampleType = sampleTypeKey.ToString(CultureInfo.InvariantCulture),
                        color = ColorToStringConverter.Convert(value)
                    };
                    newArray[plateConfig.colorCodes.colorCode.Length] = newSampleTypeConfig;
                    plateConfig.colorCodes.colorCode = newArray;
                }
            }
        }

        #endregion

        #region ICloneable interface implementation

        /// <summary>
        /// Wraps plateConfig.Clone() in a new adapter; the same dye and sample-type sequence
        /// references are passed on.
        /// </summary>
        public Object Clone()
        {
            var clone = plateConfig.Clone();
            return new PlateConfigAdapter(clone,dyes,sampleTypes);
        }
        #endregion

        #region Private helper methods
        /// <summary>
        /// Sets or appends a named boolean attribute under visibility, creating the visibility
        /// section and attribute array when missing. Names are compared with ==, so matching is
        /// case-sensitive.
        /// </summary>
        private void SetVisibilityAttribute(string attributeName, bool attributeValue)
        {
            if (plateConfig.visibility == null)
            {
                plateConfig.visibility = new visibilityConfig();
            }

            if (plateConfig.visibility.attribute == null)
            {
                var config = new attributeConfig {name = attributeName, value = attributeValue};
                plateConfig.visibility.attribute = new[] { config };
            }
            else
            {
                IEnumerable<attributeConfig> attributeToSet = plateConfig.visibility.attribute.Where(att => att.name == attributeName);
                attributeConfig attribute = attributeToSet.FirstOrDefault();
                if (attribute != null)
                {
                    attribute.value = attributeValue;
                }
                else
                {
                    // A new name goes at the end of a copy of the array that is one element
                    // longer, as in the other setters.
                    var hasConditionNameSetArr = new attributeConfig[plateConfig.visibility.attribute.Length + 1];
                    plateConfig.visibility.attribute.CopyTo(hasConditionNameSetArr, 0);
                    var newReaction = new attributeConfig {name = attributeName, value = attributeValue};
                    hasConditionNameSetArr[plateConfig.visibility.attribute.Length] = newReaction;
                    plateConfig.visibility.attribute = hasConditionNameSetArr;
                }
            }
        }

        /// <summary>
        /// Returns true only when an attribute with exactly this name exists, putting its value in
        /// result; otherwise result is false and the callers use their settings default. When a
        /// name repeats, the first match wins.
        /// </summary>
        private bool TryGetVisibilityAttribute(string attributeName, out bool result)
        {
            bool exist = false;
            bool content = false;
            if ((plateConfig.visibility != null) && (plateConfig.visibility.attribute != null))
            {
                IEnumerable<attributeConfig> attributes = plateConfig.visibility.attribute.Where(att => att.name == attributeName);
                attributeConfig attribute = attributes.FirstOrDefault();
                if (attribute != null)
                {
                    exist = true;
                    content = attribute.value;
                }
            }
            result = content;
            return exist;
        }

        #endregion

        #region Logging

        /// <summary>
        /// Shared by all instances; logs color conversion failures in GetSampleTypeColor.
        /// </summary>
        private static readonly ILog log = LogManager.GetLogger(typeof(PlateConfigAdapter));

        #endregion 
        #region Class members
        /// <summary>
        /// May be null, and then no reaction entries are listed or copied.
        /// </summary>
        private IEnumerable<IDye> dyes;

        /// <summary>
        /// Never null after construction; edited in place by every setter and by some getters.
        /// </summary>
        private plateViewConfig plateConfig;

        /// <summary>
        /// May be null; decides which sample-type colors CopyFrom copies.
        /// </summary>
        private IEnumerable<ISampleType> sampleTypes;
        #endregion
    }
}
