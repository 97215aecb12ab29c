namespace Telvimex.LC120.Analysis.RelQuant.DataModel.SchemasV1
{
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class ViewUserSettingsContainer 
    {
        private string shownViewIdField;

        private ViewUserSettingsBase userSettingsField;

        public string ShownViewId 
        {
            get
            {
                return this.shownViewIdField;
            }
            set
            {
                this.shownViewIdField = value;
            }
        }

        public ViewUserSettingsBase UserSettings 
        {
            get
            {
                return this.userSettingsField;
            }
            set
            {
                this.userSettingsField = value;
            }
        }
    }
}
