using System;
using System.Collections.ObjectModel;
using System.Drawing;
using Telvimex.LC120.Core;
using Telvimex.LC120.SampleEditor.Model;

namespace Telvimex.LC120.SampleEditor.Configuration
{
    /// <summary>
    /// Contract for the samples to plates mapping configuration
    /// </summary>
    public interface ISampleInPlateConfig : ICloneable
    {
        /// <summary>
        /// Gets a value indicating whether or not to display sample condition column in plate
        /// </summary>
        bool IsSampleConditionVisible
        {
            get;
            set;
        }

        /// <summary>
        /// Gets a value indicating whether or not display sample name column in plate
        /// </summary>
        bool IsSampleNameVisible
        {
            get;
            set;
        }

        /// <summary>
        /// Gets a value indicating whether or not to display sample replicate
        /// </summary>
        bool IsSampleReplicateVisible
        {
            get;
            set;
        }

        /// <summary>
        /// Visibility flag for the sample type column, like the other visibility flags here.
        /// </summary>
        bool IsSampleTypeVisible
        { get; set; }

        /// <summary>
        /// Gets a read-only collection of reactions configurations
        /// </summary>
        ReadOnlyCollection<IReactionInPlateConfig> ReactionsConfiguration
        {
            // Read-only view. Entries are replaced through SetReactionConfiguration, not by
            // editing the collection.
            get;
        }

        /// <summary>
        /// Gets a value indicating whether or not colorcodes will be used
        /// </summary>
        bool UseColorCoding
        {
            get;
            set;
        }

        /// <summary>
        /// Takes over the settings of another configuration into this instance. Clone from
        /// ICloneable instead returns a separate object.
        /// </summary>
        void CopyFrom(ISampleInPlateConfig sampleConfigToCopy);

        /// <summary>
        /// Gets the reaction config for the specified dyeId
        /// </summary>
        /// <param name="associatedDye">IDye instance identifies the reaction</param>
        /// <returns>the IReactionInPlateConfig for the associatedDye</returns>
        IReactionInPlateConfig GetReactionConfiguration(IDye associatedDye);

        /// <summary>
        /// Gets a color associated with specified sample type
        /// </summary>
        /// <param name="sampleTypeKey">The key of sample-type whose color should be fetched.</param>
        /// <returns>The color associated with sample type for the specified key.</returns>
        Color GetSampleTypeColor(int sampleTypeKey);

        /// <summary>
        /// Sets a reaction configuration
        /// </summary>
        /// <param name="reactionConfiguration">A reaction configuration</param>
        void SetReactionConfiguration(IReactionInPlateConfig reactionConfiguration);

        /// <summary>
        /// Sets color for the specified sample type
        /// </summary>
        /// <param name="sampleTypeKey">Key of the sample type</param>
        /// <param name="value">The associated color</param>
        void SetSampleTypeColor(int sampleTypeKey, Color value);

    }
}
