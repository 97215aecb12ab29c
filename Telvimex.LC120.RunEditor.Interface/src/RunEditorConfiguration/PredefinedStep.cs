namespace Telvimex.LC120.RunEditor.Interface.RunEditorConfiguration
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Xml.Serialization;

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class PredefinedStep : ICloneable
    {
        private int idField;
        private string nameField;
        private Telvimex.LC120.RunEditor.Interface.ExperimentDefinition.Step stepField;

        /// <summary>
        /// Gets or sets id of predefined step.
        /// </summary>
        [XmlAttribute()]
        public int Id
        {
            get
            {
                return this.idField;
            }
            set
            {
                this.idField = value;
            }
        }

        /// <summary>
        /// Gets or sets the name of predefined step.
        /// </summary>
        [XmlAttribute()]
        public string Name
        {
            get
            {
                return this.nameField;
            }
            set
            {
                this.nameField = value;
            }
        }

        /// <summary>
        /// Gets or sets the predefined step object.
        /// </summary>
        public Telvimex.LC120.RunEditor.Interface.ExperimentDefinition.Step Step
        {
            get
            {
                return this.stepField;
            }
            set
            {
                this.stepField = value;
            }
        }

        #region ICloneable Members


        /// <summary>
        /// Return copy of the current predefined step.
        /// </summary>
        /// <returns>Copy of the object</returns>
        public object Clone()
        {
            return new PredefinedStep
            {
                Id = this.idField,
                Name = this.nameField,
                Step = this.stepField.Clone() as Telvimex.LC120.RunEditor.Interface.ExperimentDefinition.Step
            };
        }
        #endregion
    }
}
