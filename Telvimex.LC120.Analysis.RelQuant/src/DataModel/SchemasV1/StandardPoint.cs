namespace Telvimex.LC120.Analysis.RelQuant.DataModel.SchemasV1
{
    using System.Xml.Serialization;

    /// <summary>
    /// A point of a standard curve as files of version 1.0 hold it.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class StandardPoint
    {
        private int colorArgbField;

        private string dyeNameField;

        private System.Guid[] graphIdsField;

        private string masterReplicateField;

        private string positionField;

        private DoublePoint valueField;

        public int ColorArgb
        {
            get
            {
                return this.colorArgbField;
            }
            set
            {
                this.colorArgbField = value;
            }
        }

        public string DyeName
        {
            get
            {
                return this.dyeNameField;
            }
            set
            {
                this.dyeNameField = value;
            }
        }

        public System.Guid[] GraphIds
        {
            get
            {
                return this.graphIdsField;
            }
            set
            {
                this.graphIdsField = value;
            }
        }

        public string MasterReplicate
        {
            get
            {
                return this.masterReplicateField;
            }
            set
            {
                this.masterReplicateField = value;
            }
        }

        public string Position
        {
            get
            {
                return this.positionField;
            }
            set
            {
                this.positionField = value;
            }
        }

        public DoublePoint Value
        {
            get
            {
                return this.valueField;
            }
            set
            {
                this.valueField = value;
            }
        }
    }
}
