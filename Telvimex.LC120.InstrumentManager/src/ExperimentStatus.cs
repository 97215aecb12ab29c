namespace Telvimex.LC120.InstrumentManager {
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
    public enum ExperimentStatus {
        
        /// <remarks/>
        undefined,
        
        /// <remarks/>
        running,
        
        /// <remarks/>
        aborted,
        
        /// <remarks/>
        processed,
        
        /// <remarks/>
        unprocessed,
        
        /// <remarks/>
        error,
    }
}
