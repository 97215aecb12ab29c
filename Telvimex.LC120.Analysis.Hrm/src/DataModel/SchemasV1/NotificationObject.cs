namespace Telvimex.LC120.Analysis.Hrm.DataModel.SchemasV1 {
    using System.Xml.Serialization;
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(DataModelBaseOfHrmDataSource))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AnalysisDataModelOfHrmDataSourceHrmSettingsGeneSettingsSampleSettings))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(HrmDataModel))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(HrmGroup))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GeneSettings))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(SampleSettings))]
    public partial class NotificationObject {
    }
}
