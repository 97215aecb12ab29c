namespace Telvimex.LC120.Analysis.RelQuant.DataModel.SchemasV1
{
    using System.Xml.Serialization;

    /// <summary>
    /// A data source as files of version 1.0 hold it: the well of one dye with its curve style.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ExtendedAnalysisDataSourceOfRelQuantGeneSettingsRelQuantSampleSettings))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(QuantDataSourceOfRelQuantGeneSettingsRelQuantSampleSettings))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(RelQuantDataSource))]
    public class AnalysisDataSourceOfRelQuantGeneSettingsRelQuantSampleSettings
    {
        private int colorArgbField;

        private DashStyle dashStyleField;

        private bool excludedField;

        private System.Guid graphIdField;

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

        public DashStyle DashStyle
        {
            get
            {
                return this.dashStyleField;
            }
            set
            {
                this.dashStyleField = value;
            }
        }

        public bool Excluded
        {
            get
            {
                return this.excludedField;
            }
            set
            {
                this.excludedField = value;
            }
        }

        public System.Guid GraphId
        {
            get
            {
                return this.graphIdField;
            }
            set
            {
                this.graphIdField = value;
            }
        }
    }
}
