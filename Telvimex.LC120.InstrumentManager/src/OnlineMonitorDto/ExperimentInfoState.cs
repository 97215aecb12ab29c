using System;
using System.CodeDom.Compiler;
using System.Xml.Serialization;

namespace Telvimex.LC120.InstrumentManager.OnlineMonitorDto 
{
    [GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [SerializableAttribute()]
    [XmlTypeAttribute(AnonymousType=true)]
    public enum ExperimentInfoState {
        
        Running,
        
        Aborted,
        
        Completed,
    }
}
