namespace Telvimex.LC120.Analysis.RelQuant.DataModel.SchemasV1
{
    using System.Xml.Serialization;

    /// <summary>
    /// The analysis data of a Rel Quant analysis as files of version 1.0 hold it (the XML the XmlSerializer wrote of the data model then), read by RelQuantDataModelConverter.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=true)]
    public class RelQuantDataModel
    {
        private RelQuantDataSource[] dataSourceField;

        private UserConfigurationContainer layoutManagerUserSettingsField;

        private System.Nullable<int> meltingStepNumberField;

        private RelQuantSettings settingsField;

        private RelQuantStatisticalRow[] statisticalDataSourceField;

        public RelQuantDataSource[] DataSource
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

        public UserConfigurationContainer LayoutManagerUserSettings
        {
            get
            {
                return this.layoutManagerUserSettingsField;
            }
            set
            {
                this.layoutManagerUserSettingsField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
        public System.Nullable<int> MeltingStepNumber
        {
            get
            {
                return this.meltingStepNumberField;
            }
            set
            {
                this.meltingStepNumberField = value;
            }
        }

        public RelQuantSettings Settings
        {
            get
            {
                return this.settingsField;
            }
            set
            {
                this.settingsField = value;
            }
        }

        public RelQuantStatisticalRow[] StatisticalDataSource
        {
            get
            {
                return this.statisticalDataSourceField;
            }
            set
            {
                this.statisticalDataSourceField = value;
            }
        }
    }
}
