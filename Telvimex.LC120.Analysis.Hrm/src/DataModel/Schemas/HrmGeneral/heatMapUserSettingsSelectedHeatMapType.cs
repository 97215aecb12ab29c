namespace Telvimex.LC120.Analysis.Hrm.DataModel.Schemas.HrmGeneral {
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.telvimex.ch/LC96HrmGeneralDataModel")]
    public enum heatMapUserSettingsSelectedHeatMapType {
        
        Cq,
        
        Call,
        
        Concentration,
        
        Epf,
        
        Group,
        
        TmCount,
        
        Failure,
        
        CombinedCall,
        
        Custom,
    }
}
