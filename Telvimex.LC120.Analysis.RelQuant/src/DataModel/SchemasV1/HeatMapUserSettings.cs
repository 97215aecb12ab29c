namespace Telvimex.LC120.Analysis.RelQuant.DataModel.SchemasV1
{
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class HeatMapUserSettings : ViewUserSettingsBase
    {
        private string selectedDyeField;

        private HeatMapType selectedHeatMapTypeField;

        private bool showLegendField;

        public string SelectedDye 
        {
            get
            {
                return this.selectedDyeField;
            }
            set
            {
                this.selectedDyeField = value;
            }
        }

        public HeatMapType SelectedHeatMapType 
        {
            get
            {
                return this.selectedHeatMapTypeField;
            }
            set
            {
                this.selectedHeatMapTypeField = value;
            }
        }

        public bool ShowLegend 
        {
            get
            {
                return this.showLegendField;
            }
            set
            {
                this.showLegendField = value;
            }
        }
    }
}
