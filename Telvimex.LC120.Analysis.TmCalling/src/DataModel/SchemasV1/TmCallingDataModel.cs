using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Xml.Serialization;
using Telvimex.LC120.ControlKit;

namespace Telvimex.LC120.Analysis.TmCalling.DataModel.SchemasV1
{
    /// <remarks/>
    [GeneratedCode("xsd", "4.0.30319.1")]
    [Serializable]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [XmlInclude(typeof(TmCallingDataModel))]
    [XmlInclude(typeof(SampleSettings))]
    [XmlInclude(typeof(GeneSettings))]
    [XmlInclude(typeof(DataModelBaseOfTmCallingDataSource))]
    [XmlInclude(typeof(AnalysisDataModelOfTmCallingDataSourceTmCallingSettingsGeneSettingsSampleSettings))]
    public class NotificationObject {
    }
    
    /// <remarks/>
    [GeneratedCode("xsd", "4.0.30319.1")]
    [Serializable]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [XmlInclude(typeof(TmCallingDataModel))]
    [XmlInclude(typeof(AnalysisDataModelOfTmCallingDataSourceTmCallingSettingsGeneSettingsSampleSettings))]
    public class DataModelBaseOfTmCallingDataSource : NotificationObject {
        
        private TmCallingDataSource[] dataSourceField;
        
        private UserConfigurationContainer layoutManagerUserSettingsField;
        
