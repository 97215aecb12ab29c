namespace Telvimex.LC120.RunEditor.Interface.RunEditorConfiguration
{
    using System;
    using System.ComponentModel;
    using System.Xml.Serialization;

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "", IsNullable = false)]
    public class PredefinedStepDefinition
    {
        private PredefinedStep[] predefinedStepsField;

        /// <remarks/>
        [System.Xml.Serialization.XmlArrayItemAttribute(IsNullable = false)]
        public PredefinedStep[] PredefinedSteps
        {
            get
            {
                return this.predefinedStepsField;
            }
            set
            {
                this.predefinedStepsField = value;
            }
        }
    }
}
