namespace Telvimex.LC120.Analysis.RelQuant.DataModel.SchemasV1
{
    using System.Xml.Serialization;

    /// <summary>
    /// The settings and standard curve of one gene as files of version 1.0 hold them (PointsData and TrendLine only in obsolete files).
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class RelQuantGeneSettings
    {
        private double correlationCoefficentField;

        private System.Nullable<double> cqMaxField;

        private System.Nullable<double> ePFMinField;

        private double efficiencyField;

        private string geneNameField;

        private bool isEfficiencyUserDefinedField;

        private bool isReferenceField;

        private DoublePoint[] pointsDataField;

        private bool removedField;

        private double slopeField;

        private System.Nullable<double> slopeMinField;

        private double standardErrorOfEstimateField;

        private StandardPoint[] standardPointsField;

        private DoublePoint[] trendLineField;

        private DoublePoint[] trendLinePointsField;

        private double yInterceptField;

        public double CorrelationCoefficent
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

        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
        public System.Nullable<double> CqMax
        {
            get
            {
                return this.cqMaxField;
            }
            set
            {
                this.cqMaxField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
        public System.Nullable<double> EPFMin
        {
            get
            {
                return this.ePFMinField;
            }
            set
            {
                this.ePFMinField = value;
            }
        }

        public double Efficiency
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

        public string GeneName
        {
            get
            {
                return this.geneNameField;
            }
            set
            {
                this.geneNameField = value;
            }
        }

        public bool IsEfficiencyUserDefined
        {
            get
            {
                return this.isEfficiencyUserDefinedField;
            }
            set
            {
                this.isEfficiencyUserDefinedField = value;
            }
        }

        public bool IsReference
        {
            get
            {
                return this.isReferenceField;
            }
            set
            {
                this.isReferenceField = value;
            }
        }

        public DoublePoint[] PointsData
        {
            get
            {
                return this.pointsDataField;
            }
            set
            {
                this.pointsDataField = value;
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

        public double Slope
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
        public System.Nullable<double> SlopeMin
        {
            get
            {
                return this.slopeMinField;
            }
            set
            {
                this.slopeMinField = value;
            }
        }

        public double StandardErrorOfEstimate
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

        public StandardPoint[] StandardPoints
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

        public DoublePoint[] TrendLine
        {
            get
            {
                return this.trendLineField;
            }
            set
            {
                this.trendLineField = value;
            }
        }

        public DoublePoint[] TrendLinePoints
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

        public double YIntercept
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
    }
}
