namespace Telvimex.LC120.Analysis.RelQuant.DataModel.SchemasV1
{
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class ResultViewUserSettings : ViewUserSettingsBase
    {
        private GridUserSettings resultGridUserSettingsField;

        private GridUserSettings statisticalGridUserSettingsField;

        public GridUserSettings ResultGridUserSettings 
        {
            get
            {
                return this.resultGridUserSettingsField;
            }
            set
            {
                this.resultGridUserSettingsField = value;
            }
        }

        public GridUserSettings StatisticalGridUserSettings 
        {
            get
            {
                return this.statisticalGridUserSettingsField;
            }
            set
            {
                this.statisticalGridUserSettingsField = value;
            }
        }
    }
}
