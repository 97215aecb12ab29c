using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;

namespace Telvimex.LC120.SampleEditor.Model
{
    /// <summary>
    /// A flattened sample (one sample and one dye) read from imported or pasted text. It belongs
    /// to no sample: the values are only carried to the samples at the same position.
    /// </summary>
    public class SampleRow : ISampleRow
    {
        private readonly List<string> changedProperties = new List<string>();

        public SampleRow()
        {
            // -1 means no sample type given.
            this.Type = -1;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public IEnumerable<string> ChangedProperties
        {
            get { return this.changedProperties; }
        }

        public Color ColorCode { get; set; }

        public bool IsColorDefined { get; set; }

        public string Condition { get; set; }

        public IDye Dye { get; set; }

        public double? GeneConcentration { get; set; }

        public string GeneName { get; set; }

        public string Name { get; set; }

        public string Note { get; set; }

        public int Number { get; set; }

        public ISample ParentSample
        {
            get { return null; }
        }

        public string Position { get; set; }

        public string PreparationNote { get; set; }

        public string ReplicateName
        {
            get { return string.Empty; }
        }

        public bool TrackChangedProperties { get; set; }

        public int Type { get; set; }

        public string SampleTypeText
        {
            get { return string.Empty; }
        }

        public void ResetChangedPropertiesList()
        {
            this.changedProperties.Clear();
        }
    }
}
