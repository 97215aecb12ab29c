namespace Telvimex.LC120.Analysis.RelQuant.DataModel.SchemasV1
{
    using System.Xml.Serialization;

    /// <summary>
    /// The settings of one condition as files of version 1.0 hold them.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class RelQuantConditionSettings
    {
        private string conditionNameField;

        private bool isStudyCalibratorField;

        private bool removedField;

        private SampleType[] sampleTypesField;

        public string ConditionName
        {
            get
            {
                return this.conditionNameField;
            }
            set
            {
                this.conditionNameField = value;
            }
        }

        public bool IsStudyCalibrator
        {
            get
            {
                return this.isStudyCalibratorField;
            }
            set
            {
                this.isStudyCalibratorField = value;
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
