// The rest of the analysis data of an Endpoint Genotyping analysis as files of version 1.0 hold it
// (the XML the XmlSerializer wrote of the data model then), read by EpgDataModelConverter: the
// classes EpgDataModel.cs refers to, and the enums besides the ones in SchemasV1.cs.
namespace Telvimex.LC120.Analysis.EndpointGenotyping.DataModel.SchemasV1
{
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class EndpointGenotypingDataSource
    {
        private int colorArgbField;
        private DashStyle dashStyleField;
        private System.Nullable<double> ePFField;
        private System.Nullable<double> ePFCalculatedField;
        private System.Guid graphIdField;
        private GroupType calculatedGroupTypeField;
        private bool excludedField;
        private string genotypeField;

        /// <remarks/>
        public int ColorArgb
        {
            get { return this.colorArgbField; }
            set { this.colorArgbField = value; }
        }

        /// <remarks/>
        public DashStyle DashStyle
        {
            get { return this.dashStyleField; }
            set { this.dashStyleField = value; }
        }

        /// <remarks/>
        public System.Nullable<double> EPF
        {
            get { return this.ePFField; }
            set { this.ePFField = value; }
        }

        /// <remarks/>
        public System.Nullable<double> EPFCalculated
        {
            get { return this.ePFCalculatedField; }
            set { this.ePFCalculatedField = value; }
        }

        /// <remarks/>
        public System.Guid GraphId
        {
            get { return this.graphIdField; }
            set { this.graphIdField = value; }
        }

        /// <remarks/>
        public GroupType CalculatedGroupType
        {
            get { return this.calculatedGroupTypeField; }
            set { this.calculatedGroupTypeField = value; }
        }

        /// <remarks/>
        public bool Excluded
        {
            get { return this.excludedField; }
            set { this.excludedField = value; }
        }

        /// <remarks/>
        public string Genotype
        {
            get { return this.genotypeField; }
            set { this.genotypeField = value; }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class EndpointGenotypingSettings
    {
        private GeneSettings[] geneSettingsField;
        private SampleSettings[] sampleSettingsField;

        /// <remarks/>
        public GeneSettings[] GeneSettings
        {
            get { return this.geneSettingsField; }
            set { this.geneSettingsField = value; }
        }

        /// <remarks/>
        public SampleSettings[] SampleSettings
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
    public partial class GeneSettings : NotificationObject
    {
        private string geneNameField;
        private bool removedField;

        /// <remarks/>
        public string GeneName
        {
            get { return this.geneNameField; }
            set { this.geneNameField = value; }
        }

        /// <remarks/>
        public bool Removed
        {
            get { return this.removedField; }
            set { this.removedField = value; }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class SampleSettings : NotificationObject
    {
        private string sampleNameField;
        private bool removedField;

        /// <remarks/>
        public string SampleName
        {
            get { return this.sampleNameField; }
            set { this.sampleNameField = value; }
        }

        /// <remarks/>
        public bool Removed
        {
            get { return this.removedField; }
            set { this.removedField = value; }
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
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ScatterPlotUserSettings))]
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

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class ScatterPlotUserSettings : ViewUserSettingsBase
    {
        private string selectedGeneField;

        /// <remarks/>
        public string SelectedGene
        {
            get { return this.selectedGeneField; }
            set { this.selectedGeneField = value; }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    public enum GroupType
    {

        /// <remarks/>
        HomozygoteA,

        /// <remarks/>
        Heterozygote,

        /// <remarks/>
        HomozygoteB,

        /// <remarks/>
        Negative,

        /// <remarks/>
        Unknown,

        /// <remarks/>
        None,
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    public enum MarkerShape
    {

        /// <remarks/>
        None,

        /// <remarks/>
        Rect,

        /// <remarks/>
        Circle,

        /// <remarks/>
        Triangle,

        /// <remarks/>
        Diamond,

        /// <remarks/>
        Marble,

        /// <remarks/>
        HorizontalLine,

        /// <remarks/>
        VerticalLine,

        /// <remarks/>
        Cross,

        /// <remarks/>
        InvertedTriangle,

        /// <remarks/>
        X,

        /// <remarks/>
        Picture,

        /// <remarks/>
        Many,
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    public enum ViewsCount
    {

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

    /// <remarks/>
    [System.FlagsAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    public enum HeatMapType
    {

        /// <remarks/>
        Cq = 1,

        /// <remarks/>
        Call = 2,

        /// <remarks/>
        Concentration = 4,

        /// <remarks/>
        Epf = 8,

        /// <remarks/>
        Group = 16,

        /// <remarks/>
        TmCount = 32,

        /// <remarks/>
        Failure = 64,

        /// <remarks/>
        CombinedCall = 128,

        /// <remarks/>
        Custom = 256,
    }
}
