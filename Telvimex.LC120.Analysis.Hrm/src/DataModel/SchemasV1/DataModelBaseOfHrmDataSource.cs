namespace Telvimex.LC120.Analysis.Hrm.DataModel.SchemasV1 {
    using System.Xml.Serialization;
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AnalysisDataModelOfHrmDataSourceHrmSettingsGeneSettingsSampleSettings))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(HrmDataModel))]
    public partial class DataModelBaseOfHrmDataSource : NotificationObject {
        
        private HrmDataSource[] dataSourceField;
        
        private UserConfigurationContainer layoutManagerUserSettingsField;
        
        /// <remarks/>
        public HrmDataSource[] DataSource {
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
}
