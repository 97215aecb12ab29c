namespace Telvimex.LC120.Analysis.AbsQuant.DataModel.Schemas.AbsQuantCalculated {
    using System.Xml.Serialization;

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.telvimex.ch/LC96AbsQuantCalculatedDataModel")]
    public enum callType {
        
        /// <remarks/>
        Positive,
        
        /// <remarks/>
        Negative,
        
        /// <remarks/>
        Invalid,

        NotAvailable,
    }
}
