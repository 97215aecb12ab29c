namespace Telvimex.LC120.Analysis.Hrm.DataModel.Schemas.HrmGeneral {
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.telvimex.ch/LC96HrmGeneralDataModel")]
    public enum normalizationModeType {
        
        Linear,
        
        Proportional,
    }
}
