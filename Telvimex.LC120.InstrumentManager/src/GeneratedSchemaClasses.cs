namespace Telvimex.LC120.InstrumentManager {
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.vendor.example/LCCompact/InstrumentManager/InstrumentStorage")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.vendor.example/LCCompact/InstrumentManager/InstrumentStorage", IsNullable=false)]
    public class RegisteredInstruments {
        
        private instrumentInfoType[] instrumentInfoField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("InstrumentInfo")]
        public instrumentInfoType[] InstrumentInfo {
            get {
                return this.instrumentInfoField;
            }
            set {
                this.instrumentInfoField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.vendor.example/LCCompact/InstrumentManager/InstrumentStorage")]
    public class instrumentInfoType {
        
        private string nameField;
        
        private string ipAddressField;
        
        private bool isDefaultField;
        
        private string locationField;
        
        private string commentsField;
        
        /// <remarks/>
        public string name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
        
        /// <remarks/>
        public string ipAddress {
            get {
                return this.ipAddressField;
            }
            set {
                this.ipAddressField = value;
            }
        }
        
        /// <remarks/>
        public bool isDefault {
            get {
                return this.isDefaultField;
            }
            set {
                this.isDefaultField = value;
            }
        }
        
        /// <remarks/>
        public string location {
            get {
                return this.locationField;
            }
            set {
                this.locationField = value;
            }
        }
        
        /// <remarks/>
        public string comments {
            get {
                return this.commentsField;
            }
            set {
                this.commentsField = value;
            }
        }
    }
}
