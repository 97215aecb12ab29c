namespace Telvimex.LC120.Analysis.RelQuant.DataModel.SchemasV1
{
    using System.Xml.Serialization;

    /// <summary>
    /// A replicate group with its Cq statistics and ratios as files of version 1.0 hold it.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class RelQuantStatisticalRow
    {
        private System.Nullable<double> cqErrorField;

        private System.Nullable<double> cqMeanField;

        private System.Guid[] graphIdsField;

        private System.Nullable<double> normalizedRatioField;

        private System.Nullable<double> normalizedRatioErrorField;

        private System.Nullable<double> relativeRatioField;

        private System.Nullable<double> relativeRatioErrorField;

        private System.Nullable<double> scaledRatioField;

        private System.Nullable<double> scaledRatioErrorField;

        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
        public System.Nullable<double> CqError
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

        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
        public System.Nullable<double> CqMean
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

        public System.Guid[] GraphIds
        {
            get
            {
                return this.graphIdsField;
            }
            set
            {
                this.graphIdsField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
        public System.Nullable<double> NormalizedRatio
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
        public System.Nullable<double> NormalizedRatioError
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
        public System.Nullable<double> RelativeRatio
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
        public System.Nullable<double> RelativeRatioError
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
        public System.Nullable<double> ScaledRatio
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
        public System.Nullable<double> ScaledRatioError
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
