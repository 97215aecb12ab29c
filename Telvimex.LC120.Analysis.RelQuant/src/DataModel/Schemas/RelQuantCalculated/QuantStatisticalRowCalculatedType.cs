namespace Telvimex.LC120.Analysis.RelQuant.DataModel.Schemas.RelQuantCalculated
{
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.telvimex.ch/LC96RelQuantCalculatedDataModel")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(relQuantStatisticalRowCalculatedType))]
    public class quantStatisticalRowCalculatedType : statisticalRowBaseType
    {
        private double cqErrorField;

        private bool cqErrorFieldSpecified;

        private double cqMeanField;

        private bool cqMeanFieldSpecified;

        public double cqError
        {
            get
            {
                return this.cqErrorField;
            }
            set
            {
                this.cqErrorField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool cqErrorSpecified
        {
            get
            {
                return this.cqErrorFieldSpecified;
            }
            set
            {
                this.cqErrorFieldSpecified = value;
            }
        }

        public double cqMean
        {
            get
            {
                return this.cqMeanField;
            }
            set
            {
                this.cqMeanField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool cqMeanSpecified
        {
            get
            {
                return this.cqMeanFieldSpecified;
            }
            set
            {
                this.cqMeanFieldSpecified = value;
            }
        }
    }
}
