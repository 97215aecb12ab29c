namespace Telvimex.LC120.Analysis.RelQuant.DataModel.SchemasV1
{
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class RelQuantSettings : AnalysisSettingsOfRelQuantGeneSettingsRelQuantSampleSettings
    {
        private RelQuantConditionSettings[] conditionSettingsField;

        public RelQuantConditionSettings[] ConditionSettings
        {
            get
            {
                return this.conditionSettingsField;
            }
            set
            {
                this.conditionSettingsField = value;
            }
        }
    }
}
