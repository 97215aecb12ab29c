using System;
using Telvimex.LC120.Analysis.QualDetection.DataModel.SchemasV1;

namespace Telvimex.LC120.Analysis.QualDetection.DataModel.Schemas.QualDetectionCalculated
{
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.telvimex.ch/LC96QualDetectionCalculatedDataModel")]
    public enum combinedResultTypeType {
        
        /// <remarks/>
        Positive,

        /// <remarks/>
        Negative,

        /// <remarks/>
        Invalid,
        
        /// <remarks/>
        Inconsistent,
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.telvimex.ch/LC96QualDetectionCalculatedDataModel")]
    public enum callType {
        
        /// <remarks/>
        Positive,
        
        /// <remarks/>
        Negative,
        
        /// <remarks/>
        Invalid,
        
        /// <remarks/>
        NotAvailable,
    }
}
