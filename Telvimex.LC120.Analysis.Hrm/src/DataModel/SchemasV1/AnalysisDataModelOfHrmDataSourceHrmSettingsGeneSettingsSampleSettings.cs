namespace Telvimex.LC120.Analysis.Hrm.DataModel.SchemasV1 {
    using System.Xml.Serialization;

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(HrmDataModel))]
    public partial class AnalysisDataModelOfHrmDataSourceHrmSettingsGeneSettingsSampleSettings : DataModelBaseOfHrmDataSource {
        
        private System.Nullable<int> meltingStepNumberField;
        
        private HrmSettings settingsField;
        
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
        public HrmSettings Settings {
            get {
                return this.settingsField;
            }
            set {
                this.settingsField = value;
            }
        }

    }
}
