namespace Telvimex.LC120.RunEditor.Interface.RunEditorConfiguration
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Diagnostics.CodeAnalysis;
    using System.Linq;
    using System.Xml.Serialization;
    using Telvimex.LC120.RunEditor.Interface.ExperimentDefinition;

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class PredefinedProgram : ICloneable
    {
        private int iconIndexField;
        private int idField;
        private string nameField;
        private int numberOfCyclesField;
        private List<Step> stepsField;

        /// <summary>
        /// Default constructor.
        /// </summary>
        public PredefinedProgram()
        {
            this.stepsField = new List<Step>();
        }

        /// <summary>
        /// Constructor of <c>PredefinedProgram</c>.
        /// </summary>
        /// <param name="id">PredefinedProgramId.</param>
        public PredefinedProgram(int id)
            : this()
        {
            this.idField = id;
        }

        /// <summary>
        /// Constructor of <c>PredefinedProgram</c>.
        /// </summary>
        /// <param name="id">PredefinedProgramId.</param>
        /// <param name="name">Name of the program.</param>
        public PredefinedProgram(int id, string name)
            : this(id)
        {
            this.nameField = name;
        }

        /// <summary>
        /// Gets or sets the iconIndex for this predefined program.
        /// </summary>
        [XmlAttribute()]
        public int IconIndex
        {
            get
            {
                return this.iconIndexField;
            }
            set
            {
                this.iconIndexField = value;
            }
        }

        /// <summary>
        /// Gets or sets the ID for this predefined program.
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
        /// Gets or sets the name for this predefined program.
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
        /// Gets or sets the number of cycles.
        /// </summary>
        public int NumberOfCycles
        {
            get
            {
                return this.numberOfCyclesField;
            }
            set
            {
                this.numberOfCyclesField = value;
            }
        }

        /// <summary>
        /// Gets the number of Steps in this predefined program.
        /// </summary>
        [XmlIgnore()]
        public int NumberOfSteps
        {
            get
            {
                int returnNumber = 0;
                if (null != this.stepsField)
                {
                    returnNumber = this.stepsField.Count;
                }

                return returnNumber;
            }
        }

        /// <summary>
        /// Gets or sets the steps of the predefined program.
        /// </summary>
        [System.Xml.Serialization.XmlArrayItem(IsNullable = false)]
        public Step[] Steps
        {
            get
            {
                return this.stepsField.ToArray();
            }
            set
            {
                this.stepsField = new List<Step>(value);
            }
        }

        /// <summary>
        /// Adds a given step to the predefined program step list.
        /// </summary>
        /// <param name="step">Step to add.</param>
        public void AddStep(Telvimex.LC120.RunEditor.Interface.ExperimentDefinition.Step step)
        {
            this.stepsField.Add(step);
        }

        #region ICloneable Members

        /// <summary>
        /// Return a Deep copy of the PredefinedProgram.
        /// </summary>
        /// <returns>copy of the predefined program.</returns>
        public object Clone()
        {
            return new PredefinedProgram
            {
                IconIndex = this.iconIndexField,
                Id = this.idField,
                Name = this.nameField,
                NumberOfCycles = this.numberOfCyclesField,
                Steps = (stepsField.Select(x => x.Clone() as Step)).ToArray(),
            };
        }
        #endregion
    }
}
