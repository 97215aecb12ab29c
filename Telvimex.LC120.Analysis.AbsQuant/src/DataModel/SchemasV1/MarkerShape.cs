namespace Telvimex.LC120.Analysis.AbsQuant.DataModel.SchemasV1
{
    using System;
    using System.CodeDom.Compiler;
    using System.Xml.Serialization;

    /// <remarks/>
    [GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [SerializableAttribute()]
    public enum MarkerShape
    {

        /// <remarks/>
        None,

        /// <remarks/>
        Rect,

        /// <remarks/>
        Circle,

        /// <remarks/>
        Triangle,

        /// <remarks/>
        Diamond,

        /// <remarks/>
        Marble,

        /// <remarks/>
        HorizontalLine,

        /// <remarks/>
        VerticalLine,

        /// <remarks/>
        Cross,

        /// <remarks/>
        InvertedTriangle,

        /// <remarks/>
        X,

        /// <remarks/>
        Picture,

        /// <remarks/>
        Many,
    }
}
