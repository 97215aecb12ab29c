namespace Telvimex.LC120.Analysis.RelQuant.DataModel.Schemas.RelQuantCalculated
{
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(quantStatisticalRowCalculatedType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(relQuantStatisticalRowCalculatedType))]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.telvimex.ch/LC96RelQuantCalculatedDataModel")]
    public class statisticalRowBaseType
    {
        private string[] graphIdsField;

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
    }
}
