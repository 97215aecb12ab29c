namespace Telvimex.LC120.Analysis.RelQuant.DataModel.SchemasV1
{
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class LcChartUserSettings : ViewUserSettingsBase
    {
        private string[] selectedDyesField;

        public string[] SelectedDyes 
        {
            get
            {
                return this.selectedDyesField;
            }
            set
            {
                this.selectedDyesField = value;
            }
        }
    }
}
