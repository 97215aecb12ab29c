namespace Telvimex.LC120.Analysis.RelQuant.DataModel.SchemasV1
{
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(RelQuantDataSource))]
    public class QuantDataSourceOfRelQuantGeneSettingsRelQuantSampleSettings : ExtendedAnalysisDataSourceOfRelQuantGeneSettingsRelQuantSampleSettings
    {
        private System.Nullable<FailureType> failureTypeField;

        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<FailureType> FailureType 
        {
            get
            {
                return this.failureTypeField;
            }
            set
            {
                this.failureTypeField = value;
            }
        }
    }
}
