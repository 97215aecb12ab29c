namespace Telvimex.LC120.Analysis.RelQuant.DataModel.SchemasV1
{
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GridUserSettings))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ResultViewUserSettings))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(HeatMapUserSettings))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(LcChartUserSettings))]
    public class ViewUserSettingsBase 
    {
    }
}
