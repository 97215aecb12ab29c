namespace Telvimex.LC120.Analysis.QualDetection.DataModel.SchemasV1 {
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ExtendedAnalysisDataModelOfQualDetectionDataSourceQualDetectionSettingsQualDetectionGeneSettingsQualDetectionSampleSettings))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AnalysisDataModelOfQualDetectionDataSourceQualDetectionSettingsQualDetectionGeneSettingsQualDetectionSampleSettings))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(QualDetectionDataModel))]
    public partial class DataModelBaseOfQualDetectionDataSource : NotificationObject {
        
        private QualDetectionDataSource[] dataSourceField;
        
        private UserConfigurationContainer layoutManagerUserSettingsField;
        
        /// <remarks/>
        public QualDetectionDataSource[] DataSource {
            get {
                return this.dataSourceField;
            }
            set {
                this.dataSourceField = value;
            }
        }
        
        /// <remarks/>
        public UserConfigurationContainer LayoutManagerUserSettings {
            get {
                return this.layoutManagerUserSettingsField;
            }
            set {
                this.layoutManagerUserSettingsField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ExtendedAnalysisDataModelOfQualDetectionDataSourceQualDetectionSettingsQualDetectionGeneSettingsQualDetectionSampleSettings))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(QualDetectionDataModel))]
    public partial class AnalysisDataModelOfQualDetectionDataSourceQualDetectionSettingsQualDetectionGeneSettingsQualDetectionSampleSettings : DataModelBaseOfQualDetectionDataSource {
        
        private System.Nullable<int> meltingStepNumberField;
        
        private QualDetectionSettings settingsField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<int> MeltingStepNumber {
            get {
                return this.meltingStepNumberField;
            }
            set {
                this.meltingStepNumberField = value;
            }
        }
        
        /// <remarks/>
        public QualDetectionSettings Settings {
            get {
                return this.settingsField;
            }
            set {
                this.settingsField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(QualDetectionDataModel))]
    public partial class ExtendedAnalysisDataModelOfQualDetectionDataSourceQualDetectionSettingsQualDetectionGeneSettingsQualDetectionSampleSettings : AnalysisDataModelOfQualDetectionDataSourceQualDetectionSettingsQualDetectionGeneSettingsQualDetectionSampleSettings {
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=true)]
    public partial class QualDetectionDataModel : ExtendedAnalysisDataModelOfQualDetectionDataSourceQualDetectionSettingsQualDetectionGeneSettingsQualDetectionSampleSettings {
        
        private string internalControlDyeField;
        
        /// <remarks/>
        public string InternalControlDye {
            get {
                return this.internalControlDyeField;
            }
            set {
                this.internalControlDyeField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AnalysisDataModelOfQualDetectionDataSourceQualDetectionSettingsQualDetectionGeneSettingsQualDetectionSampleSettings))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(QualDetectionSampleSettings))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GeneSettings))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ThresholdGeneSettings))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(QualDetectionGeneSettings))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(DataModelBaseOfQualDetectionDataSource))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ExtendedAnalysisDataModelOfQualDetectionDataSourceQualDetectionSettingsQualDetectionGeneSettingsQualDetectionSampleSettings))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(QualDetectionDataModel))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(SampleSettings))]
    public partial class NotificationObject {
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(QualDetectionSettings))]
    public abstract partial class AnalysisSettingsOfQualDetectionGeneSettingsQualDetectionSampleSettings {
        
        private QualDetectionGeneSettings[] geneSettingsField;
        
        private QualDetectionSampleSettings[] sampleSettingsField;
        
        /// <remarks/>
        public QualDetectionGeneSettings[] GeneSettings {
            get {
                return this.geneSettingsField;
            }
            set {
                this.geneSettingsField = value;
            }
        }
        
        /// <remarks/>
        public QualDetectionSampleSettings[] SampleSettings {
            get {
                return this.sampleSettingsField;
            }
            set {
                this.sampleSettingsField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class QualDetectionSettings : AnalysisSettingsOfQualDetectionGeneSettingsQualDetectionSampleSettings {
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(QualDetectionGeneSettings))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ThresholdGeneSettings))]
    public partial class GeneSettings : NotificationObject {
        
        private string geneNameField;
        
        private bool removedField;
        
        /// <remarks/>
        public string GeneName {
            get {
                return this.geneNameField;
            }
            set {
                this.geneNameField = value;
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
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(QualDetectionGeneSettings))]
    public partial class ThresholdGeneSettings : GeneSettings {
        
        private System.Nullable<double> cqMaxField;
        
        private System.Nullable<double> ePFMinField;
        
        private System.Nullable<double> slopeMinField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<double> CqMax {
            get {
                return this.cqMaxField;
            }
            set {
                this.cqMaxField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<double> EPFMin {
            get {
                return this.ePFMinField;
            }
            set {
                this.ePFMinField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<double> SlopeMin {
            get {
                return this.slopeMinField;
            }
            set {
                this.slopeMinField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class QualDetectionGeneSettings : ThresholdGeneSettings {
        
        private string internalControlField;
        
        /// <remarks/>
        public string InternalControl {
            get {
                return this.internalControlField;
            }
            set {
                this.internalControlField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(LcChartUserSettings))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GridUserSettings))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(HeatMapUserSettings))]
    public partial class ViewUserSettingsBase {
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class GridUserSettings : ViewUserSettingsBase {
        
        private string xmlSettingsField;
        
        /// <remarks/>
        public string XmlSettings {
            get {
                return this.xmlSettingsField;
            }
            set {
                this.xmlSettingsField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class HeatMapUserSettings : ViewUserSettingsBase {
        
        private string selectedDyeField;
        
        private HeatMapType selectedHeatMapTypeField;
        
        private bool showLegendField;
        
        /// <remarks/>
        public string SelectedDye {
            get {
                return this.selectedDyeField;
            }
            set {
                this.selectedDyeField = value;
            }
        }
        
        /// <remarks/>
        public HeatMapType SelectedHeatMapType {
            get {
                return this.selectedHeatMapTypeField;
            }
            set {
                this.selectedHeatMapTypeField = value;
            }
        }
        
        /// <remarks/>
        public bool ShowLegend {
            get {
                return this.showLegendField;
            }
            set {
                this.showLegendField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class LcChartUserSettings : ViewUserSettingsBase {
        
        private string[] selectedDyesField;
        
        /// <remarks/>
        public string[] SelectedDyes {
            get {
                return this.selectedDyesField;
            }
            set {
                this.selectedDyesField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class ViewUserSettingsContainer {
        
        private string shownViewIdField;
        
        private ViewUserSettingsBase userSettingsField;
        
        /// <remarks/>
        public string ShownViewId {
            get {
                return this.shownViewIdField;
            }
            set {
                this.shownViewIdField = value;
            }
        }
        
        /// <remarks/>
        public ViewUserSettingsBase UserSettings {
            get {
                return this.userSettingsField;
            }
            set {
                this.userSettingsField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class SplitterPositions {
        
        private float bottomSplitPositionRatioField;
        
        private float mainSplitPositionRatioField;
        
        private float topSplitPositionRatioField;
        
        /// <remarks/>
        public float BottomSplitPositionRatio {
            get {
                return this.bottomSplitPositionRatioField;
            }
            set {
                this.bottomSplitPositionRatioField = value;
            }
        }
        
        /// <remarks/>
        public float MainSplitPositionRatio {
            get {
                return this.mainSplitPositionRatioField;
            }
            set {
                this.mainSplitPositionRatioField = value;
            }
        }
        
        /// <remarks/>
        public float TopSplitPositionRatio {
            get {
                return this.topSplitPositionRatioField;
            }
            set {
                this.topSplitPositionRatioField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class UserConfigurationContainer {
        
        private ViewsCount numberOfShownViewsField;
        
        private SplitterPositions splitterPositionsField;
        
        private ViewUserSettingsContainer view1UserSettingsContainerField;
        
        private ViewUserSettingsContainer view2UserSettingsContainerField;
        
        private ViewUserSettingsContainer view3UserSettingsContainerField;
        
        private ViewUserSettingsContainer view4UserSettingsContainerField;
        
        /// <remarks/>
        public ViewsCount NumberOfShownViews {
            get {
                return this.numberOfShownViewsField;
            }
            set {
                this.numberOfShownViewsField = value;
            }
        }
        
        /// <remarks/>
        public SplitterPositions SplitterPositions {
            get {
                return this.splitterPositionsField;
            }
            set {
                this.splitterPositionsField = value;
            }
        }
        
        /// <remarks/>
        public ViewUserSettingsContainer View1UserSettingsContainer {
            get {
                return this.view1UserSettingsContainerField;
            }
            set {
                this.view1UserSettingsContainerField = value;
            }
        }
        
        /// <remarks/>
        public ViewUserSettingsContainer View2UserSettingsContainer {
            get {
                return this.view2UserSettingsContainerField;
            }
            set {
                this.view2UserSettingsContainerField = value;
            }
        }
        
        /// <remarks/>
        public ViewUserSettingsContainer View3UserSettingsContainer {
            get {
                return this.view3UserSettingsContainerField;
            }
            set {
                this.view3UserSettingsContainerField = value;
            }
        }
        
        /// <remarks/>
        public ViewUserSettingsContainer View4UserSettingsContainer {
            get {
                return this.view4UserSettingsContainerField;
            }
            set {
                this.view4UserSettingsContainerField = value;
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
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AnalysisDataSourceOfQualDetectionGeneSettingsQualDetectionSampleSettings))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(DataSourceBase))]
    public partial class ResultRowBase {
        
        private int colorArgbField;
        
        private bool excludedField;
        
        private System.Guid graphIdField;
        
        /// <remarks/>
        public int ColorArgb {
            get {
                return this.colorArgbField;
            }
            set {
                this.colorArgbField = value;
            }
        }
        
        /// <remarks/>
        public bool Excluded {
            get {
                return this.excludedField;
            }
            set {
                this.excludedField = value;
            }
        }
        
        /// <remarks/>
        public System.Guid GraphId {
            get {
                return this.graphIdField;
            }
            set {
                this.graphIdField = value;
            }
        }
    }
}
