// The analysis data of an HRM analysis as files of version 1.0 hold it (the XML the XmlSerializer
// wrote of the data model then), read by HrmDataModelConverter; the data model classes and the
// enums are in files of their own beside this one.
namespace Telvimex.LC120.Analysis.Hrm.DataModel.SchemasV1
{
    using System.Xml.Serialization;

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class HrmDataSource
    {
        private int colorArgbField;
        private DashStyle dashStyleField;
        private bool excludedField;
        private System.Nullable<FailureTypes> failureTypeField;
        private System.Guid graphIdField;
        private HrmGroup groupField;
        private bool removedField;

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
        public bool Excluded
        {
            get { return this.excludedField; }
            set { this.excludedField = value; }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<FailureTypes> FailureType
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
        public HrmGroup Group
        {
            get { return this.groupField; }
            set { this.groupField = value; }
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
    public partial class HrmGroup : NotificationObject
    {
        private string groupNameField;
        private GroupingEnum groupTypeField;

        /// <remarks/>
        public string GroupName
        {
            get { return this.groupNameField; }
            set { this.groupNameField = value; }
        }

        /// <remarks/>
        public GroupingEnum GroupType
        {
            get { return this.groupTypeField; }
            set { this.groupTypeField = value; }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class HrmSettings
    {
        private double activeMeltingRegionEndField;
        private double activeMeltingRegionStartField;
        private double manualShiftPercentageField;
        private System.Nullable<double> positiveThresholdField;
        private double postMeltingRegionEndField;
        private double preMeltingRegionStartField;
        private string[] referenceSamplePositionsField;
        private TemperatureShiftType temperatureShiftTypeField;
        private TemperatureShiftType[] temperatureShiftTypesField;

        /// <remarks/>
        public double ActiveMeltingRegionEnd
        {
            get { return this.activeMeltingRegionEndField; }
            set { this.activeMeltingRegionEndField = value; }
        }

        /// <remarks/>
        public double ActiveMeltingRegionStart
        {
            get { return this.activeMeltingRegionStartField; }
            set { this.activeMeltingRegionStartField = value; }
        }

        /// <remarks/>
        public double ManualShiftPercentage
        {
            get { return this.manualShiftPercentageField; }
            set { this.manualShiftPercentageField = value; }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<double> PositiveThreshold
        {
            get { return this.positiveThresholdField; }
            set { this.positiveThresholdField = value; }
        }

        /// <remarks/>
        public double PostMeltingRegionEnd
        {
            get { return this.postMeltingRegionEndField; }
            set { this.postMeltingRegionEndField = value; }
        }

        /// <remarks/>
        public double PreMeltingRegionStart
        {
            get { return this.preMeltingRegionStartField; }
            set { this.preMeltingRegionStartField = value; }
        }

        /// <remarks/>
        public string[] ReferenceSamplePositions
        {
            get { return this.referenceSamplePositionsField; }
            set { this.referenceSamplePositionsField = value; }
        }

        /// <remarks/>
        public TemperatureShiftType TemperatureShiftType
        {
            get { return this.temperatureShiftTypeField; }
            set { this.temperatureShiftTypeField = value; }
        }

        /// <remarks/>
        public TemperatureShiftType[] TemperatureShiftTypes
        {
            get { return this.temperatureShiftTypesField; }
            set { this.temperatureShiftTypesField = value; }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class GeneSettings : NotificationObject
    {
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class SampleSettings : NotificationObject
    {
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
