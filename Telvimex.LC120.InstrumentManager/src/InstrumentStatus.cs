namespace Telvimex.LC120.InstrumentManager {
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
    public enum InstrumentStatus {
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Remote monitoring deactivated")]
        Remotemonitoringdeactivated,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Not connected")]
        Notconnected,
        
        /// <remarks/>
        Startup,
        
        /// <remarks/>
        Initializing,
        
        /// <remarks/>
        Ready,
        
        /// <remarks/>
        Running,
        
        /// <remarks/>
        Aborting,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Drawer open")]
        Draweropen,
        
        /// <remarks/>
        Parking,
        
        /// <remarks/>
        Parked,
        
        /// <remarks/>
        Standby,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Lid Reheating")]
        LidReheating,
        
        /// <remarks/>
        Error,
    }
}
