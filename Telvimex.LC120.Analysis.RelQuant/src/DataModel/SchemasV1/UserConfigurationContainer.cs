namespace Telvimex.LC120.Analysis.RelQuant.DataModel.SchemasV1
{
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class UserConfigurationContainer 
    {
        private ViewsCount numberOfShownViewsField;

        private SplitterPositions splitterPositionsField;

        private ViewUserSettingsContainer view1UserSettingsContainerField;

        private ViewUserSettingsContainer view2UserSettingsContainerField;

        private ViewUserSettingsContainer view3UserSettingsContainerField;

        private ViewUserSettingsContainer view4UserSettingsContainerField;

        public ViewsCount NumberOfShownViews 
        {
            get
            {
                return this.numberOfShownViewsField;
            }
            set
            {
                this.numberOfShownViewsField = value;
            }
        }

        public SplitterPositions SplitterPositions 
        {
            get
            {
                return this.splitterPositionsField;
            }
            set
            {
                this.splitterPositionsField = value;
            }
        }

        public ViewUserSettingsContainer View1UserSettingsContainer 
        {
            get
            {
                return this.view1UserSettingsContainerField;
            }
            set
            {
                this.view1UserSettingsContainerField = value;
            }
        }

        public ViewUserSettingsContainer View2UserSettingsContainer 
        {
            get
            {
                return this.view2UserSettingsContainerField;
            }
            set
            {
                this.view2UserSettingsContainerField = value;
            }
        }

        public ViewUserSettingsContainer View3UserSettingsContainer 
        {
            get
            {
                return this.view3UserSettingsContainerField;
            }
            set
            {
                this.view3UserSettingsContainerField = value;
            }
        }

        public ViewUserSettingsContainer View4UserSettingsContainer 
        {
            get
            {
                return this.view4UserSettingsContainerField;
            }
            set
            {
                this.view4UserSettingsContainerField = value;
            }
        }
    }
}
