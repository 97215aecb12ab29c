namespace Telvimex.LC120.Analysis.RelQuant.DataModel.SchemasV1
{
    using System.Xml.Serialization;

    /// <summary>
    /// The gene and sample settings as files of version 1.0 hold them.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(RelQuantSettings))]
    public class AnalysisSettingsOfRelQuantGeneSettingsRelQuantSampleSettings
    {
        private RelQuantGeneSettings[] geneSettingsField;

        private RelQuantSampleSettings[] sampleSettingsField;

        public RelQuantGeneSettings[] GeneSettings
        {
            get
            {
                return this.geneSettingsField;
            }
            set
            {
                this.geneSettingsField = value;
            }
        }

        public RelQuantSampleSettings[] SampleSettings
        {
            get
            {
                return this.sampleSettingsField;
            }
            set
            {
                this.sampleSettingsField = value;
            }
        }
    }
}
