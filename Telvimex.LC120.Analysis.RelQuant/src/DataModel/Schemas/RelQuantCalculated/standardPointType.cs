namespace Telvimex.LC120.Analysis.RelQuant.DataModel.Schemas.RelQuantCalculated
{
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.telvimex.ch/LC96RelQuantCalculatedDataModel")]
    public class standardPointType
    {
        private int colorArgbField;

        private string dyeNameField;

        private string[] graphIdsField;

        private string masterReplicateField;

        private string positionField;

        private doublePointType valueField;

        public int colorArgb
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

        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string dyeName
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

        [System.Xml.Serialization.XmlArrayItemAttribute("guid", IsNullable=false)]
        public string[] graphIds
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

        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string masterReplicate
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

        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string position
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

        public doublePointType value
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
