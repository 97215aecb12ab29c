namespace Telvimex.LC120.RunEditor.Interface.RunEditorConfiguration
{
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using System.Xml.Serialization;

    /// <summary>
    /// <c>PredefinedProgramDefinition</c> holds a list of all predefined thermal programs.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "", IsNullable = false)]
    public class PredefinedProgramDefinition
    {
        private List<PredefinedProgram> predefinedProgramsField = new List<PredefinedProgram>();
        
        /// <summary>
        /// Gets the number of predefined programs.
        /// </summary>
        [XmlIgnore()]
        public int NumberOfPredefinedProgram
        {
            get
            {
                int returnValue = 0;
                if (null != this.predefinedProgramsField)
                {
                    returnValue = this.predefinedProgramsField.Count;
                }

                return returnValue;
            }
        }

        /// <summary>
        /// Gets or sets the predefinedPrograms.
        /// </summary>
        [XmlArrayItem(IsNullable = false)]
        public PredefinedProgram[] PredefinedPrograms
        {
            get
            {
                return this.predefinedProgramsField.ToArray();
            }
            set
            {
                this.predefinedProgramsField = new List<PredefinedProgram>(value);
            }
        }

        /// <summary>
        /// Adds a given predefined program to the list <c>predefinedProgramField</c>.
        /// </summary>
        /// <param name="predefinedProgram">Predefined program to add.</param>
        public void AddPredefinedProgram(PredefinedProgram predefinedProgram)
        {
            this.predefinedProgramsField.Add(predefinedProgram);
        }
    }
}