        /// <remarks/>
        public TmCallingDataSource[] DataSource {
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
    [GeneratedCode("xsd", "4.0.30319.1")]
    [Serializable]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [XmlInclude(typeof(TmCallingDataModel))]
    public class AnalysisDataModelOfTmCallingDataSourceTmCallingSettingsGeneSettingsSampleSettings : DataModelBaseOfTmCallingDataSource {
        
        private System.Nullable<int> meltingStepNumberField;
        
        private TmCallingSettings settingsField;
        
        /// <remarks/>
        [XmlElement(IsNullable=true)]
        public System.Nullable<int> MeltingStepNumber {
            get {
                return this.meltingStepNumberField;
            }
            set {
                this.meltingStepNumberField = value;
            }
        }
        
        /// <remarks/>
        public TmCallingSettings Settings {
            get {
                return this.settingsField;
            }
            set {
                this.settingsField = value;
            }
        }
    }
    
    /// <remarks/>
    [GeneratedCode("xsd", "4.0.30319.1")]
    [Serializable]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [XmlRoot(Namespace="", IsNullable=true)]
    public class TmCallingDataModel : AnalysisDataModelOfTmCallingDataSourceTmCallingSettingsGeneSettingsSampleSettings {
        
        private MarkArea calibratorPeakAreaField;
        
        private MarkArea[] peakAreasField;
        
        private ResetReason resetReasonField;
        
        /// <remarks/>
        public MarkArea CalibratorPeakArea {
            get {
                return this.calibratorPeakAreaField;
            }
            set {
                this.calibratorPeakAreaField = value;
            }
        }
        
        /// <remarks/>
        public MarkArea[] PeakAreas {
            get {
                return this.peakAreasField;
            }
            set {
                this.peakAreasField = value;
            }
        }
        
        /// <remarks/>
        public ResetReason ResetReason {
            get {
                return this.resetReasonField;
            }
            set {
                this.resetReasonField = value;
            }
        }
    }
    
    /// <remarks/>
    [GeneratedCode("xsd", "4.0.30319.1")]
    [Serializable]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    public class MarkArea {
        
        private int indexField;
        
        private double xMaxField;
        
        private double xMinField;
        
        private double yMaxField;
        
        private double yMinField;
        
        /// <remarks/>
        public int Index {
            get {
                return this.indexField;
            }
            set {
                this.indexField = value;
            }
        }
        
        /// <remarks/>
        public double XMax {
            get {
                return this.xMaxField;
            }
            set {
                this.xMaxField = value;
            }
        }
        
        /// <remarks/>
        public double XMin {
            get {
                return this.xMinField;
            }
            set {
                this.xMinField = value;
            }
        }
        
        /// <remarks/>
        public double YMax {
            get {
                return this.yMaxField;
            }
            set {
                this.yMaxField = value;
            }
        }
        
        /// <remarks/>
        public double YMin {
            get {
                return this.yMinField;
            }
            set {
                this.yMinField = value;
            }
        }
    }
    
    /// <remarks/>
    [GeneratedCode("xsd", "4.0.30319.1")]
    [Serializable]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [XmlInclude(typeof(TmCallingSettings))]
    public abstract class AnalysisSettingsOfGeneSettingsSampleSettings {

        private GeneSettings[] geneSettingsField;

        private SampleSettings[] sampleSettingsField;

        /// <remarks/>
        public GeneSettings[] GeneSettings {
            get {
                return this.geneSettingsField;
            }
            set {
                this.geneSettingsField = value;
            }
        }

        /// <remarks/>
        public SampleSettings[] SampleSettings {
            get {
                return this.sampleSettingsField;
            }
            set {
                this.sampleSettingsField = value;
            }
        }
    }
    
    /// <remarks/>
    [GeneratedCode("xsd", "4.0.30319.1")]
    [Serializable]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    public class GeneSettings : NotificationObject {
        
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
    [GeneratedCode("xsd", "4.0.30319.1")]
    [Serializable]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    public class SampleSettings : NotificationObject {
        
        private bool removedField;
        
        private string sampleNameField;
        
        /// <remarks/>
        public bool Removed {
            get {
                return this.removedField;
            }
            set {
                this.removedField = value;
            }
        }
        
        /// <remarks/>
        public string SampleName {
            get {
                return this.sampleNameField;
            }
            set {
                this.sampleNameField = value;
            }
        }
    }
    
    /// <remarks/>
    [GeneratedCode("xsd", "4.0.30319.1")]
    [Serializable]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [XmlInclude(typeof(DataSourceBase))]
    [XmlInclude(typeof(AnalysisDataSourceOfGeneSettingsSampleSettings))]
    [XmlInclude(typeof(TmCallingDataSource))]
    public class ResultRowBase {
        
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
    
    /// <remarks/>
    [GeneratedCode("xsd", "4.0.30319.1")]
    [Serializable]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [XmlInclude(typeof(TmCallingDataSource))]
    [XmlInclude(typeof(AnalysisDataSourceOfGeneSettingsSampleSettings))]
    public class DataSourceBase : ResultRowBase {
        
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
    [GeneratedCode("xsd", "4.0.30319.1")]
    [Serializable]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [XmlInclude(typeof(TmCallingDataSource))]
    public class AnalysisDataSourceOfGeneSettingsSampleSettings : DataSourceBase {
    }
    
    /// <remarks/>
    [GeneratedCode("xsd", "4.0.30319.1")]
    [Serializable]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    public class TmCallingDataSource : AnalysisDataSourceOfGeneSettingsSampleSettings {
        
        private System.Nullable<double> cTmField;
        
        private System.Nullable<double> tm1Field;
        
        private System.Nullable<double> tm2Field;
        
        private System.Nullable<double> tm3Field;
        
        private System.Nullable<double> tm4Field;
        
        private System.Nullable<double> tm5Field;

        /// <remarks/>
        [XmlElement(IsNullable = true)]
        public System.Nullable<double> CTm {
            get {
                return this.cTmField;
            }
            set {
                this.cTmField = value;
            }
        }

        /// <remarks/>
        [XmlElement(IsNullable = true)]
        public System.Nullable<double> Tm1 {
            get {
                return this.tm1Field;
            }
            set {
                this.tm1Field = value;
            }
        }
        
        /// <remarks/>
        [XmlElement(IsNullable=true)]
        public System.Nullable<double> Tm2 {
            get {
                return this.tm2Field;
            }
            set {
                this.tm2Field = value;
            }
        }
        
        /// <remarks/>
        [XmlElement(IsNullable=true)]
        public System.Nullable<double> Tm3 {
            get {
                return this.tm3Field;
            }
            set {
                this.tm3Field = value;
            }
        }
        
        /// <remarks/>
        [XmlElement(IsNullable=true)]
        public System.Nullable<double> Tm4 {
            get {
                return this.tm4Field;
            }
            set {
                this.tm4Field = value;
            }
        }
        
        /// <remarks/>
        [XmlElement(IsNullable=true)]
        public System.Nullable<double> Tm5 {
            get {
                return this.tm5Field;
            }
            set {
                this.tm5Field = value;
            }
        }
    }
    
    /// <remarks/>
    [GeneratedCode("xsd", "4.0.30319.1")]
    [Serializable]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    public class UserConfigurationContainer {
        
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
    [GeneratedCode("xsd", "4.0.30319.1")]
    [Serializable]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    public class SplitterPositions {
        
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
    [GeneratedCode("xsd", "4.0.30319.1")]
    [Serializable]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    public class ViewUserSettingsContainer {
        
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
    [GeneratedCode("xsd", "4.0.30319.1")]
    [Serializable]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [XmlInclude(typeof(GridUserSettings))]
    [XmlInclude(typeof(ResultViewUserSettings))]
    [XmlInclude(typeof(HeatMapUserSettings))]
    [XmlInclude(typeof(LcChartUserSettings))]
    public class ViewUserSettingsBase {
    }
    
    /// <remarks/>
    [GeneratedCode("xsd", "4.0.30319.1")]
    [Serializable]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    public class GridUserSettings : ViewUserSettingsBase {
        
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
    [GeneratedCode("xsd", "4.0.30319.1")]
    [Serializable]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    public class ResultViewUserSettings : ViewUserSettingsBase {
        
        private GridUserSettings resultGridUserSettingsField;
        
        private GridUserSettings statisticalGridUserSettingsField;
        
        /// <remarks/>
        public GridUserSettings ResultGridUserSettings {
            get {
                return this.resultGridUserSettingsField;
            }
            set {
                this.resultGridUserSettingsField = value;
            }
        }
        
        /// <remarks/>
        public GridUserSettings StatisticalGridUserSettings {
            get {
                return this.statisticalGridUserSettingsField;
            }
            set {
                this.statisticalGridUserSettingsField = value;
            }
        }
    }
    
    /// <remarks/>
    [GeneratedCode("xsd", "4.0.30319.1")]
    [Serializable]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    public class HeatMapUserSettings : ViewUserSettingsBase {
        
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
    [GeneratedCode("xsd", "4.0.30319.1")]
    [Serializable]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    public class LcChartUserSettings : ViewUserSettingsBase {
        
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
    [GeneratedCode("xsd", "4.0.30319.1")]
    [Serializable]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    public class TmCallingSettings : AnalysisSettingsOfGeneSettingsSampleSettings {
    }
}
