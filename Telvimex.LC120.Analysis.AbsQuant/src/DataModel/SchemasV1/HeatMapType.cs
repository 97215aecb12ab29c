namespace Telvimex.LC120.Analysis.AbsQuant.DataModel.SchemasV1
{
    using System;
    using System.CodeDom.Compiler;
    using System.Xml.Serialization;

    /// <remarks/>
    [Flags]
    [GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [SerializableAttribute()]
    public enum HeatMapType
    {

        /// <remarks/>
        Cq = 1,

        /// <remarks/>
        Call = 2,

        /// <remarks/>
        Concentration = 4,

        /// <remarks/>
        Epf = 8,

        /// <remarks/>
        Group = 16,

        /// <remarks/>
        TmCount = 32,

        /// <remarks/>
        Failure = 64,

        /// <remarks/>
        CombinedCall = 128,

        /// <remarks/>
        Custom = 256,
    }
}
