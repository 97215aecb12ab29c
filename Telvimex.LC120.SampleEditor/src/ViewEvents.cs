/*
 * Event argument classes that carry data from the sample editor's view events. They hold a generic
 * new value, a dye and gene name pair, edited or selected samples, a replicate group name, and the
 * property order and text for paste and import. Values are stored as given when constructed. Only
 * NewValue and PropertyOrder can be set afterwards.
 */
using System;
using System.Collections.Generic;
using Telvimex.LC120.SampleEditor.Model;

namespace Telvimex.LC120.SampleEditor
{
    /// <summary>
    /// NewValue has a public setter, so a handler can overwrite the value after construction.
    /// </summary>
    public class SamplePropertyValuesListChangedEventArgs<T> : EventArgs
    {
        private T newValue;

        public T NewValue
        {
            get { return newValue; }
            set { newValue = value; }
        }

        public SamplePropertyValuesListChangedEventArgs(T newValue)
        {
            this.newValue = newValue;
        }
    }

    /// <summary>
    /// Pairs the dye with the gene name entered for it; both are fixed when constructed.
    /// </summary>
    public class GeneEditedEventArgs : EventArgs
    {
        private IDye dye;

        public IDye Dye
        {
            get { return dye; }
        }

        private string geneName;

        public string GeneName
        {
            get { return geneName; }
        }

        public GeneEditedEventArgs(IDye associatedDye, string name)
        {
            dye = associatedDye;
            geneName = name;
        }
    }

    /// <summary>
    /// AffectedSamples returns the exact sequence passed in, so a deferred query is evaluated again
    /// each time it is enumerated.
    /// </summary>
    public class SamplesEditEventArgs : EventArgs
    {
        private IEnumerable<ISample> samples;

        public SamplesEditEventArgs(IEnumerable<ISample> editedSamples)
        {
            samples = editedSamples;
        }

        public IEnumerable<ISample> AffectedSamples 
        {
            get { return samples; }
        }
    }

    /// <summary>
    /// SelectedSamples is returned as passed, without copying or evaluating the sequence.
    /// </summary>
    public class SamplesSelectionChangedEventArgs : EventArgs
    {
        private IEnumerable<ISample> selectedSamples;

        public SamplesSelectionChangedEventArgs(IEnumerable<ISample> samples)
        {
            selectedSamples = samples;
        }

        public IEnumerable<ISample> SelectedSamples
        {
            get { return selectedSamples; }
        }
    }

    /// <summary>
    /// Carries only the name of the replicate group that is now selected.
    /// </summary>
    public class ReplicateNameSelectionChangedEventArgs : EventArgs
    {
        private string replicateGroupName;

        public ReplicateNameSelectionChangedEventArgs(string name)
        {
            replicateGroupName = name;
        }

        public string ReplicateGroupName
        {
            get { return replicateGroupName; }
        }
    }

    /// <summary>
    /// The property order array is stored by reference and can be replaced later through its
    /// setter.
    /// </summary>
    public class PasteEventArgs : EventArgs
    {
        public PasteEventArgs(string[] propertyOrder)
        {
            PropertyOrder = propertyOrder;
        }

        /// <summary>
        /// Gets or sets the property order.
        /// </summary>
        /// <value> The property order.</value>
        public string[] PropertyOrder { get; set; }
    }

    /// <summary>
    /// Adds the raw text and its DelimitedTextType to the property order, which the base
    /// constructor stores first.
    /// </summary>
    public class ImportDelimitedTextEventArgs : PasteEventArgs
    {
        private DelimitedTextType type;
        
        private string text;

        public string Text
        {
            get { return text; }
        }

        public DelimitedTextType Type
        {
            get { return type; }
        }

        public ImportDelimitedTextEventArgs(string[] propertyOrder, string textToImport, DelimitedTextType type)
            :base(propertyOrder)
        {
            text = textToImport;
            this.type = type;
        }
    }
}
