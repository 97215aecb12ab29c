namespace Telvimex.LC120.Analysis.RelQuant.DataModel.Schemas.RelQuantCalculated
{
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.telvimex.ch/LC96RelQuantCalculatedDataModel")]
    public class relQuantStatisticalRowCalculatedType : quantStatisticalRowCalculatedType
    {
        private double normalizedRatioField;

        private bool normalizedRatioFieldSpecified;

        private double normalizedRatioErrorField;

        private bool normalizedRatioErrorFieldSpecified;

        private double relativeRatioField;

        private bool relativeRatioFieldSpecified;

        private double relativeRatioErrorField;

        private bool relativeRatioErrorFieldSpecified;

        private double scaledRatioField;

        private bool scaledRatioFieldSpecified;

        private double scaledRatioErrorField;

        private bool scaledRatioErrorFieldSpecified;

        public double normalizedRatio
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

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool normalizedRatioSpecified
        {
            get
            {
                return this.normalizedRatioFieldSpecified;
            }
            set
            {
                this.normalizedRatioFieldSpecified = value;
            }
        }

        public double normalizedRatioError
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

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool normalizedRatioErrorSpecified
        {
            get
            {
                return this.normalizedRatioErrorFieldSpecified;
            }
            set
            {
                this.normalizedRatioErrorFieldSpecified = value;
            }
        }

        public double relativeRatio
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

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool relativeRatioSpecified
        {
            get
            {
                return this.relativeRatioFieldSpecified;
            }
            set
            {
                this.relativeRatioFieldSpecified = value;
            }
        }

        public double relativeRatioError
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

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool relativeRatioErrorSpecified
        {
            get
            {
                return this.relativeRatioErrorFieldSpecified;
            }
            set
            {
                this.relativeRatioErrorFieldSpecified = value;
            }
        }

        public double scaledRatio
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

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool scaledRatioSpecified
        {
            get
            {
                return this.scaledRatioFieldSpecified;
            }
            set
            {
                this.scaledRatioFieldSpecified = value;
            }
        }

        public double scaledRatioError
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

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool scaledRatioErrorSpecified
        {
            get
            {
                return this.scaledRatioErrorFieldSpecified;
            }
            set
            {
                this.scaledRatioErrorFieldSpecified = value;
            }
        }
    }
}
