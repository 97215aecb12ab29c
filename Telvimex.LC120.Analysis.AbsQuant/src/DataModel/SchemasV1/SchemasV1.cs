// The analysis data of an Abs Quant analysis as files of version 1.0 hold it (the XML the
// XmlSerializer wrote of the data model then), read by AbsQuantDataModelConverter; the enums are in
// files of their own beside this one.
namespace Telvimex.LC120.Analysis.AbsQuant.DataModel.SchemasV1
{
    using System.Xml.Serialization;

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=true)]
    public partial class AbsQuantDataModel
    {
        private AbsQuantDataSource[] dataSourceField;
        private UserConfigurationContainer layoutManagerUserSettingsField;
        private System.Nullable<int> meltingStepNumberField;
        private AbsQuantSettings settingsField;
        private AbsQuantStatisticalRow[] statisticalDataSourceField;

        /// <remarks/>
        public AbsQuantDataSource[] DataSource
        {
            get { return this.dataSourceField; }
            set { this.dataSourceField = value; }
        }

        /// <remarks/>
        public UserConfigurationContainer LayoutManagerUserSettings
        {
            get { return this.layoutManagerUserSettingsField; }
            set { this.layoutManagerUserSettingsField = value; }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<int> MeltingStepNumber
        {
            get { return this.meltingStepNumberField; }
            set { this.meltingStepNumberField = value; }
        }

        /// <remarks/>
        public AbsQuantSettings Settings
        {
            get { return this.settingsField; }
            set { this.settingsField = value; }
        }

        /// <remarks/>
        public AbsQuantStatisticalRow[] StatisticalDataSource
        {
            get { return this.statisticalDataSourceField; }
            set { this.statisticalDataSourceField = value; }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class AbsQuantDataSource
    {
        private System.Nullable<CallValues> callField;
        private CallValues callCalculatedField;
        private int colorArgbField;
        private System.Nullable<double> concentrationField;
        private System.Nullable<double> cqField;
        private System.Nullable<double> cqCalculatedField;
        private DashStyle dashStyleField;
        private System.Nullable<double> ePFField;
        private System.Nullable<double> ePFCalculatedField;
        private bool editedCallField;
        private bool excludedField;
        private System.Nullable<FailureType> failureTypeField;
        private System.Guid graphIdField;
        private string replicateField;
        private System.Nullable<double> slopeField;
        private System.Nullable<double> slopeCalculatedField;
        private System.Nullable<double> standardField;
        private System.Nullable<double> standardOriginalField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<CallValues> Call
        {
            get { return this.callField; }
            set { this.callField = value; }
        }

        /// <remarks/>
        public CallValues CallCalculated
        {
            get { return this.callCalculatedField; }
            set { this.callCalculatedField = value; }
        }

        /// <remarks/>
        public int ColorArgb
        {
            get { return this.colorArgbField; }
            set { this.colorArgbField = value; }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<double> Concentration
        {
            get { return this.concentrationField; }
            set { this.concentrationField = value; }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<double> Cq
        {
            get { return this.cqField; }
            set { this.cqField = value; }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<double> CqCalculated
        {
            get { return this.cqCalculatedField; }
            set { this.cqCalculatedField = value; }
        }

        /// <remarks/>
        public DashStyle DashStyle
        {
            get { return this.dashStyleField; }
            set { this.dashStyleField = value; }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<double> EPF
        {
            get { return this.ePFField; }
            set { this.ePFField = value; }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<double> EPFCalculated
        {
            get { return this.ePFCalculatedField; }
            set { this.ePFCalculatedField = value; }
        }

        /// <remarks/>
        public bool EditedCall
        {
            get { return this.editedCallField; }
            set { this.editedCallField = value; }
        }

        /// <remarks/>
        public bool Excluded
        {
            get { return this.excludedField; }
            set { this.excludedField = value; }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<FailureType> FailureType
        {
            get { return this.failureTypeField; }
            set { this.failureTypeField = value; }
        }

        /// <remarks/>
        public System.Guid GraphId
        {
            get { return this.graphIdField; }
            set { this.graphIdField = value; }
        }

        /// <remarks/>
        public string Replicate
        {
            get { return this.replicateField; }
            set { this.replicateField = value; }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<double> Slope
        {
            get { return this.slopeField; }
            set { this.slopeField = value; }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<double> SlopeCalculated
        {
            get { return this.slopeCalculatedField; }
            set { this.slopeCalculatedField = value; }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<double> Standard
        {
            get { return this.standardField; }
            set { this.standardField = value; }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<double> StandardOriginal
        {
            get { return this.standardOriginalField; }
            set { this.standardOriginalField = value; }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class AbsQuantStatisticalRow
    {
        private System.Nullable<double> concentrationErrorField;
        private System.Nullable<double> concentrationMeanField;
        private System.Nullable<double> cqErrorField;
        private System.Nullable<double> cqMeanField;
        private System.Guid[] graphIdsField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<double> ConcentrationError
        {
            get { return this.concentrationErrorField; }
            set { this.concentrationErrorField = value; }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<double> ConcentrationMean
        {
            get { return this.concentrationMeanField; }
            set { this.concentrationMeanField = value; }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<double> CqError
        {
            get { return this.cqErrorField; }
            set { this.cqErrorField = value; }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<double> CqMean
        {
            get { return this.cqMeanField; }
            set { this.cqMeanField = value; }
        }

        /// <remarks/>
        public System.Guid[] GraphIds
        {
            get { return this.graphIdsField; }
            set { this.graphIdsField = value; }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class AbsQuantSettings
    {
        private AbsQuantGeneSettings[] geneSettingsField;
        private AbsQuantSampleSettings[] sampleSettingsField;

        /// <remarks/>
        public AbsQuantGeneSettings[] GeneSettings
        {
            get { return this.geneSettingsField; }
            set { this.geneSettingsField = value; }
        }

        /// <remarks/>
        public AbsQuantSampleSettings[] SampleSettings
        {
            get { return this.sampleSettingsField; }
            set { this.sampleSettingsField = value; }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class AbsQuantGeneSettings
    {
        private double correlationCoefficentField;
        private System.Nullable<double> cqMaxField;
        private System.Nullable<double> ePFMinField;
        private double efficiencyField;
        private string geneNameField;
        private bool isEfficiencyUserDefinedField;
        private DoublePoint[] pointsDataField;
        private bool removedField;
        private double slopeField;
        private System.Nullable<double> slopeMinField;
        private double standardErrorOfEstimateField;
        private StandardPoint[] standardPointsField;
        private DoublePoint[] trendLineField;
        private DoublePoint[] trendLinePointsField;
        private double yInterceptField;

        /// <remarks/>
        public double CorrelationCoefficent
        {
            get { return this.correlationCoefficentField; }
            set { this.correlationCoefficentField = value; }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<double> CqMax
        {
            get { return this.cqMaxField; }
            set { this.cqMaxField = value; }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<double> EPFMin
        {
            get { return this.ePFMinField; }
            set { this.ePFMinField = value; }
        }

        /// <remarks/>
        public double Efficiency
        {
            get { return this.efficiencyField; }
            set { this.efficiencyField = value; }
        }

        /// <remarks/>
        public string GeneName
        {
            get { return this.geneNameField; }
            set { this.geneNameField = value; }
        }

        /// <remarks/>
        public bool IsEfficiencyUserDefined
        {
            get { return this.isEfficiencyUserDefinedField; }
            set { this.isEfficiencyUserDefinedField = value; }
        }

        /// <remarks/>
        public DoublePoint[] PointsData
        {
            get { return this.pointsDataField; }
            set { this.pointsDataField = value; }
        }

        /// <remarks/>
        public bool Removed
        {
            get { return this.removedField; }
            set { this.removedField = value; }
        }

        /// <remarks/>
        public double Slope
        {
            get { return this.slopeField; }
            set { this.slopeField = value; }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<double> SlopeMin
        {
            get { return this.slopeMinField; }
            set { this.slopeMinField = value; }
        }

        /// <remarks/>
        public double StandardErrorOfEstimate
        {
            get { return this.standardErrorOfEstimateField; }
            set { this.standardErrorOfEstimateField = value; }
        }

        /// <remarks/>
        public StandardPoint[] StandardPoints
        {
            get { return this.standardPointsField; }
            set { this.standardPointsField = value; }
        }

        /// <remarks/>
        public DoublePoint[] TrendLine
        {
            get { return this.trendLineField; }
            set { this.trendLineField = value; }
        }

        /// <remarks/>
        public DoublePoint[] TrendLinePoints
        {
            get { return this.trendLinePointsField; }
            set { this.trendLinePointsField = value; }
        }

        /// <remarks/>
        public double YIntercept
        {
            get { return this.yInterceptField; }
            set { this.yInterceptField = value; }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class AbsQuantSampleSettings
    {
        private bool removedField;
        private string sampleNameField;

        /// <remarks/>
        public bool Removed
        {
            get { return this.removedField; }
            set { this.removedField = value; }
        }

        /// <remarks/>
        public string SampleName
        {
            get { return this.sampleNameField; }
            set { this.sampleNameField = value; }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class StandardPoint
    {
        private int colorArgbField;
        private string dyeNameField;
        private System.Guid[] graphIdsField;
        private string masterReplicateField;
        private string positionField;
        private DoublePoint valueField;

        /// <remarks/>
        public int ColorArgb
        {
            get { return this.colorArgbField; }
            set { this.colorArgbField = value; }
        }

        /// <remarks/>
        public string DyeName
        {
            get { return this.dyeNameField; }
            set { this.dyeNameField = value; }
        }

        /// <remarks/>
        public System.Guid[] GraphIds
        {
            get { return this.graphIdsField; }
            set { this.graphIdsField = value; }
        }

        /// <remarks/>
        public string MasterReplicate
        {
            get { return this.masterReplicateField; }
            set { this.masterReplicateField = value; }
        }

        /// <remarks/>
        public string Position
        {
            get { return this.positionField; }
            set { this.positionField = value; }
        }

        /// <remarks/>
        public DoublePoint Value
        {
            get { return this.valueField; }
            set { this.valueField = value; }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class DoublePoint
    {
        private double xField;
        private double yField;

        /// <remarks/>
        public double X
        {
            get { return this.xField; }
            set { this.xField = value; }
        }

        /// <remarks/>
        public double Y
        {
            get { return this.yField; }
            set { this.yField = value; }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class UserConfigurationContainer
    {
        private ViewsCount numberOfShownViewsField;
        private SplitterPositions splitterPositionsField;
        private ViewUserSettingsContainer view1UserSettingsContainerField;
        private ViewUserSettingsContainer view2UserSettingsContainerField;
        private ViewUserSettingsContainer view3UserSettingsContainerField;
        private ViewUserSettingsContainer view4UserSettingsContainerField;

        /// <remarks/>
        public ViewsCount NumberOfShownViews
        {
            get { return this.numberOfShownViewsField; }
            set { this.numberOfShownViewsField = value; }
        }

        /// <remarks/>
        public SplitterPositions SplitterPositions
        {
            get { return this.splitterPositionsField; }
            set { this.splitterPositionsField = value; }
        }

        /// <remarks/>
        public ViewUserSettingsContainer View1UserSettingsContainer
        {
            get { return this.view1UserSettingsContainerField; }
            set { this.view1UserSettingsContainerField = value; }
        }

        /// <remarks/>
        public ViewUserSettingsContainer View2UserSettingsContainer
        {
            get { return this.view2UserSettingsContainerField; }
            set { this.view2UserSettingsContainerField = value; }
        }

        /// <remarks/>
        public ViewUserSettingsContainer View3UserSettingsContainer
        {
            get { return this.view3UserSettingsContainerField; }
            set { this.view3UserSettingsContainerField = value; }
        }

        /// <remarks/>
        public ViewUserSettingsContainer View4UserSettingsContainer
        {
            get { return this.view4UserSettingsContainerField; }
            set { this.view4UserSettingsContainerField = value; }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class SplitterPositions
    {
        private float bottomSplitPositionRatioField;
        private float mainSplitPositionRatioField;
        private float topSplitPositionRatioField;

        /// <remarks/>
        public float BottomSplitPositionRatio
        {
            get { return this.bottomSplitPositionRatioField; }
            set { this.bottomSplitPositionRatioField = value; }
        }

        /// <remarks/>
        public float MainSplitPositionRatio
        {
            get { return this.mainSplitPositionRatioField; }
            set { this.mainSplitPositionRatioField = value; }
        }

        /// <remarks/>
        public float TopSplitPositionRatio
        {
            get { return this.topSplitPositionRatioField; }
            set { this.topSplitPositionRatioField = value; }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class ViewUserSettingsContainer
    {
        private string shownViewIdField;
        private ViewUserSettingsBase userSettingsField;

        /// <remarks/>
        public string ShownViewId
        {
            get { return this.shownViewIdField; }
            set { this.shownViewIdField = value; }
        }

        /// <remarks/>
        public ViewUserSettingsBase UserSettings
        {
            get { return this.userSettingsField; }
            set { this.userSettingsField = value; }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GridUserSettings))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ResultViewUserSettings))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(HeatMapUserSettings))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(LcChartUserSettings))]
    public partial class ViewUserSettingsBase
    {
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class GridUserSettings : ViewUserSettingsBase
    {
        private string xmlSettingsField;

        /// <remarks/>
        public string XmlSettings
        {
            get { return this.xmlSettingsField; }
            set { this.xmlSettingsField = value; }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class ResultViewUserSettings : ViewUserSettingsBase
    {
        private GridUserSettings resultGridUserSettingsField;
        private GridUserSettings statisticalGridUserSettingsField;

        /// <remarks/>
        public GridUserSettings ResultGridUserSettings
        {
            get { return this.resultGridUserSettingsField; }
            set { this.resultGridUserSettingsField = value; }
        }

        /// <remarks/>
        public GridUserSettings StatisticalGridUserSettings
        {
            get { return this.statisticalGridUserSettingsField; }
            set { this.statisticalGridUserSettingsField = value; }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class HeatMapUserSettings : ViewUserSettingsBase
    {
        private string selectedDyeField;
        private HeatMapType selectedHeatMapTypeField;
        private bool showLegendField;

        /// <remarks/>
        public string SelectedDye
        {
            get { return this.selectedDyeField; }
            set { this.selectedDyeField = value; }
        }

        /// <remarks/>
        public HeatMapType SelectedHeatMapType
        {
            get { return this.selectedHeatMapTypeField; }
            set { this.selectedHeatMapTypeField = value; }
        }

        /// <remarks/>
        public bool ShowLegend
        {
            get { return this.showLegendField; }
            set { this.showLegendField = value; }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class LcChartUserSettings : ViewUserSettingsBase
    {
        private string[] selectedDyesField;

        /// <remarks/>
        public string[] SelectedDyes
        {
            get { return this.selectedDyesField; }
            set { this.selectedDyesField = value; }
        }
    }
}
