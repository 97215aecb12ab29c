using System;
using System.CodeDom.Compiler;
using System.Xml.Serialization;

namespace Telvimex.LC120.InstrumentManager.OnlineMonitorDto
{
    [GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [SerializableAttribute()]
    [XmlTypeAttribute(AnonymousType=true)]
    public enum ExperimentMeasurementDyeName {
        [XmlEnumAttribute("SYBR Green I")]
        SYBRGreenI,
        ResoLight,
        FAM,
        VIC,
        Hex,
        Yellow555,
        Red610,
        [XmlEnumAttribute("Texas Red")]
        TexasRed,
        Cy5,
    }
}
