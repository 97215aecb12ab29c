namespace Telvimex.LC120.Analysis.RelQuant.DataModel.Schemas.RelQuantCalculated
{
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.telvimex.ch/LC96RelQuantCalculatedDataModel")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(relQuantGeneSettingsCalculatedType))]
    public class quantGeneSettingsCalculatedType : geneSettingsCalculatedType
    {
        private double correlationCoefficentField;

        private double efficiencyField;

        private bool efficiencyFieldSpecified;

        private double slopeField;

        private double standardErrorOfEstimateField;

        private double yInterceptField;

        private standardPointType[] standardPointsField;

        private doublePointType[] trendLinePointsField;

        public double correlationCoefficent
        {
            get
            {
                return this.correlationCoefficentField;
            }
            set
            {
                this.correlationCoefficentField = value;
            }
        }

        public double efficiency
        {
            get
            {
                return this.efficiencyField;
            }
            set
            {
                this.efficiencyField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool efficiencySpecified
        {
            get
            {
                return this.efficiencyFieldSpecified;
            }
            set
            {
                this.efficiencyFieldSpecified = value;
            }
        }

        public double slope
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

        public double standardErrorOfEstimate
        {
            get
            {
                return this.standardErrorOfEstimateField;
            }
            set
            {
                this.standardErrorOfEstimateField = value;
            }
        }

        public double yIntercept
        {
            get
            {
                return this.yInterceptField;
            }
            set
            {
                this.yInterceptField = value;
            }
        }

        [System.Xml.Serialization.XmlArrayItemAttribute("standardPoint", IsNullable=false)]
        public standardPointType[] standardPoints
        {
            get
            {
                return this.standardPointsField;
            }
            set
            {
                this.standardPointsField = value;
            }
        }

        [System.Xml.Serialization.XmlArrayItemAttribute("doublePoint", IsNullable=false)]
        public doublePointType[] trendLinePoints
        {
            get
            {
                return this.trendLinePointsField;
            }
            set
            {
                this.trendLinePointsField = value;
            }
        }
    }
}
