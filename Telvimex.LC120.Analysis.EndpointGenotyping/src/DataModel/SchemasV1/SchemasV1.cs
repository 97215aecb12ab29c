using System.CodeDom.Compiler;
namespace Telvimex.LC120.Analysis.EndpointGenotyping.DataModel.SchemasV1
{
    /// <summary>
    ///Indicates the type of a Chart.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    public enum Gallery {
        
        /// <summary>
        ///We did not use the charts of Dundas, therfore the values of Dundas are obsolete.
        /// </summary>
        None,
        
        /// <summary>
        ///Obsolet
        /// </summary>
        Lines,
        
        /// <summary>
        ///Obsolet
        /// </summary>
        Bar,
        
        /// <summary>
        ///Obsolet
        /// </summary>
        Area,
        
        /// <summary>
        ///Obsolet
        /// </summary>
        Scatter,
        
        /// <summary>
        ///Obsolet
        /// </summary>
        Pie,
        
        /// <summary>
        ///Obsolet
        /// </summary>
        Step,
        
        /// <summary>
        ///Obsolet
        /// </summary>
        HighLowClose,
        
        /// <summary>
        ///Obsolet
        /// </summary>
        Radar,
        
        /// <summary>
        ///Obsolet
        /// </summary>
        Polar,
        
        /// <summary>
        ///Obsolet
        /// </summary>
        Cube,
        
        /// <summary>
        ///Obsolet
        /// </summary>
        Bubble,
        
        /// <summary>
        ///Obsolet
        /// </summary>
        OpenHighLowClose,
        
        /// <summary>
        ///Obsolet
        /// </summary>
        Candlestick,
        
        /// <summary>
        ///Obsolet
        /// </summary>
        Gantt,
        
        /// <summary>
        ///Obsolet
        /// </summary>
        Curve,
        
        /// <summary>
        ///Obsolet
        /// </summary>
        Pareto,
        
        /// <summary>
        ///Obsolet
        /// </summary>
        Surface,
        
        /// <summary>
        ///Obsolet
        /// </summary>
        Doughnut,
        
        /// <summary>
        ///Obsolet
        /// </summary>
        Pyramid,
        
        /// <summary>
        ///Obsolet
        /// </summary>
        Contour,
        
        /// <summary>
        ///Obsolet
        /// </summary>
        CurveArea,
    }
    
    /// <summary>
    ///Dash style of the border
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    public enum DashStyle {
        
        /// <summary>
        ///A solid line.
        /// </summary>
        Solid,
        
        /// <summary>
        ///A line consisting of short dashes.
        /// </summary>
        Dash,
        
        /// <summary>
        ///A line consisting of short dots.
        /// </summary>
        Dot,
        
        /// <summary>
        ///A line consisting of a repeating dash-dot pattern.
        /// </summary>
        DashDot,
        
        /// <summary>
        ///A line consisting of a repeating pattern of a dash followed by two dots.
        /// </summary>
        DashDotDot,
        
        /// <summary>
        ///A user-defined dash style.
        /// </summary>
        Custom,
    }
}
