namespace Telvimex.LC120.Analysis.RelQuant.DataModel.Schemas.RelQuantCalculated
{
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(analysisDataModelCalculatedType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(quantDataModelCalculatedType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(relQuantDataModelCalculatedType))]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.telvimex.ch/LC96RelQuantCalculatedDataModel")]
    public class dataModelBaseCalculatedType
    {
        private relQuantDataSourceCalculatedType[] dataSourceField;

        [System.Xml.Serialization.XmlArrayItemAttribute("relQuantDataSource", IsNullable=false)]
        public relQuantDataSourceCalculatedType[] dataSource
        {
            get
            {
                return this.dataSourceField;
            }
            set
            {
                this.dataSourceField = value;
            }
        }
    }
}
