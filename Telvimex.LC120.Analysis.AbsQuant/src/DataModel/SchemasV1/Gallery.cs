namespace Telvimex.LC120.Analysis.AbsQuant.DataModel.SchemasV1
{
    using System;
    using System.CodeDom.Compiler;
    using System.Xml.Serialization;

    /// <remarks/>
    [GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [SerializableAttribute()]
    public enum Gallery
    {

        /// <remarks/>
        None,

        /// <remarks/>
        Lines,

        /// <remarks/>
        Bar,

        /// <remarks/>
        Area,

        /// <remarks/>
        Scatter,

        /// <remarks/>
        Pie,

        /// <remarks/>
        Step,

        /// <remarks/>
        HighLowClose,

        /// <remarks/>
        Radar,

        /// <remarks/>
        Polar,

        /// <remarks/>
        Cube,

        /// <remarks/>
        Bubble,

        /// <remarks/>
        OpenHighLowClose,

        /// <remarks/>
        Candlestick,

        /// <remarks/>
        Gantt,

        /// <remarks/>
        Curve,

        /// <remarks/>
        Pareto,

        /// <remarks/>
        Surface,

        /// <remarks/>
        Doughnut,

        /// <remarks/>
        Pyramid,

        /// <remarks/>
        Contour,

        /// <remarks/>
        CurveArea,
    }
}
