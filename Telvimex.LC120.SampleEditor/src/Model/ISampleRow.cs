using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using Telvimex.LC120.Core;
using Telvimex.LC120.Infrastructure.Interface.DomainModel;

namespace Telvimex.LC120.SampleEditor.Model
{
    /// <summary>
    /// Represents a flattened sample
    /// </summary>
    public interface ISampleRow : INotifyPropertyChanged
    {
        /// <summary>
        /// Gets a collection of the properties values which have changed
        /// </summary>
        IEnumerable<string> ChangedProperties { get; }

        /// <summary>
        /// Gets or sets the color code of the reaction identified by position and dye
        /// </summary>
        /// <remarks>displays always black for non-editable samples</remarks>
        Color ColorCode { get; set; }

        /// <summary>
        /// False means no explicit colour. The parser sets ColorCode only when it sets this to
        /// true.
        /// </summary>
        bool IsColorDefined { get; set; }

        string Condition { get; set; }

        /// <summary>
        /// Gets the dye identifying the reaction
        /// </summary>
        IDye Dye { get; }

        /// <summary>
        /// Gets or sets the gene concentration of the reaction identified by position and dye
        /// </summary>
        /// <remarks>returns null for non-editable reactions</remarks>
        double? GeneConcentration { get; set; }

        /// <summary>
        /// May be null when the source had no gene field. A blank gene becomes the default gene
        /// name during import.
        /// </summary>
        string GeneName { get; set; }

        /// <summary>
        /// Gets or sets the name of the sample
        /// </summary>
        /// <remarks>returns null for non-editable samples</remarks>
        string Name { get; set; }

        string Note { get; set; }

        /// <summary>
        /// Gets the number of the sample within its cycle, starting at 1
        /// </summary>
        int Number { get; }

        /// <summary>
        /// Gets the parent sample in which the reaction is belonging to
        /// </summary>
        ISample ParentSample { get; }

        /// <summary>
        /// Gets the position of the sample
        /// </summary>
        string Position { get; }

        string PreparationNote { get; set; }

        /// <summary>
        /// Gets the name of the replicate group
        /// </summary>
        string ReplicateName { get; }

        /// <summary>
        /// Gets or sets a value indicating whether if changed properties of the samples needs to be tracked
        /// </summary>
        bool TrackChangedProperties { get; set; }

        /// <summary>
        /// Gets or sets the sample type (control, calibration, nrt) of the sample
        /// </summary>
        int Type { get; set; }

        string SampleTypeText { get; }

        /// <summary>
        /// Reset the list of changed properties
        /// </summary>
        void ResetChangedPropertiesList(); 
    }
}
