namespace Telvimex.LC120.Analysis.RelQuant.DataModel.SchemasV1
{
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class RelQuantDataSource : QuantDataSourceOfRelQuantGeneSettingsRelQuantSampleSettings
    {
        private System.Nullable<double> normalizedRatioField;

        private double? normalizedRatioErrorField;

        private double? relativeRatioField;

        private double? relativeRatioErrorField;

        private double? scaledRatioField;

        private double? scaledRatioErrorField;

        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
        public double? NormalizedRatio 
        {
            get
            {
                return this.normalizedRatioField;
            }
            set
            {
                this.normalizedRatioField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
        public double? NormalizedRatioError
        {
            get
            {
                return this.normalizedRatioErrorField;
            }
            set
            {
                this.normalizedRatioErrorField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
        public double? RelativeRatio 
        {
            get
            {
                return this.relativeRatioField;
            }
            set
            {
                this.relativeRatioField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
        public double? RelativeRatioError
        {
            get
            {
                return this.relativeRatioErrorField;
            }
            set
            {
                this.relativeRatioErrorField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
        public double? ScaledRatio 
        {
            get
            {
                return this.scaledRatioField;
            }
            set
            {
                this.scaledRatioField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
        public double? ScaledRatioError
        {
            get
            {
                return this.scaledRatioErrorField;
            }
            set
            {
                this.scaledRatioErrorField = value;
            }
        }
    }
}
