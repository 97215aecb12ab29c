namespace Telvimex.LC120.InstrumentManager {
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public enum Storage {
        
        /// <remarks/>
        usb,
        
        /// <remarks/>
        hdd,
        
        /// <remarks/>
        all,
    }
}
