namespace Telvimex.LC120.InstrumentManager {
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public enum ResponseOK {
        
        /// <remarks/>
        yes,
        
        /// <remarks/>
        no,
    }
}
