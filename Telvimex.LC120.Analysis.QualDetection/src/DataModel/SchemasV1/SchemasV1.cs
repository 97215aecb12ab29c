// The types of the version 1.0 data model (the model as the analysis stored it by XML
// serialization of its classes) that QualDetectionAnalysisDataSchemaV1.0.0.cs names and does not
// hold: the sample settings, the data source with its base classes and the enums. Read by
// QualDetectionDataModelConverter only, to convert analyses saved in version 1.0.
namespace Telvimex.LC120.Analysis.QualDetection.DataModel.SchemasV1 {
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(QualDetectionSampleSettings))]
    public partial class SampleSettings : NotificationObject {
        
        private string sampleNameField;
        
        private bool removedField;

        /// <remarks/>
        public string SampleName {
            get {
                return this.sampleNameField;
            }
            set {
                this.sampleNameField = value;
            }
        }

        /// <remarks/>
        public bool Removed {
            get {
                return this.removedField;
            }
            set {
                this.removedField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class QualDetectionSampleSettings : SampleSettings {
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AnalysisDataSourceOfQualDetectionGeneSettingsQualDetectionSampleSettings))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ExtendedAnalysisDataSourceOfQualDetectionGeneSettingsQualDetectionSampleSettings))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(QualDetectionDataSource))]
    public partial class DataSourceBase : ResultRowBase {
        
        private DashStyle dashStyleField;

        /// <remarks/>
        public DashStyle DashStyle {
            get {
                return this.dashStyleField;
            }
            set {
                this.dashStyleField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ExtendedAnalysisDataSourceOfQualDetectionGeneSettingsQualDetectionSampleSettings))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(QualDetectionDataSource))]
    public partial class AnalysisDataSourceOfQualDetectionGeneSettingsQualDetectionSampleSettings : DataSourceBase {
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(QualDetectionDataSource))]
    public partial class ExtendedAnalysisDataSourceOfQualDetectionGeneSettingsQualDetectionSampleSettings : AnalysisDataSourceOfQualDetectionGeneSettingsQualDetectionSampleSettings {
        
        private System.Nullable<CallValues> callField;
        
        private CallValues callCalculatedField;
        
        private System.Nullable<double> cqField;
        
        private System.Nullable<double> cqCalculatedField;
        
        private System.Nullable<double> ePFField;
        
        private System.Nullable<double> ePFCalculatedField;
        
        private bool editedCallField;
        
        private System.Nullable<double> slopeField;
        
        private System.Nullable<double> slopeCalculatedField;
        
        private System.Nullable<double> standardField;
        
        private System.Nullable<double> standardOriginalField;
        
        private string replicateField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<CallValues> Call {
            get {
                return this.callField;
            }
            set {
                this.callField = value;
            }
        }

        /// <remarks/>
        public CallValues CallCalculated {
            get {
                return this.callCalculatedField;
            }
            set {
                this.callCalculatedField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<double> Cq {
            get {
                return this.cqField;
            }
            set {
                this.cqField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<double> CqCalculated {
            get {
                return this.cqCalculatedField;
            }
            set {
                this.cqCalculatedField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<double> EPF {
            get {
                return this.ePFField;
            }
            set {
                this.ePFField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<double> EPFCalculated {
            get {
                return this.ePFCalculatedField;
            }
            set {
                this.ePFCalculatedField = value;
            }
        }

        /// <remarks/>
        public bool EditedCall {
            get {
                return this.editedCallField;
            }
            set {
                this.editedCallField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<double> Slope {
            get {
                return this.slopeField;
            }
            set {
                this.slopeField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<double> SlopeCalculated {
            get {
                return this.slopeCalculatedField;
            }
            set {
                this.slopeCalculatedField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<double> Standard {
            get {
                return this.standardField;
            }
            set {
                this.standardField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<double> StandardOriginal {
            get {
                return this.standardOriginalField;
            }
            set {
                this.standardOriginalField = value;
            }
        }

        /// <remarks/>
        public string Replicate {
            get {
                return this.replicateField;
            }
            set {
                this.replicateField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class QualDetectionDataSource : ExtendedAnalysisDataSourceOfQualDetectionGeneSettingsQualDetectionSampleSettings {
        
        private System.Nullable<GeneType> geneTypeField;
        
        private System.Nullable<CombinedResult> combinedResultField;
        
        private System.Nullable<FailureTypes> failureTypeField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<GeneType> GeneType {
            get {
                return this.geneTypeField;
            }
            set {
                this.geneTypeField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<CombinedResult> CombinedResult {
            get {
                return this.combinedResultField;
            }
            set {
                this.combinedResultField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<FailureTypes> FailureType {
            get {
                return this.failureTypeField;
            }
            set {
                this.failureTypeField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    public enum DashStyle {
        
        /// <remarks/>
        Solid,
        
        /// <remarks/>
        Dash,
        
        /// <remarks/>
        Dot,
        
        /// <remarks/>
        DashDot,
        
        /// <remarks/>
        DashDotDot,
        
        /// <remarks/>
        Custom,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    public enum GeneType {
        
        /// <remarks/>
        Target,
        
        /// <remarks/>
        InternalControl,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    public enum CombinedResult {
        
        /// <remarks/>
        Positive,
        
        /// <remarks/>
        Negative,
        
        /// <remarks/>
        Invalid,
        
        /// <remarks/>
        Inconsistent,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.FlagsAttribute()]
    public enum FailureTypes {
        
        /// <remarks/>
        None = 0,
        
        /// <remarks/>
        PosIsNegative = 1,
        
        /// <remarks/>
        NegIsPositive = 2,
        
        /// <remarks/>
        NRCIsPositive = 4,
        
        /// <remarks/>
        MaxCqForPositive = 8,
        
        /// <remarks/>
        MinCqForNegative = 16,
        
        /// <remarks/>
        MinCqForNRC = 32,
        
        /// <remarks/>
        InconsistentCombinedCall = 64,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    public enum HeatMapType {
        
        /// <remarks/>
        Cq,
        
        /// <remarks/>
        Call,
        
        /// <remarks/>
        Concentration,
        
        /// <remarks/>
        Epf,
        
        /// <remarks/>
        Group,
        
        /// <remarks/>
        TmCount,
        
        /// <remarks/>
        Failure,
        
        /// <remarks/>
        CombinedCall,
        
        /// <remarks/>
        Custom,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    public enum ViewsCount {
        
        /// <remarks/>
        None,
        
        /// <remarks/>
        OneView,
        
        /// <remarks/>
        TwoViews,
        
        /// <remarks/>
        ThreeViews,
        
        /// <remarks/>
        FourViews,
    }
}
