using System;
using Telvimex.LC120.Analysis.QualDetection.DataModel.SchemasV1;

namespace Telvimex.LC120.Analysis.QualDetection.DataModel.SchemasV1
{
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    public enum CallValues {
        Positive,
        Negative,
        Invalid,
        NotAvailable
    }
}
