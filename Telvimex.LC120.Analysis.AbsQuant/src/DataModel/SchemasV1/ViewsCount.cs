namespace Telvimex.LC120.Analysis.AbsQuant.DataModel.SchemasV1
{
    using System;
    using System.CodeDom.Compiler;
    using System.Xml.Serialization;

    /// <remarks/>
    [GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [SerializableAttribute()]
    public enum ViewsCount
    {

        /// <remarks/>
        None,

        /// <remarks/>
        OneView,

        /// <remarks/>
        TwoViews,

        /// <remarks/>
        ThreeViews,

        /// <remarks/>
        FourViews,
    }
}
