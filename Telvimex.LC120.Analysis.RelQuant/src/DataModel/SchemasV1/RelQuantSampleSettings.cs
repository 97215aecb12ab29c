namespace Telvimex.LC120.Analysis.RelQuant.DataModel.SchemasV1
{
    using System.Xml.Serialization;

    /// <summary>
    /// The settings of one sample as files of version 1.0 hold them.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class RelQuantSampleSettings
    {
        private string[] conditionsField;

        private bool isRunCalibratorField;

        private bool removedField;

        private string sampleNameField;

        private SampleType[] sampleTypesField;

        public string[] Conditions
        {
            get
            {
                return this.conditionsField;
            }
            set
            {
                this.conditionsField = value;
            }
        }

        public bool IsRunCalibrator
        {
            get
            {
                return this.isRunCalibratorField;
            }
            set
            {
                this.isRunCalibratorField = value;
            }
        }

        public bool Removed
        {
            get
            {
                return this.removedField;
            }
            set
            {
                this.removedField = value;
            }
        }

        public string SampleName
        {
            get
            {
                return this.sampleNameField;
            }
            set
            {
                this.sampleNameField = value;
            }
        }

        public SampleType[] SampleTypes
        {
            get
            {
                return this.sampleTypesField;
            }
            set
            {
                this.sampleTypesField = value;
            }
        }
    }
}
