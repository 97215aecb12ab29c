namespace Telvimex.LC120.RawData.ModuleDataSchema {
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.telvimex.ch/LCCompact/RawData")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.telvimex.ch/LCCompact/RawData", IsNullable=false)]
    public partial class rawData {
        
        private layoutUserSettingsType layoutUserSettingsField;
        
        public layoutUserSettingsType layoutUserSettings {
            get {
                return this.layoutUserSettingsField;
            }
            set {
                this.layoutUserSettingsField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.telvimex.ch/LCCompact/RawData")]
    public partial class layoutUserSettingsType {
        
        private System.Xml.XmlElement[] anyField;
        
        [System.Xml.Serialization.XmlAnyElementAttribute()]
        public System.Xml.XmlElement[] Any {
            get {
                return this.anyField;
            }
            set {
                this.anyField = value;
            }
        }
    }
}
