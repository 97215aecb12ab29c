namespace Telvimex.LC120.RunEditor.Interface.ExperimentDefinition
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Diagnostics.CodeAnalysis;
    using System.Xml.Serialization;
    using Telvimex.LC120.RunEditor.Interface.RunEditorConfiguration;

    ///<summary>
    /// <c>ExperimentDef</c> holds a complete experiment with all connected 
    /// programs and steps.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlRootAttribute("ExperimentDefinition", Namespace = "", IsNullable = false)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class ExperimentDef : ICloneable
    {
        private ChannelDefinition detectionFormatField;
        private Guid experimentIdField;
        private bool hrmModeEnabledField;
        private string nameField;
        private NumberOfWells numberOfWellsField;
        private List<Program> programsField;
        private decimal volumeField;

        /// <summary>
        /// Constructor of an experiment without given experimentID.
        /// </summary>
        public ExperimentDef()
        {
            this.programsField = new List<Program>();
        }

        /// <summary>
        /// Constructor of an experiment given the experimentID.
        /// </summary>
        /// <param name="experimentId">Specified ExperimentId.</param>
        public ExperimentDef(Guid experimentId)
            : this()
        {
            this.experimentIdField = experimentId;
        }

        /// <summary>
        /// Constructor of an experiment given the experimentID.
        /// </summary>
        /// <param name="experimentId">Specified ExperimentId.</param>
        /// <param name="name">Name of the experiment.</param>
        public ExperimentDef(Guid experimentId, string name)
            : this(experimentId)
        {
            this.nameField = name;
        }

        /// <summary>
        /// Constructor of an experiment given a name.
        /// </summary>
        /// <param name="name">Specified experiment name.</param>
        public ExperimentDef(string name)
            : this()
        {
            this.nameField = name;
        }

        /// <summary>
        /// Gets or sets the detection format.
        /// </summary>
        public ChannelDefinition DetectionFormat
        {
            get
            {
                return this.detectionFormatField;
            }
            set
            {
                this.detectionFormatField = value;
            }
        }

        /// <summary>
        /// Gets or sets the high resolution melting mode enabled flag.
        /// </summary>
        public bool HrmModeEnabled
        {
            get
            {
                return this.hrmModeEnabledField;
            }
            set
            {
                this.hrmModeEnabledField = value;
            }
        }

        /// <summary>
        /// Gets or sets the experiment id.
        /// </summary>
        [XmlAttribute("Id")]
        public Guid Id
        {
            get
            {
                return this.experimentIdField;
            }
            set
            {
                this.experimentIdField = value;
            }
        }

        /// <summary>
        /// Gets or sets the experiment name.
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
        /// Gets or sets the number of wells.
        /// </summary>
        public int NrOfWells
        {
            get
            {
                return (int)this.numberOfWellsField;
            }
            set
            {
                this.numberOfWellsField = (NumberOfWells)value;
            }
        }

        /// <summary>
        /// Gets or sets the Programs.
        /// </summary>
        [XmlArrayItem(IsNullable = false)]
        public Program[] Programs
        {
            get
            {
                return this.programsField.ToArray();
            }
            set
            {
                this.programsField = new List<Program>(value);
            }
        }

        /// <summary>
        /// Gets or sets used volume.
        /// </summary>
        public decimal Volume
        {
            get
            {
                return this.volumeField;
            }
            set
            {
                this.volumeField = value;
            }
        }

        /// <summary>
        /// Adds a new <c>program</c> of type programs to the 
        /// <c>programsField</c>.
        /// </summary>
        /// <param name="index">Position in programs list.</param>
        /// <param name="program">The new program.</param>
        public void AddProgram(int index, Program program)
        {
            if (null == program || this.programsField.Contains(program))
            {
                return;
            }

            this.programsField.Insert(index, program);
        }

        /// <summary>
        /// Clears the program that are held in the <c>programsField</c>.
        /// </summary>
        public void ClearPrograms()
        {
            this.programsField.Clear();
        }

        /// <summary>
        /// Gets the index of <c>program</c> in the <c>programsField</c>.
        /// </summary>
        /// <param name="program">Program to get index from.</param>
        /// <returns>The index of the program list.</returns>
        public int IndexOfProgram(Program program)
        {
            return this.programsField.IndexOf(program);
        }

        /// <summary>
        /// Moves a specified program within the programs list.
        /// </summary>
        /// <param name="program">Program to move.</param>
        /// <param name="moveUp">Indicates the direction, if true then move up
        /// otherwise move down.</param>
        public void MoveProgram(Program program, bool moveUp)
        {
            if (program == null || !this.programsField.Contains(program))
            {
                return;
            }

            int index = this.programsField.LastIndexOf(program);
            if ((index == 0 && moveUp != false) || (index == this.programsField.Count - 1 && !moveUp))
            {
                return;
            }

            this.programsField.RemoveAt(index);

            if (moveUp)
            {
                this.programsField.Insert(index - 1, program);
            }
            else
            {
                this.programsField.Insert(index + 1, program);
            }
        }

        /// <summary>
        /// Removes a specified program from the <c>programsField</c>.
        /// </summary>
        /// <param name="program">The program to remove.</param>
        public void RemoveProgram(Program program)
        {
            if (this.programsField.Contains(program))
            {
                this.programsField.Remove(program);
            }
        }

        /// <summary>
        /// Enumerates the amout of wells that are possible.
        /// </summary>
        public enum NumberOfWells : int
        {
            /// <summary>
            /// 1x96 well plate.
            /// </summary>
            E96Wells = 96,

            /// <summary>
            /// 1x384 well plate.
            /// </summary>
            E384Wells = 384,

            /// <summary>
            /// 1x1536 well plate.
            /// </summary>
            E1536Wells = 1536,
        }

        #region ICloneable Members

        /// <summary>
        /// Returns a new, empty experiment definition.
        /// </summary>
        /// <returns>A new experiment entity.</returns>
        public object Clone()
        {
            return new ExperimentDef();
        }
        #endregion ICloneable Members
    }
}
