using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Serialization;

namespace Telvimex.LC120.Analysis.TmCalling.DataModel.Schemas.TmCallingCalculated
{
    /// <remarks/>
    [GeneratedCode("xsd", "4.0.30319.1")]
    [Serializable]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [XmlType(Namespace="http://www.telvimex.ch/LC96TmCalculatedDataModel")]
    [XmlRoot("tmCallingDataModel", Namespace="http://www.telvimex.ch/LC96TmCalculatedDataModel", IsNullable=false)]
    public class tmDataModelCalculatedType : analysisDataModelCalculatedType {
    }
}
