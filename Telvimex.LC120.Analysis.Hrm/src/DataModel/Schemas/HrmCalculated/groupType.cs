namespace Telvimex.LC120.Analysis.Hrm.DataModel.Schemas.HrmCalculated {
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.telvimex.ch/LC96HrmCalculatedDataModel")]
    public enum groupType {
        
        NotDefined,
        
        Negative,
        
        Unknown,
        
        Group1,
        
        Group2,
        
        Group3,
        
        Group4,
        
        Group5,
        
        Group6,
        
        Group7,
        
        Group8,
        
        Group9,
        
        Group10,
        
        Group11,
        
        [System.Xml.Serialization.XmlEnumAttribute("Group11")]
        Group111,
        
        Group12,
    }
}
