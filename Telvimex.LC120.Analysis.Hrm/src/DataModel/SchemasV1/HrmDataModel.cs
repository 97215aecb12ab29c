namespace Telvimex.LC120.Analysis.Hrm.DataModel.SchemasV1 {
    using System.Xml.Serialization;

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=true)]
    public partial class HrmDataModel : AnalysisDataModelOfHrmDataSourceHrmSettingsGeneSettingsSampleSettings {
        
        private string geneNameField;
        
        /// <remarks/>
        public string GeneName {
            get {
                return this.geneNameField;
            }
            set {
                this.geneNameField = value;
            }
        }
    }
}
