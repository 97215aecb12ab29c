namespace Telvimex.LC120.Analysis.RelQuant.DataModel.Schemas.RelQuantCalculated
{
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(relQuantGeneSettingsCalculatedType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(quantGeneSettingsCalculatedType))]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.telvimex.ch/LC96RelQuantCalculatedDataModel")]
    public class geneSettingsCalculatedType
    {
        private string idField;

        public string id
        {
            get
            {
                return this.idField;
            }
            set
            {
                this.idField = value;
            }
        }
    }
}
