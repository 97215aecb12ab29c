namespace Telvimex.LC120.Analysis.RelQuant.DataModel.SchemasV1
{
    using System.Xml.Serialization;

    /// <summary>
    /// A point (x, y) as files of version 1.0 hold it.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class DoublePoint
    {
        private double xField;

        private double yField;

        public double X
        {
            get
            {
                return this.xField;
            }
            set
            {
                this.xField = value;
            }
        }

        public double Y
        {
            get
            {
                return this.yField;
            }
            set
            {
                this.yField = value;
            }
        }
    }
}
