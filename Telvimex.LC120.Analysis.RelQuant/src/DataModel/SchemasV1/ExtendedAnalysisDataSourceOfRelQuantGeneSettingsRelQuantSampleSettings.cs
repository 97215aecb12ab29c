namespace Telvimex.LC120.Analysis.RelQuant.DataModel.SchemasV1
{
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(QuantDataSourceOfRelQuantGeneSettingsRelQuantSampleSettings))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(RelQuantDataSource))]
    public class ExtendedAnalysisDataSourceOfRelQuantGeneSettingsRelQuantSampleSettings : AnalysisDataSourceOfRelQuantGeneSettingsRelQuantSampleSettings
    {
        private CallValues? callField;

        private CallValues callCalculatedField;

        private double? cqField;

        private double? cqCalculatedField;

        private double? ePFField;

        private double? ePFCalculatedField;

        private bool editedCallField;

        private double? slopeField;

        private double? slopeCalculatedField;

        private double? standardField;

        private double? standardOriginalField;

        private string replicateField;

        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
        public CallValues? Call 
        {
            get
            {
                return this.callField;
            }
            set
            {
                this.callField = value;
            }
        }

        public CallValues CallCalculated 
        {
            get
            {
                return this.callCalculatedField;
            }
            set
            {
                this.callCalculatedField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
        public double? Cq 
        {
            get
            {
                return this.cqField;
            }
            set
            {
                this.cqField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
        public double? CqCalculated 
        {
            get
            {
                return this.cqCalculatedField;
            }
            set
            {
                this.cqCalculatedField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
        public double? EPF 
        {
            get
            {
                return this.ePFField;
            }
            set
            {
                this.ePFField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
        public double? EPFCalculated 
        {
            get
            {
                return this.ePFCalculatedField;
            }
            set
            {
                this.ePFCalculatedField = value;
            }
        }

        public bool EditedCall 
        {
            get
            {
                return this.editedCallField;
            }
            set
            {
                this.editedCallField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
        public double? Slope 
        {
            get
            {
                return this.slopeField;
            }
            set
            {
                this.slopeField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
        public double? SlopeCalculated 
        {
            get
            {
                return this.slopeCalculatedField;
            }
            set
            {
                this.slopeCalculatedField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
        public double? Standard 
        {
            get
            {
                return this.standardField;
            }
            set
            {
                this.standardField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
        public double? StandardOriginal 
        {
            get
            {
                return this.standardOriginalField;
            }
            set
            {
                this.standardOriginalField = value;
            }
        }

        public string Replicate 
        {
            get
            {
                return this.replicateField;
            }
            set
            {
                this.replicateField = value;
            }
        }
    }
}
