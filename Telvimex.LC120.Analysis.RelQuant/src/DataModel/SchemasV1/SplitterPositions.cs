namespace Telvimex.LC120.Analysis.RelQuant.DataModel.SchemasV1
{
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class SplitterPositions 
    {
        private float bottomSplitPositionRatioField;

        private float mainSplitPositionRatioField;

        private float topSplitPositionRatioField;

        public float BottomSplitPositionRatio 
        {
            get
            {
                return this.bottomSplitPositionRatioField;
            }
            set
            {
                this.bottomSplitPositionRatioField = value;
            }
        }

        public float MainSplitPositionRatio 
        {
            get
            {
                return this.mainSplitPositionRatioField;
            }
            set
            {
                this.mainSplitPositionRatioField = value;
            }
        }

        public float TopSplitPositionRatio 
        {
            get
            {
                return this.topSplitPositionRatioField;
            }
            set
            {
                this.topSplitPositionRatioField = value;
            }
        }
    }
}
